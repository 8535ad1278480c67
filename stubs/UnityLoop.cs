// Stand-in for the Unity engine's player loop (UnityEngine): frames, time, coroutines, scenes, input, Application, resources.
// Engine is what the host drives; the rest are the engine classes the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame advances time by this step, whatever Application.targetFrameRate or
        /// QualitySettings.vSyncCount hold; in Unity those settings and the device decide the real
        /// frame time.
        /// </summary>
        public const float FrameTime = 1f / 60f;
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static int pendingScene = -1;
        static float fixedTime;

        public static bool Quit { get; internal set; }

        // Every live object of the loaded scenes, in creation order.
        public static IEnumerable<GameObject> Objects
        {
            get
            {
                all.RemoveAll(g => g.destroyed);
                return all.ToArray();
            }
        }

        public static void RegisterScene(int index, Action build) { scenes[index] = build; }

        public static void Reset()
        {
            foreach (GameObject go in all)
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                }
            }
            all.Clear();
            // As at a new start of the program, the stand-ins forget their own state (sign-in, fetched ads, the language).
            foreach (Type t in typeof(Engine).Assembly.GetTypes())
            {
                if (t.ContainsGenericParameters || t.IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute))) continue;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsInitOnly && !f.IsLiteral)
                        f.SetValue(null, f.FieldType.IsValueType || typeof(IEnumerable).IsAssignableFrom(f.FieldType) ? Activator.CreateInstance(f.FieldType) : null);
                }
            }
            AudioListener.volume = 1;
            destroyQueue.Clear();
            coroutines.Clear();
            scenes.Clear();
            pendingScene = -1;
            Quit = false;
            Time.timeScale = 1;
            Time.time = fixedTime = 0;
            Time.frameCount = 0;
            Input.Clear();
        }

        public static void LoadScene(int index)
        {
            foreach (GameObject go in Objects)
            {
                if (!go.transform.root.gameObject.keep)
                    DestroyNow(go);
            }
            scenes[index]();
        }

        internal static void RequestScene(int index) { pendingScene = index; }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 1e-4f && !Quit; t += FrameTime)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            Time.frameCount++;
            Input.EndFrame();
            float step = FrameTime * Time.timeScale;
            Time.time += step;
            Time.deltaTime = step;
            Each("Start", true);
            fixedTime += step;
            while (fixedTime >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedTime -= Time.fixedDeltaTime;
                Time.inFixed = true;
                Each("FixedUpdate", false);
                Physics2D.Simulate(Time.fixedDeltaTime);
                Time.inFixed = false;
            }
            Each("Update", false);
            Resume(false);
            Go.Tick(Time.deltaTime);
            Each("LateUpdate", false);
            Resume(true);
            foreach (Object o in destroyQueue.ToArray())
            {
                DestroyNow(o);
            }
            destroyQueue.Clear();
            if (pendingScene >= 0)
            {
                int s = pendingScene;
                pendingScene = -1;
                LoadScene(s);
            }
        }

        static void Each(string message, bool start)
        {
            foreach (GameObject go in Objects)
            {
                foreach (Component c in go.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null || c.destroyed || !mb.enabledFlag || !go.activeInHierarchy || mb.started != !start)
                        continue;
                    mb.started = true;
                    mb.Call(message, null);
                }
            }
        }

        public static void SendToAll(string message, object arg)
        {
            foreach (GameObject go in Objects)
            {
                if (go.activeInHierarchy) go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            }
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            GameObject go = o as GameObject;
            if (go != null)
            {
                if (go.activeInHierarchy) go.Propagate(false);
                foreach (Transform child in new List<Transform>(go.transform.children))
                {
                    DestroyNow(child.gameObject);
                }
                foreach (Component c in go.components.ToArray())
                {
                    DestroyNow(c);
                }
                go.transform.SetParent(null, false);
                go.destroyed = true;
            }
            else
            {
                Component c = (Component)o;
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    if (c.gameObject.activeInHierarchy) mb.Deactivate();
                    mb.Call("OnDestroy", null);
                }
                c.destroyed = true;
            }
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            co.Step();
            return co;
        }

        static void Resume(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || co.owner.destroyed || co.atEndOfFrame != endOfFrame || Time.time < co.until || (co.waitFor != null && !co.waitFor.done))
                    continue;
                try
                {
                    co.Step();
                }
                catch (Exception e)
                {
                    co.done = true;
                    Debug.LogException(e);
                }
            }
            coroutines.RemoveAll(c => c.done || c.owner.destroyed);
        }

        // Public List<T> and string fields of a new component start empty, not null, as the engine's serializer gives them.
        internal static void Defaults(Component c)
        {
            if (c.GetType().Assembly == typeof(Engine).Assembly) return;
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.GetValue(c) != null) continue;
                if (f.FieldType == typeof(string)) f.SetValue(c, "");
                else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                    f.SetValue(c, Activator.CreateInstance(f.FieldType));
            }
        }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        internal int frame;
        public bool isDone { get { return Time.frameCount > frame; } }
        public float progress { get { return isDone ? 1f : 0.9f; } }
    }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done, atEndOfFrame;
        internal float until;
        internal Coroutine waitFor;

        internal void Step()
        {
            atEndOfFrame = false;
            waitFor = null;
            until = 0;
            while (stack.Count > 0)
            {
                IEnumerator e = stack.Peek();
                if (!e.MoveNext())
                {
                    stack.Pop();
                    continue;
                }
                object y = e.Current;
                IEnumerator inner = y as IEnumerator;
                if (inner != null)
                {
                    stack.Push(inner);
                    continue;
                }
                WaitForSeconds w = y as WaitForSeconds;
                Coroutine c = y as Coroutine;
                if (w != null) until = Time.time + w.seconds;
                else if (y is WaitForEndOfFrame) atEndOfFrame = true;
                else if (c != null) waitFor = c;
                return;
            }
            done = true;
        }
    }

    public static class Time
    {
        static float scaledDelta;
        internal static bool inFixed;

        public static float deltaTime { get { return inFixed ? fixedDeltaTime : scaledDelta; } internal set { scaledDelta = value; } }
        /// <summary>
        /// Fixed at 0.02 seconds and not settable in this stub; in Unity scripts may change the
        /// fixed timestep.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float timeScale { get; set; } = 1f;
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode { Space, Escape, LeftArrow, RightArrow }
    public enum TouchPhase { Began, Moved, Ended }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> next = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        internal static readonly List<Touch> touches = new List<Touch>();

        // The host presses a key: it is down during the next frame only.
        public static void Press(KeyCode key) { next.Add(key); }

        // At the start of a frame, the keys pressed since the last one are down.

        internal static void EndFrame()
        {
            down.Clear();
            down.UnionWith(next);
            next.Clear();
        }

        internal static void Clear()
        {
            next.Clear();
            down.Clear();
            touches.Clear();
        }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        /// <summary>
        /// The same as GetKeyDown here, true only in the frame after Press; Unity's GetKey stays
        /// true in every frame the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) { return down.Contains(key); }
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int i) { return touches[i]; }
        public static Vector3 acceleration { get; set; }
        public static Vector3 mousePosition { get; set; }
    }

    public enum RuntimePlatform { Android, IPhonePlayer, OSXPlayer, WP8Player }
    public enum SystemLanguage { English, ChineseSimplified, ChineseTraditional }
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate { get; set; }
        /// <summary>
        /// Always Android in this stub; Unity reports the platform the game actually runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "game");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static SystemLanguage systemLanguage
        {
            get
            {
                string locale = Environment.GetEnvironmentVariable("LC_ALL");
                if (string.IsNullOrEmpty(locale)) locale = Environment.GetEnvironmentVariable("LANG");
                if (locale == null) locale = "";
                if (locale.StartsWith("zh_CN") || locale.StartsWith("zh_SG")) return SystemLanguage.ChineseSimplified;
                if (locale.StartsWith("zh_TW") || locale.StartsWith("zh_HK")) return SystemLanguage.ChineseTraditional;
                return SystemLanguage.English;
            }
        }

        /// <summary>
        /// Only prints the address here; Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("Opening URL: " + url); }
        public static void Quit() { Engine.Quit = true; }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1080 by 1920 here; Unity gives the current screen or window size in pixels.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }

    public static class SystemInfo
    {
        public static string operatingSystem { get { return "Android OS 10 / API-29"; } }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        // Reads a file under the game's Resources folder, copied beside the program.
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            // Any type but TextAsset gives null here; Unity loads an asset of any type found at
            // the path.
            if (!File.Exists(file) || typeof(T) != typeof(TextAsset)) return null;
            return (T)(Object)new TextAsset { name = path, text = File.ReadAllText(file) };
        }

        public static Object Load(string path, Type type)
        {
            return type == typeof(TextAsset) ? Load<TextAsset>(path) : null;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene loads at the end of this frame.
        public static AsyncOperation LoadSceneAsync(int index)
        {
            Engine.RequestScene(index);
            return new AsyncOperation { frame = Time.frameCount };
        }
    }
}
