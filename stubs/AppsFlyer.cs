// Stand-in for the AppsFlyer attribution SDK: trackRichEvent prints the event and its values.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class AppsFlyer
{
    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        Debug.Log("AppsFlyer event: " + eventName + " {" + string.Join(", ", eventValues.Select(v => v.Key + "=" + v.Value)) + "}");
    }
}
