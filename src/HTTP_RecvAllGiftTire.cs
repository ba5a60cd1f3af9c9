/*
 * Handles a reply that carries only success, errorCode and token. Parse stores it and returns
 * false for a null reader or a failed reply. On success it copies the token into HTTP.instance.
 */
using UnityEngine;

public class HTTP_RecvAllGiftTire : HTTP_Data
{
    public enum eType
    {
        success,
        errorCode,
        token,

        Count,
    }

    #region Data
    public bool success { get { return _getBoolData(eType.success.ToString()); } }
    public string errorCode { get { return _getStringData(eType.errorCode.ToString()); } }
    #endregion

    #region Function
    public sealed override bool Parse(JSONObject reader)
    {
        if (reader == null)
            return false;

        bool ret = true;

        jsonData = reader;

        if (success == true)
        {
            HTTP.instance.token = jsonData.GetLong(eType.token.ToString());
        }
        else
        {
            ret = false;
        }

        return ret;
    }

    public void PrintData()
    {
    }
    #endregion
}
