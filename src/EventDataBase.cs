/// <summary>
/// Gathers the event data stores into one singleton that is created on first use. The first read of
/// instance constructs it and runs Init. Init creates a fresh store of each kind, then passes
/// itself to EventDataBaseBuilder.Build to fill them. Reset runs Init again and replaces every
/// store, so references fetched earlier keep pointing at the old objects. UpdateServerData copies
/// the gotya trophy costs and the trade-car and point-gotya active flags from a server packet, then
/// hands the packet to the server-control store.
/// </summary>
public class EventDataBase
{
    protected EventCarSaleDataBase m_EventCarSaleDataBase;
    protected EventCarClassUpDataBase m_EventCarClassUpDataBase;
    protected EventTireGiftDataBase m_EventTireGiftDataBase;
    protected EventCarGotyaSaleDataBase m_EventCarGotyaSaleDataBase;
    protected EventTradeCarDataBase m_EventTradeCarDataBase;
    protected EventPointGotyaDataBase m_EventPointGotyaDataBase;
    protected EventGrandPrixDataBase m_EventGrandPrixDataBase;
    protected EventServerControlDataBase m_EventServerControlDataBase;
    protected EventInviteFriendDataBase m_EventInviteFriendDataBase;
    protected EventDummyUserDataBase m_EventDummyUserDataBase;     

    private static EventDataBase ms_Instance = null;
    public static EventDataBase instance
    {
        get
        {
            if (ms_Instance == null)
            {
                ms_Instance = new EventDataBase();
                ms_Instance.Init();
            }
            
            return ms_Instance;
        }
    }

    public void UpdateServerData(NetRecive.ServerEventControl serverData)
    {
        m_EventCarGotyaSaleDataBase.trophyCost = serverData.chanceFirstTrophy;
        m_EventCarGotyaSaleDataBase.retryTrophyCost = serverData.chanceRetryTrophy;
        m_EventTradeCarDataBase.isEventActive = serverData.isRewardStart;
        m_EventPointGotyaDataBase.isEventActive = serverData.isPointUseStart;

        m_EventServerControlDataBase.Build(serverData);
    }

    public EventCarSaleDataBase carSaleDataBase { get { return m_EventCarSaleDataBase; } }
    public EventCarClassUpDataBase carClassUpDataBase { get { return m_EventCarClassUpDataBase; } }
    public EventTireGiftDataBase tireGiftDataBase { get { return m_EventTireGiftDataBase; } }
    public EventCarGotyaSaleDataBase carGotyaSaleDataBase { get { return m_EventCarGotyaSaleDataBase; } }
    public EventTradeCarDataBase tradeCarDataBase { get { return m_EventTradeCarDataBase; } }
    public EventPointGotyaDataBase pointGotyaDataBase { get { return m_EventPointGotyaDataBase; } }
    public EventGrandPrixDataBase grandPrixDataBase { get { return m_EventGrandPrixDataBase; } }
    public EventServerControlDataBase serverControlDataBase { get { return m_EventServerControlDataBase; } }
    public EventInviteFriendDataBase inviteFriendDataBase { get { return m_EventInviteFriendDataBase; } }
    public EventDummyUserDataBase eventDummyUserDataBase { get { return m_EventDummyUserDataBase; } }  

    public void Reset()
    {
        Init();
    }

    protected void Init()
    {
        m_EventCarSaleDataBase = new EventCarSaleDataBase();
        m_EventCarClassUpDataBase = new EventCarClassUpDataBase();
        m_EventTireGiftDataBase = new EventTireGiftDataBase();
        m_EventCarGotyaSaleDataBase = new EventCarGotyaSaleDataBase();
        m_EventTradeCarDataBase = new EventTradeCarDataBase();
        m_EventPointGotyaDataBase = new EventPointGotyaDataBase();
        m_EventGrandPrixDataBase = new EventGrandPrixDataBase();
        m_EventServerControlDataBase = new EventServerControlDataBase();
        m_EventInviteFriendDataBase = new EventInviteFriendDataBase();
        m_EventDummyUserDataBase = new EventDummyUserDataBase();

        EventDataBaseBuilder.Build(this);
    }
}
