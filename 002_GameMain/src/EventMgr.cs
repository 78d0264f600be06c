/// <summary>
/// Acts as a process-wide front for one CoreEventDispatcher, created the first time Ins is read.
/// Every DispatchCoreEvent overload ends by wrapping its arguments in a CoreEvent and handing it to
/// that dispatcher.
/// </summary>
public class EventMgr
{
    private static EventMgr ins;
    private CoreEventDispatcher m_EventDispatcher = new CoreEventDispatcher();

    private EventMgr()
    {

    }

    public static EventMgr Ins
    {
        get
        {
            // The instance is created on first read and reused afterwards, so all listeners
            // register on the same dispatcher.
            if (ins == null)
            {
                ins = new EventMgr();
            }

            return ins;
        }

    }

    public void AddEventListener(int eventId, CoreEventDispatcher.EventHandler handler)
    {
        m_EventDispatcher.AddEventListener(eventId, handler);
    }

    public void RemoveEventListener(int eventId, CoreEventDispatcher.EventHandler handler)
    {
        m_EventDispatcher.RemoveEventListener(eventId, handler);
    }

    public void DispatchCoreEvent(CoreEvent evt)
    {
        m_EventDispatcher.DispatchCoreEvent(evt);
    }

    public void DispatchCoreEvent(int evenId, object[] obj, int eventCode = 0)
    {
        DispatchCoreEvent(new CoreEvent(evenId, obj, eventCode));
    }
    public void DispatchCoreEvent(int evenId, int eventCode = 0)
    {
        // Passes a null payload, so handlers that read EventParam receive null.
        DispatchCoreEvent(evenId, null, eventCode);
    }

    public void DispatchCoreEvent(int evenId, object[] obj, bool isLog, int eventCode = 0)
    {
        DispatchCoreEvent(new CoreEvent(evenId, obj, eventCode));
        // Logging happens after dispatch, so listeners run before the line is written; each
        // payload item is appended after a space and the line is logged in yellow.
        if (isLog)
        {
            string content = "MsgDispatch--->>>>  ";
            foreach (var item in obj)
            {
                if (item.GetType() != "123".GetType())
                {
                    content += " " + item.ToString();
                }
                else
                {
                    content += " " + item;
                }
            }
            DebugUtil.Log(content, "yellow");
        }
    }
}
