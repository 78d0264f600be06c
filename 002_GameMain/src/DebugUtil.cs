using UnityEngine;

/// <summary>
/// Logs a message wrapped in a rich-text color tag, e.g. Log("upgrade", "red").
/// </summary>
public static class DebugUtil
{
    public static void Log(string msg, string color)
    {
        Debug.Log(string.Format("<color={0}>{1}</color>", color, msg));
    }
}
