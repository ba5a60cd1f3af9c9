/// <summary>
/// Keeps the gotya sale event's trophy cost and retry trophy cost. Set writes both at once, and the
/// properties read or replace each one, as EventDataBase.UpdateServerData does from server data.
/// </summary>
public class EventCarGotyaSaleDataBase : EventDataBaseBase
{
    protected int m_TrophyCost;
    protected int m_RetryTrophyCost;

    public void Set(int trophyCost, int retryTrophyCost)
    {
        m_TrophyCost = trophyCost;
        m_RetryTrophyCost = retryTrophyCost;
    }

    public int trophyCost { get { return m_TrophyCost; } set { m_TrophyCost = value; } }
    public int retryTrophyCost { get { return m_RetryTrophyCost; } set { m_RetryTrophyCost = value; } }
}
