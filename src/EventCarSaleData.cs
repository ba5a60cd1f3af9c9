/// <summary>
/// Holds one car sale event entry: car index, trophy cost and sale percentage, set by Init and then
/// read-only.
/// </summary>
public class EventCarSaleData
{
    protected int m_CarIndex;
    protected int m_TrophyCost;
    protected int m_SalePercentage;

    public void Init(int carIndex, int trophyCost, int salePercentage)
    {
        m_CarIndex = carIndex;
        m_TrophyCost = trophyCost;
        m_SalePercentage = salePercentage;
    }

    public int carIndex { get { return m_CarIndex; } }
    public int trophyCost { get { return m_TrophyCost; } }
    public int salePercentage { get { return m_SalePercentage; } }
}
