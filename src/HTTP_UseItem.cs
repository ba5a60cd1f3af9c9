/*
 * Holds the reply to using an item: the item code and count reported back, and mission IDs met.
 * Parse keeps the reply and, only on success, stores its token in HTTP.instance, returning the
 * success flag.
 */
using UnityEngine;


public class 
HTTP_UseItem : HTTP_Data
{
    public enum	eType
    {
        success = 0,
        errorCode,
        token,      // link to HTTP.token
        itemCode,
        itemCount,
        missions,

        Count
    };

    public bool success { get { return _getBoolData(eType.success.ToString()); } }
    public string errorCode { get { return _getStringData(eType.errorCode.ToString()); } }
    /// <summary>
    /// Null missions map to 0 so callers can loop without a null check.
    /// </summary>
    public int missionsCount { get { if (missions == null) return 0; return missions.Length; } }
    public int[] missions
    {
        get
        {
            return _getIntArrayData(eType.missions.ToString());
        }
    }
    public int itemCode { get { return _getIntegerData(eType.itemCode.ToString()); } }
    public int itemCount
    { 
        get
        {
            return _getIntegerData(eType.itemCount.ToString());
        }
    }

    public HTTP_UseItem() : base() { }

    public sealed override bool Parse(JSONObject reader)
    {
        if (reader == null)
            return false;

        bool is_success = true;

        jsonData = reader;

        // On failure errorCode can still be read from the stored reply.
        if (success)
        {
            HTTP.instance.token = jsonData.GetLong(eType.token.ToString());
        }
        else
        {
            is_success = false;
        }

        return is_success;
    }

    public void PrintData()
    {
    }
}
