// Stand-in for the LocalNotification device plugin (global LocalNotification class): a device that logs what it schedules.
using UnityEngine;

/// <summary>Schedules device notifications; the stand-in logs them.</summary>
public static class LocalNotification
{
    /// <summary>Schedules a notification delayMs milliseconds from now.</summary>
    public static void SendNotification(int id, long delayMs, string title, string message, Color32 bgColor)
    {
        Debug.Log(string.Format("[LocalNotification stand-in] SendNotification #{0} in {1} ms: {2} / {3}", id, delayMs, title, message));
    }

    /// <summary>Removes every scheduled notification.</summary>
    public static void ClearNotifications()
    {
        Debug.Log("[LocalNotification stand-in] ClearNotifications");
    }
}
