/// <summary>
/// Base for event stores: an overridable isEventActive flag that starts false.
/// </summary>
public class EventDataBaseBase
{
    protected bool m_IsEventActive;

    public virtual bool isEventActive
    {
        get { return m_IsEventActive; }
        set { m_IsEventActive = value; }
    }
}
