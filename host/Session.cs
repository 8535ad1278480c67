// The command interpreter: one command a line (wait, key, click, look, away, back); Do returns what it printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public class Session
    {
        static string bootOutput = "";

        // What Boot printed (the logo scene's first messages).
        public string Output
        {
            // Reading clears it, so a second read before the next Boot gives an empty string.
            get
            {
                string s = bootOutput;
                bootOutput = "";
                return s;
            }
        }

        public static void Boot()
        {
            // What the reset and the logo scene's loading print becomes the boot output, an
            // exception included.
            bootOutput = Capture(() =>
            {
                Engine.Reset();
                // Statics are reset after the engine and before any scene is registered, so no
                // scene sees values left by an earlier boot.
                ResetStatics();
                Engine.RegisterScene(0, Scenes.BuildLogo);
                Engine.RegisterScene(1, Scenes.BuildGame);
                Engine.LoadScene(0);
            });
        }

        /// <summary>
        /// Filled once, at the first boot, with each field's value just after its static
        /// constructor ran; every later boot reuses it.
        /// </summary>
        static Dictionary<FieldInfo, object> initialStatics;

        // A boot starts as a new process would: the game's static fields (the loaded save, singletons, events) go back
        // to their first values, recorded at the first boot; the lists the game starts with (all empty) are made anew.
        static void ResetStatics()
        {
            if (initialStatics == null)
            {
                initialStatics = new Dictionary<FieldInfo, object>();
                foreach (Type t in typeof(GameMaster).Assembly.GetTypes())
                {
                    if (t.ContainsGenericParameters)
                        continue;
                    // Running the static constructor first records the initialised values, not the
                    // type defaults.
                    RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Readonly statics are not recorded, so they are never reset and a
                        // readonly collection is not emptied between boots.
                        if (!f.IsLiteral && !f.IsInitOnly)
                            initialStatics[f] = f.GetValue(null);
                    }
                }
            }
            foreach (KeyValuePair<FieldInfo, object> p in initialStatics)
            {
                // Null stays null; an IList gets a new instance of its own type; any other value,
                // an object included, is the very reference recorded at the first boot.
                p.Key.SetValue(null, p.Value is IList ? Activator.CreateInstance(p.Value.GetType()) : p.Value);
            }
        }

        public string Do(string line)
        {
            // The first word is the command and the trimmed rest its one argument: "click Play
            // Button" looks for an object named "Play Button".
            string[] w = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0)
                return "";
            string arg = w.Length > 1 ? w[1].Trim() : "";
            // A bad argument, such as "wait soon" or an unknown key name, makes the parse throw,
            // and the result is that exception's text.
            return Capture(() =>
            {
                switch (w[0])
                {
                    case "wait":
                        Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture));
                        break;
                    case "key":
                        // Key names ignore case: "key space" equals "key Space".
                        Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
                        Engine.Frame();
                        break;
                    case "click":
                        Click(arg);
                        break;
                    case "look":
                        Console.Write(Look());
                        break;
                    case "away":
                        Engine.SendToAll("OnApplicationFocus", false);
                        Engine.SendToAll("OnApplicationPause", true);
                        break;
                    case "back":
                        Engine.SendToAll("OnApplicationPause", false);
                        Engine.SendToAll("OnApplicationFocus", true);
                        Engine.Frame();
                        break;
                    default:
                        Console.WriteLine("unknown command: " + w[0]);
                        break;
                }
            });
        }

        static void Click(string name)
        {
            // The first object in Engine.Objects order with the name that is shown and has an
            // enabled, interactable Button wins; a hidden or disabled namesake is passed over.
            foreach (GameObject go in Engine.Objects)
            {
                Button b = go.GetComponent<Button>();
                if (go.name == name && Shown(go) && b != null && b.enabled && b.interactable)
                {
                    b.onClick.Invoke();
                    Engine.Frame();
                    return;
                }
            }
            Console.WriteLine("no button to press: " + name);
        }

        // Each shown text with its object's name, each shown button (pressable or not), the camera on, the clips playing.
        public static string Look()
        {
            var sb = new StringBuilder();
            // Line breaks in a text become " / ", so "Best\n12" shows as "Best / 12".
            foreach (GameObject go in Engine.Objects)
            {
                if (!Shown(go))
                    continue;
                Text t = go.GetComponent<Text>();
                if (t != null && t.enabled)
                    sb.AppendLine("text " + go.name + ": " + t.text.Replace("\n", " / "));
                TextMesh m = go.GetComponent<TextMesh>();
                if (m != null && m.text != "")
                    sb.AppendLine("text " + go.name + ": " + m.text.Replace("\n", " / "));
                Button b = go.GetComponent<Button>();
                if (b != null && b.enabled)
                    sb.AppendLine("button " + go.name + (b.interactable ? ": can press" : ": can't press"));
                Camera c = go.GetComponent<Camera>();
                if (c != null && c.enabled)
                    sb.AppendLine("camera " + go.name);
                AudioSource a = go.GetComponent<AudioSource>();
                if (a != null && a.isPlaying && a.clip != null)
                    sb.AppendLine("audio " + a.clip.name);
            }
            return sb.ToString();
        }

        // Active and not shrunk to nothing (the game hides much of its interface by scaling it to zero).
        static bool Shown(GameObject go)
        {
            // lossyScale is the world scale, so children of a parent scaled to zero are hidden
            // too; z is not checked, so (1, 1, 0) counts as shown.
            Vector3 s = go.transform.lossyScale;
            return go.activeInHierarchy && s.x != 0 && s.y != 0;
        }

        public static string Capture(Action act)
        {
            // The old writer comes back in finally even when act throws, so a nested Capture
            // returns only its own text and the outer one goes on collecting.
            TextWriter old = Console.Out;
            var sw = new StringWriter();
            Console.SetOut(sw);
            try { act(); }
            catch (Exception e)
            {
                // As the engine does, a script's exception is printed and the game goes on.
                while (e.InnerException != null)
                {
                    // The innermost exception is printed, so an error wrapped by a reflective call
                    // shows its own type, message and stack trace.
                    e = e.InnerException;
                }
                Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
            }
            finally { Console.SetOut(old); }
            return sw.ToString();
        }
    }
}
