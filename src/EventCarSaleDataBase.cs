/*
 * Stores car sale event entries keyed by car index, with the inherited active flag.
 */
using System.Collections.Generic;

public class EventCarSaleDataBase : EventDataBaseBase
{
    protected Dictionary<int, EventCarSaleData> m_DataContainer = new Dictionary<int, EventCarSaleData>();
    
    public void AddData(EventCarSaleData data)
    {
        // A second entry for the same car index is logged and ignored, so the first one stays.
        if (m_DataContainer.ContainsKey(data.carIndex))
        {
            UnityEngine.Debug.LogWarning("failed same car index in container");
            return;
        }

        m_DataContainer.Add(data.carIndex, data);
    }

    public EventCarSaleData GetData(int carIndex)
    {
        // Returns null when that car has no sale entry.
        if (!m_DataContainer.ContainsKey(carIndex))
        {
            return null;
        }

        return m_DataContainer[carIndex];
    }
}
