// Stand-in for Firebase and Firebase Analytics (namespaces Firebase, Firebase.Analytics): the
// dependency check reports available; events and user properties print while collection is on.
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase
{
    public enum DependencyStatus
    {
        Available,
        UnavailableOther
    }

    public static class FirebaseApp
    {
        public static DependencyStatus CheckDependencies()
        {
            // Always Available here; Firebase really checks the device, such as Google Play
            // services on Android.
            return DependencyStatus.Available;
        }

        public static Task FixDependenciesAsync()
        {
            return Task.CompletedTask;
        }
    }
}

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public const string UserPropertySignUpMethod = "sign_up_method";

        /// <summary>
        /// Starts false, so nothing prints until SetAnalyticsCollectionEnabled(true), whereas
        /// Firebase collects by default.
        /// </summary>
        static bool collecting;

        public static void SetAnalyticsCollectionEnabled(bool enabled)
        {
            collecting = enabled;
        }

        public static void SetUserProperty(string name, string property)
        {
            Print("Analytics user property: " + name + " = " + property);
        }

        public static void LogEvent(string name)
        {
            Print("Analytics event: " + name);
        }

        public static void LogEvent(string name, string parameterName, int parameterValue)
        {
            Print("Analytics event: " + name + " (" + parameterName + " = " + parameterValue + ")");
        }

        public static void LogEvent(string name, string parameterName, double parameterValue)
        {
            Print("Analytics event: " + name + " (" + parameterName + " = " + parameterValue.ToString(System.Globalization.CultureInfo.InvariantCulture) + ")");
        }

        static void Print(string line)
        {
            if (collecting)
            {
                Debug.Log(line);
            }
        }
    }
}
