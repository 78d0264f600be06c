// Stand-in for the AppsFlyer Unity SDK (global AppsFlyer class): an analytics service that logs what it is sent.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Analytics calls; each one is logged.</summary>
public static class AppsFlyer
{
    public static void setAppsFlyerKey(string key)
    {
        Debug.Log("[AppsFlyer stand-in] setAppsFlyerKey " + key);
    }

    public static void setAppID(string appleAppId)
    {
        Debug.Log("[AppsFlyer stand-in] setAppID " + appleAppId);
    }

    public static void init(string devKey, string callbackObject)
    {
        Debug.Log("[AppsFlyer stand-in] init " + devKey + " " + callbackObject);
    }

    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        List<string> parts = new List<string>();
        if (eventValues != null)
        {
            foreach (KeyValuePair<string, string> kv in eventValues)
            {
                parts.Add(kv.Key + "=" + kv.Value);
            }
        }
        Debug.Log("[AppsFlyer stand-in] trackRichEvent " + eventName + " {" + string.Join(", ", parts) + "}");
    }
}
