/*
 * Keeps one analytics object alive across scene loads and sends gameplay events to Firebase
 * Analytics. OnEnable makes the first enabled instance the shared static one and destroys later
 * copies. Start checks Firebase dependencies and tries an asynchronous repair if they are missing.
 * Collection is switched on only once they report available. The LogEvent overloads pass straight
 * through to Firebase.
 */
using UnityEngine;
using Firebase.Analytics;
using Firebase;
public class AnalyticsManager : MonoBehaviour
{
    public static AnalyticsManager _Instance;

    Firebase.DependencyStatus dependancyStatus = Firebase.DependencyStatus.UnavailableOther;

    void OnEnable()
    {
        if (_Instance == null)
        {
            DontDestroyOnLoad(this.gameObject);
            _Instance = this;
        }
        else if (_Instance != this)
        {
            // A later copy removes its whole GameObject, so callers of _Instance always reach the
            // first one.
            Destroy(this.gameObject);
        }
    }


    // Start is called before the first frame update
    void Start()
    {
        dependancyStatus = FirebaseApp.CheckDependencies();
        if (dependancyStatus != Firebase.DependencyStatus.Available)
        {
            FirebaseApp.FixDependenciesAsync().ContinueWith(task => {

                // This runs after the repair task ends, so the status is checked again because the
                // repair may not succeed; on failure analytics stays off.
                dependancyStatus = FirebaseApp.CheckDependencies();
                if (dependancyStatus == Firebase.DependencyStatus.Available)
                {
                    InitializeFirebase();
                }
                else
                {
                    Debug.LogError("Couldn't resolve all Firebase dependancy: " + dependancyStatus);
                }

            });
        }
        else
        {
            InitializeFirebase();
        }

        
    }
    void InitializeFirebase()
    {
        FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
        FirebaseAnalytics.SetUserProperty(
        FirebaseAnalytics.UserPropertySignUpMethod,
        "Memo");

    }
    public void LogEvent(string logName, string logParName, int value)
    {
        FirebaseAnalytics.LogEvent(logName, logParName, value);
    }
    public void LogEvent(string logName, string logParName, float value)
    {
        FirebaseAnalytics.LogEvent(logName, logParName, value);
    }
    public void LogEvent(string logName)
    {
        FirebaseAnalytics.LogEvent(logName);
    }
}
