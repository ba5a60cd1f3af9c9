/*
 * Holds the server reply to a character selection; Parse stores the reply and, when its success
 * flag is true, copies the reply's token into the shared HTTP instance for later requests.
 */
using UnityEngine;

public class 
HTTP_SelectCharacter : HTTP_Data
{
    public enum	eType
    {
        success = 0,
        errorCode,
        token,      // link to HTTP.token

        Count
    };
    public	bool		success			{ get { return _getBoolData( eType.success.ToString() ); } }
	public	string		errorCode		{ get { return _getStringData( eType.errorCode.ToString() ); } }

    public HTTP_SelectCharacter() : base() { }

    public sealed override bool Parse(JSONObject reader)
    {
        if (reader == null)
            return false;

        bool is_success = true;

        jsonData = reader;

        if (success)
        {
            // On failure this is skipped, so the previous token stays in place.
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
