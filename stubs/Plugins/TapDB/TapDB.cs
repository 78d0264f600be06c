// Stand-in for the TapDB Unity SDK (global TapDB, TGTUserType, TGTUserSex): an analytics service that logs what it is sent.
using System.Collections.Generic;
using UnityEngine;

public enum TGTUserType
{
    TGTUserType_Normal
}

public enum TGTUserSex
{
    TGTUserSex_Unknown
}

/// <summary>Analytics calls; each one is logged.</summary>
public static class TapDB
{
    /// <summary>
    /// Every call only writes a log line, while the real SDK sends the data to the TapDB service.
    /// </summary>
    private static void Log(string call)
    {
        Debug.Log("[TapDB stand-in] " + call);
    }

    public static void onStart(string appId, string channel, string gameVersion, bool requestPermission)
    {
        Log(string.Format("onStart {0} {1} {2} {3}", appId, channel, gameVersion, requestPermission));
    }

    public static void onStop()
    {
        Log("onStop");
    }

    public static void onResume()
    {
        Log("onResume");
    }

    public static void setUser(string userId, TGTUserType userType, TGTUserSex userSex, int userAge, string userName)
    {
        Log(string.Format("setUser {0} {1} {2} {3} {4}", userId, userType, userSex, userAge, userName));
    }

    public static void setLevel(int level)
    {
        Log("setLevel " + level);
    }

    public static void setServer(string server)
    {
        Log("setServer " + server);
    }

    public static void onChargeRequest(string orderId, string product, int amount, string currencyType, int virtualCurrencyAmount, string payment)
    {
        Log(string.Format("onChargeRequest {0} {1} {2} {3} {4} {5}", orderId, product, amount, currencyType, virtualCurrencyAmount, payment));
    }

    public static void onChargeSuccess(string orderId)
    {
        Log("onChargeSuccess " + orderId);
    }

    public static void onChargeFail(string orderId, string reason)
    {
        Log("onChargeFail " + orderId + " " + reason);
    }

    public static void onChargeOnlySuccess(string orderId, string product, int amount, string currencyType, int virtualCurrencyAmount, string payment)
    {
        Log(string.Format("onChargeOnlySuccess {0} {1} {2} {3} {4} {5}", orderId, product, amount, currencyType, virtualCurrencyAmount, payment));
    }

    public static void onEvent(string eventCode, Dictionary<string, object> properties)
    {
        List<string> parts = new List<string>();
        if (properties != null)
        {
            foreach (KeyValuePair<string, object> kv in properties)
            {
                parts.Add(kv.Key + "=" + kv.Value);
            }
        }
        Log("onEvent " + eventCode + " {" + string.Join(", ", parts) + "}");
    }

    public static void setHost(string host)
    {
        Log("setHost " + host);
    }

    public static void setCustomEventHost(string host)
    {
        Log("setCustomEventHost " + host);
    }
}
