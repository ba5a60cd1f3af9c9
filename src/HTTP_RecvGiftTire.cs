/*
 * Reads a reply with recvType and recvQty. Parse stores it and copies the token into HTTP.instance
 * on success. recvType is read as a string and recvQty as a long, both from the stored reply on
 * each access.
 */
using UnityEngine;

public class HTTP_RecvGiftTire : HTTP_Data
{
    public enum eType
    {
        success,
        errorCode,
        token,
        recvType,
        recvQty,

        Count,
    }

    #region Data
    public bool success { get { return _getBoolData(eType.success.ToString()); } }
    public string errorCode { get { return _getStringData(eType.errorCode.ToString()); } }
    public string recvType { get { return _getStringData(eType.recvType.ToString()); } }

    public long recvQty { get { return _getLongData(eType.recvQty.ToString()); } }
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
