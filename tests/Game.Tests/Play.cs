// Drives the scenes that host/ builds, as a player would, with a fresh save folder unless told to keep it.
using System;
using System.IO;
using Host;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public class Play
    {
        public readonly Session Session = new Session();
        public string Log = "";

        public Play(bool keepSave = false)
        {
            if (!keepSave)
            {
                string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
                Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dir);
            }
            Session.Boot();
            Log += Session.Output;
        }

        public static string SaveFolder { get { return Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH"); } }

        // Runs the host's commands, one a line; returns what they printed.
        public string Do(params string[] commands)
        {
            string printed = "";
            foreach (string c in commands) printed += Session.Do(c);
            Log += printed;
            return printed;
        }

        public string Look() { return Do("look"); }

        // From the logo to the game scene's menu.
        public Play ToMenu()
        {
            Do("wait 8");
            return this;
        }
    }
}
