// Stand-in for the Unity engine core (UnityEngine): objects, components, the lifecycle, transforms, cloning, messages.
// The loop, time, input and scenes are in UnityLoop.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objName;

        public virtual string name { get { return objName; } set { objName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object ? this == (Object)o : ReferenceEquals(o, null) && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, parent); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent = null) where T : Object
        {
            T copy = (T)Clone(original, parent, true);
            GameObject go = copy is Component ? ((Component)(Object)copy).gameObject : (GameObject)(Object)copy;
            go.transform.position = position;
            go.transform.rotation = rotation;
            go.SetActive((original is Component ? ((Component)(Object)original).gameObject : (GameObject)(Object)original).activeSelf);
            return copy;
        }

        /// <summary>
        /// The clone keeps the original's name here; Unity adds "(Clone)" to the name of the top
        /// object it creates.
        /// </summary>
        static Object Clone(Object original, Transform parent, bool holdActivation = false)
        {
            GameObject src = original is Component ? ((Component)original).gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = GameObject.Copy(src, parent, map);
            foreach (var pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                    CopyFields((Component)pair.Key, (Component)pair.Value, map);
            }
            if (!holdActivation)
                copy.SetActive(src.activeSelf);
            return map[original];
        }

        // Copies what the engine would serialize: every field of a stand-in component, public and [SerializeField]
        // fields of a script; references into the cloned hierarchy are pointed at the clone's own objects.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool script = from is MonoBehaviour && from.GetType().Assembly != typeof(Object).Assembly;
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || (script && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || f.GetCustomAttribute<NonSerializedAttribute>() != null)
                        continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
            if (from is Behaviour)
                ((Behaviour)to).enabledFlag = ((Behaviour)from).enabledFlag;
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            Object m;
            if (v is Object)
                return map.TryGetValue((Object)v, out m) ? m : v;
            Events.UnityEvent ue = v as Events.UnityEvent;
            if (ue != null)
            {
                var n = (Events.UnityEvent)Activator.CreateInstance(v.GetType(), true);
                foreach (Events.UnityAction l in ue.listeners)
                {
                    Object tm;
                    n.AddListener(l.Target is Object && map.TryGetValue((Object)l.Target, out tm) ? (Events.UnityAction)Delegate.CreateDelegate(typeof(Events.UnityAction), tm, l.Method) : l);
                }
                return n;
            }
            Array a = v as Array;
            if (a != null)
            {
                Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    n.SetValue(CopyValue(a.GetValue(i), map), i);
                }
                return n;
            }
            IList list = v as IList;
            if (list != null && v.GetType().IsGenericType)
            {
                IList n = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in list)
                {
                    n.Add(CopyValue(e, map));
                }
                return n;
            }
            if (v != null && v.GetType().IsClass && Attribute.IsDefined(v.GetType(), typeof(SerializableAttribute)) && !(v is string) && !(v is Delegate))
            {
                object n = Activator.CreateInstance(v.GetType(), true);
                foreach (FieldInfo f in v.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    f.SetValue(n, CopyValue(f.GetValue(v), map));
                }
                return n;
            }
            return v;
        }

        public static void Destroy(Object obj) { Engine.destroyQueue.Add(obj); }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj is Component ? ((Component)obj).gameObject : (GameObject)obj;
            go.transform.root.gameObject.keep = true;
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;
        bool active = true;
        Transform tr;

        public string tag = "Untagged";
        public Transform transform { get { return tr; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && !destroyed && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); } }

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            tr = Array.IndexOf(types, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            Attach(tr);
            Engine.all.Add(this);
            foreach (Type t in types)
            {
                if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
            }
        }

        internal static GameObject Copy(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, src.tr is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            go.active = false;
            go.tag = src.tag;
            go.tr.localPosition = src.tr.localPosition;
            go.tr.localRotation = src.tr.localRotation;
            go.tr.localScale = src.tr.localScale;
            go.tr.SetParent(parent, false);
            map[src] = go;
            map[src.tr] = go.tr;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            }
            foreach (Transform child in new List<Transform>(src.tr.children))
            {
                Copy(child.gameObject, go.tr, map).active = child.gameObject.active;
            }
            return go;
        }

        Component Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type t)
        {
            Component c = Attach((Component)Activator.CreateInstance(t, true));
            Engine.Defaults(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (activeInHierarchy && mb != null)
                mb.Activate();
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type t)
        {
            foreach (Component c in components)
            {
                if (t.IsInstanceOfType(c) && !c.destroyed) return c;
            }
            return null;
        }

        public void SetActive(bool value)
        {
            if (value == active) return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy)
                Propagate(activeInHierarchy);
        }

        // Awake and OnEnable on activation, OnDisable on deactivation, parents first, down the active children.
        internal void Propagate(bool on)
        {
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || c.destroyed) continue;
                if (on) mb.Activate();
                else mb.Deactivate();
                if (on != activeInHierarchy) return;
            }
            foreach (Transform child in tr.children.ToArray())
            {
                if (child.gameObject.active) child.gameObject.Propagate(on);
            }
        }

        /// <summary>
        /// Only an exact match of the whole name is found here; Unity reads a name that contains
        /// '/' as a path down the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.Objects)
            {
                if (go.name == name && go.activeInHierarchy) return go;
            }
            return null;
        }

        public void SendMessage(string method, object value) { SendMessage(method, value, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string method, object value, SendMessageOptions options)
        {
            bool found = false;
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !c.destroyed)
                    found |= mb.Call(method, value);
            }
            if (!found && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + method + " has no receiver!");
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public override string name { get { return go.name; } set { go.name = value; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                if (this is MonoBehaviour && ((MonoBehaviour)this).awoken && go.activeInHierarchy)
                    ((MonoBehaviour)this).Call(value ? "OnEnable" : "OnDisable", null);
            }
        }

        public bool isActiveAndEnabled { get { return enabledFlag && go.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        internal bool awoken, started;

        internal static MethodInfo Method(Type type, string name)
        {
            Dictionary<string, MethodInfo> byName;
            if (!methods.TryGetValue(type, out byName))
                methods[type] = byName = new Dictionary<string, MethodInfo>();
            MethodInfo m;
            if (byName.TryGetValue(name, out m)) return m;
            for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (mi.Name == name && mi.GetParameters().Length <= 1)
                    {
                        m = mi;
                        break;
                    }
                }
            }
            return byName[name] = m;
        }

        // Calls a message by name, private or public; a coroutine method's enumerator is started.
        internal bool Call(string name, object arg)
        {
            MethodInfo m = Method(GetType(), name);
            if (m == null) return false;
            try
            {
                object result = m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg });
                IEnumerator e = result as IEnumerator;
                if (e != null) StartCoroutine(e);
            }
            catch (TargetInvocationException ex)
            {
                // As the engine does, a script's exception is logged and the other scripts go on.
                Debug.LogException(ex.InnerException);
            }
            return true;
        }

        internal void Activate()
        {
            if (!awoken)
            {
                awoken = true;
                Call("Awake", null);
            }
            if (enabledFlag && !destroyed && go.activeInHierarchy)
                Call("OnEnable", null);
        }

        internal void Deactivate()
        {
            Engine.coroutines.RemoveAll(r => r.owner == this);
            if (awoken && enabledFlag) Call("OnDisable", null);
        }

        /// <summary>
        /// The coroutine starts here even when the game object is inactive; Unity refuses to start
        /// it there and logs an error.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.Start(this, routine); }
        public Coroutine StartCoroutine(string method) { return Engine.Start(this, (IEnumerator)Method(GetType(), method).Invoke(this, null)); }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTr;
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;

        public Transform parent { get { return parentTr; } set { SetParent(value); } }
        public Transform root { get { return parentTr == null ? this : parentTr.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int i) { return children[i]; }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position, scl = lossyScale;
            Quaternion rot = rotation;
            bool was = go.activeInHierarchy;
            if (parentTr != null) parentTr.children.Remove(this);
            parentTr = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScl = new Vector3(Div(scl.x, ps.x), Div(scl.y, ps.y), Div(scl.z, ps.z));
            }
            if (was != go.activeInHierarchy) go.Propagate(!was);
        }

        static float Div(float a, float b) { return b == 0 ? a : a / b; }

        public void SetSiblingIndex(int i)
        {
            // A root transform keeps its place here; in Unity SetSiblingIndex on a root object
            // reorders it among the scene's root objects.
            if (parentTr == null) return;
            parentTr.children.Remove(this);
            parentTr.children.Insert(Math.Min(Math.Max(i, 0), parentTr.children.Count), this);
        }


        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; } }
        public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }

        public Vector3 position
        {
            get { return parentTr == null ? localPos : parentTr.TransformPoint(localPos); }
            set { localPos = parentTr == null ? value : parentTr.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTr == null ? localRot : parentTr.rotation * localRot; }
            set { localRot = parentTr == null ? value : Quaternion.Inverse(parentTr.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale { get { return parentTr == null ? localScl : Vector3.Scale(parentTr.lossyScale, localScl); } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
            return new Vector3(Div(l.x, s.x), Div(l.y, s.y), Div(l.z, s.z));
        }

    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
        /// <summary>
        /// Plain fields in this stub that move and size nothing; in Unity they set the rectangle's
        /// corners relative to its anchors.
        /// </summary>
        public Vector2 offsetMin, offsetMax;
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string h) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    /// <summary>
    /// The required type is never added here; Unity's AddComponent adds it along with a component
    /// that carries this attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent(Type t) { } }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception e) { Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
    }
}
