/*
 * Stores class-upgrade event entries keyed by car class, together with the active flag inherited
 * from EventDataBaseBase.
 */
using System.Collections.Generic;

public class EventCarClassUpDataBase : EventDataBaseBase
{
    protected Dictionary<CRSystem.eCarClassType, EventCarClassUpData> m_DataContainer = new Dictionary<CRSystem.eCarClassType, EventCarClassUpData>();

    public void AddData(EventCarClassUpData data)
    {
        // The first entry for a class is kept; a later one with the same class is logged and
        // dropped.
        if (m_DataContainer.ContainsKey(data.carClassType))
        {
            UnityEngine.Debug.LogWarning("failed same car index in container");
            return;
        }

        m_DataContainer.Add(data.carClassType, data);
    }

    public EventCarClassUpData GetData(CRSystem.eCarClassType classType)
    {
        // Returns null when no entry exists for that class.
        if (!m_DataContainer.ContainsKey(classType))
        {
            return null;
        }

        return m_DataContainer[classType];
    }
}
