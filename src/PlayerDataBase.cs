/*
 * Keeps a single lazily created set of player values: tire count with its recovery timer, gold and
 * trophy. Setters for the tire count, gold and trophy notify subscribers through events carrying
 * the new value, while the recovery timer is stored silently.
 */
using UnityEngine;
public class PlayerDataBase
{
    protected static PlayerDataBase ms_Instance;
    public static PlayerDataBase instance
    {
        get
        {
            if (ms_Instance == null)
            {
                // Created on first read, and later reads return this same object.
                ms_Instance = new PlayerDataBase();
            }
            return ms_Instance;
        }
    }
    public delegate void EventHandle_UpdateTireCount(int TireCount);
    public event EventHandle_UpdateTireCount Event_UpdateTireCount;

    public delegate void EventHandle_ParamLong(long value);
    public event EventHandle_ParamLong Event_ChangedGold;
    public event EventHandle_ParamLong Event_ChangedTrophy;

    /// <summary>
    /// These caps are only exposed read-only, and nothing in this class clamps tireCount against
    /// them, so callers must.
    /// </summary>
    protected static int ms_MaxAllowHaveTireCount = 999;
    public static int maxAllowHaveTireCount { get { return ms_MaxAllowHaveTireCount; } }

    protected static int ms_MaxRecoveryTireCount = 6;
    public static int maxRecoveryTireCount { get { return ms_MaxRecoveryTireCount; } }

    protected int m_TireCount;
    public int tireCount
    {
        get
        {
            return m_TireCount;
        }
        set
        {
            // An assignment equal to the current count is ignored, so listeners get one call per
            // real change.
            if (m_TireCount != value)
            {
                m_TireCount = value;
                if (Event_UpdateTireCount != null) Event_UpdateTireCount(m_TireCount);
            }
        }
    }

    protected float m_TireRemainRecoveryTime;
    public float tireRemainRecoveryTime
    {
        get
        {
            return m_TireRemainRecoveryTime;
        }
        set
        {
            m_TireRemainRecoveryTime = value;
        }
    }

    protected long m_Gold;
    public long gold
    {
        get
        {
            return m_Gold;
        }
        set
        {
            m_Gold = value;
            // Unlike tireCount, this fires on every assignment, even when the value is unchanged.
            if (Event_ChangedGold != null) Event_ChangedGold(value);
        }
    }

    protected long m_Trophy;
    public long trophy
    {
        get
        {
            return m_Trophy;
        }
        set
        {
            m_Trophy = value;
            if (Event_ChangedTrophy != null) Event_ChangedTrophy(value);
        }
    }
}
