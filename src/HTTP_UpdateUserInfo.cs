/*
 * Holds the reply to a user-info update, which carries only a success flag, an error code and a
 * token; Parse stores it and, on success, hands the token to HTTP.instance.
 */
using UnityEngine;

public class 
HTTP_UpdateUserInfo : HTTP_Data
{
    public enum	eType
    {
        success = 0,
        errorCode,
        token,      // link to HTTP.token

        Count
    };
    public bool success { get { return _getBoolData(eType.success.ToString()); } }
    public string errorCode { get { return _getStringData(eType.errorCode.ToString()); } }

    public HTTP_UpdateUserInfo() : base() { }

    public sealed override bool Parse(JSONObject reader)
    {
        // Rejects a null reply with false and no state change.
        if (reader == null)
            return false;

        bool is_success = true;

        jsonData = reader;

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
