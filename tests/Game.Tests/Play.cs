// Drives the scenes that host/ builds, as a player would, with a fresh save folder unless told to keep it.
using System;
using System.IO;
using GooglePlayGames;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public class Play
    {
        public readonly Session session = new Session();
        public string log = "";

        public Play(bool keepSave = false)
        {
            if (!keepSave)
            {
                string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
                Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dir);
            }
            Session.Boot();
            log += session.Output;
        }

        public static string SaveFolder { get { return Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH"); } }

        // Runs the host's commands, one a line; returns what they printed.
        public string Do(params string[] commands)
        {
            string printed = "";
            foreach (string c in commands)
            {
                printed += session.Do(c);
            }
            log += printed;
            return printed;
        }

        public string Look() { return Do("look"); }

        // From the logo to the game scene's menu.
        public Play ToMenu()
        {
            Do("wait 8");
            return this;
        }

        // A player who has done the two jump tutorials (runs can be paused, and a run without jumps ends at the first spike).
        public Play TutorialsDone()
        {
            GameMaster.jumpTutorial = false;
            GameMaster.doubleJumpTutorial = false;
            return this;
        }

        // A new player at the menu whose sign-in to Play Games failed at launch.
        public static Play SignedOut()
        {
            try
            {
                PlayGamesPlatform.signInFails = true;
                return new Play().ToMenu();
            }
            finally
            {
                PlayGamesPlatform.signInFails = false;
            }
        }

        // Runs the action with the phone's language set by the locale, then puts the locale back.
        public static void InLocale(string locale, Action act)
        {
            string old = Environment.GetEnvironmentVariable("LC_ALL");
            try
            {
                Environment.SetEnvironmentVariable("LC_ALL", locale);
                act();
            }
            finally
            {
                Environment.SetEnvironmentVariable("LC_ALL", old);
            }
        }

        // The character's body (child 0 of GameController's character), found before the first run too.
        public static Transform Body() { return GameController.gc.character.transform.GetChild(0); }

        // Whether an active object of that name is in the scene.
        public static bool ObjectActive(string name) { return GameObject.Find(name) != null; }

        // Whether the screen shows a button of that name, pressable or not.
        public static bool ButtonShown(Play p, string button) { return p.Look().Contains("button " + button + ":"); }
    }
}
