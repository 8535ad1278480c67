// Stand-in for Unity's Java bridge (UnityEngine.AndroidJavaClass / AndroidJavaObject): the phone
// side is a registry of Java classes by name with their static fields and static methods. The
// promo class answers the way the phone does, by UnitySendMessage to the named receiver object.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal readonly string className;

        /// <summary>
        /// Unity's constructor is public and builds a Java object; this one is internal and only
        /// keeps the name.
        /// </summary>
        internal AndroidJavaObject(string className)
        {
            this.className = className;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        const string Promo = "com.example.zplayhtunitydemo.MainActivity";

        static readonly Dictionary<string, object> staticFields = new Dictionary<string, object>
        {
            { "com.unity3d.player.UnityPlayer.currentActivity", new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity") }
        };

        static readonly Dictionary<string, Action<object[]>> staticMethods = new Dictionary<string, Action<object[]>>
        {
            // (activity, channel, receiver)
            { Promo + ".AlvaraPormoInit", a => Send((string)a[2], "onInitSuccess", (string)a[1]) },
            // (activity, receiver)
            { Promo + ".AlvaraPormoShow", a => Show((string)a[1]) }
        };

        public AndroidJavaClass(string className) : base(className)
        {
        }

        public T GetStatic<T>(string fieldName)
        {
            object value;
            if (!staticFields.TryGetValue(className + "." + fieldName, out value))
            {
                throw new InvalidOperationException("java.lang.NoSuchFieldError: " + className + "." + fieldName);
            }
            return (T)value;
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Action<object[]> method;
            if (!staticMethods.TryGetValue(className + "." + methodName, out method))
            {
                throw new InvalidOperationException("java.lang.NoSuchMethodError: " + className + "." + methodName);
            }
            method(args);
        }

        static void Show(string receiver)
        {
            Debug.Log("Promo: shown");
            Send(receiver, "onExposure", "promo");
            Send(receiver, "onClosed", "promo");
        }

        static void Send(string receiver, string methodName, string data)
        {
            GameObject target = GameObject.Find(receiver);
            if (target == null)
            {
                Debug.Log("UnitySendMessage: no object " + receiver);
                return;
            }
            // Delivered at once, inside CallStatic; on a device UnitySendMessage is queued and
            // handled later on Unity's main thread.
            target.SendMessage(methodName, data);
        }
    }
}
