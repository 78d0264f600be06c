/// <summary>
/// Carries one event through EventMgr: an integer id that selects listeners, an optional code and
/// an object array payload that handlers read by position. Only the payload can be replaced after
/// construction.
/// </summary>
public class CoreEvent
{
    protected int m_iEventId;
    protected int m_iEventCode;
    protected object[] m_EventParam;
    public CoreEvent(int evenId, int eventCode = 0)
    {
        m_iEventId = evenId;
        m_iEventCode = eventCode;
    }

    public CoreEvent(int eventId, object[] eventParam, int eventCode)
    {
        m_iEventId = eventId;
        m_EventParam = eventParam;
        m_iEventCode = eventCode;
    }

    public int EventID
    {
        get { return m_iEventId; }
    }

    public object[] EventParam
    {
        set { m_EventParam = value; }
        get { return m_EventParam; }
    }

    public int EventCode
    {
        get { return m_iEventCode; }
    }
}
