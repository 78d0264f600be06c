using System.Collections.Generic;

/// <summary>
/// Keeps handlers per int event id. A handler added twice runs twice; dispatch walks a copy of the
/// list, so handlers may add or remove listeners while an event is being sent. A handler whose
/// target object (a component) has been destroyed is dropped instead of called.
/// </summary>
public class CoreEventDispatcher
{
    public delegate void EventHandler(CoreEvent evt);

    private Dictionary<int, List<EventHandler>> m_Handlers = new Dictionary<int, List<EventHandler>>();

    public void AddEventListener(int eventId, EventHandler handler)
    {
        if (handler == null)
        {
            return;
        }
        List<EventHandler> list;
        if (!m_Handlers.TryGetValue(eventId, out list))
        {
            list = new List<EventHandler>();
            m_Handlers.Add(eventId, list);
        }
        list.Add(handler);
    }

    /// <summary>
    /// Removes one registration of the handler; delegates compare by target and method.
    /// </summary>
    public void RemoveEventListener(int eventId, EventHandler handler)
    {
        List<EventHandler> list;
        if (handler != null && m_Handlers.TryGetValue(eventId, out list))
        {
            list.Remove(handler);
        }
    }

    public void DispatchCoreEvent(CoreEvent evt)
    {
        List<EventHandler> list;
        if (evt == null || !m_Handlers.TryGetValue(evt.EventID, out list))
        {
            return;
        }
        list.RemoveAll(IsDestroyed);
        foreach (EventHandler handler in list.ToArray())
        {
            if (!IsDestroyed(handler))
            {
                handler(evt);
            }
        }
    }

    private static bool IsDestroyed(EventHandler handler)
    {
        UnityEngine.Object target = handler.Target as UnityEngine.Object;
        return !ReferenceEquals(target, null) && target == null;
    }
}
