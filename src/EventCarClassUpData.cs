/// <summary>
/// Holds one class-upgrade event entry: a car class with its cost and sale percentage. Init sets
/// them once, and read-only properties expose them.
/// </summary>
public class EventCarClassUpData
{
    protected CRSystem.eCarClassType m_CarClassType;
    protected int m_Cost;
    protected int m_SalePercentage;

    public void Init(CRSystem.eCarClassType classType, int Cost, int salePercentage)
    {
        m_CarClassType = classType;
        m_Cost = Cost;
        m_SalePercentage = salePercentage;
    }

    public CRSystem.eCarClassType carClassType { get { return m_CarClassType; } }
    public int cost { get { return m_Cost; } }
    public int salePercentage { get { return m_SalePercentage; } }
}
