using System;
using System.Collections.Generic;

/// <summary>
/// Global string-keyed events (guide triggers, language change). Every listener of a name gets
/// the dispatched parameter; dispatch walks a copy, so listeners may be added while it runs. A
/// listener whose target object (a component) has been destroyed is dropped instead of called.
/// </summary>
public static class EventDispatcher
{
    private static Dictionary<string, List<Action<object>>> listeners = new Dictionary<string, List<Action<object>>>();

    public static void AddListener(string eventName, Action<object> listener)
    {
        if (eventName == null || listener == null)
        {
            return;
        }
        List<Action<object>> list;
        if (!listeners.TryGetValue(eventName, out list))
        {
            list = new List<Action<object>>();
            listeners.Add(eventName, list);
        }
        list.Add(listener);
    }

    public static void Dispatch(string eventName, object param = null)
    {
        List<Action<object>> list;
        if (eventName == null || !listeners.TryGetValue(eventName, out list))
        {
            return;
        }
        list.RemoveAll(IsDestroyed);
        foreach (Action<object> listener in list.ToArray())
        {
            if (!IsDestroyed(listener))
            {
                listener(param);
            }
        }
    }

    private static bool IsDestroyed(Action<object> listener)
    {
        UnityEngine.Object target = listener.Target as UnityEngine.Object;
        return !ReferenceEquals(target, null) && target == null;
    }
}
