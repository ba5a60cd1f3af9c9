/*
 * Holds the reply to a versus reward: the reward factor as text, gold awarded and gold remaining,
 * all top-level keys. Parse keeps the reply, refreshes HTTP.instance.token only on success, and
 * returns the success flag.
 */
using UnityEngine;

public class 
HTTP_VersusReward : HTTP_Data
{
    public enum	eType
    {
        success = 0,
        errorCode,
        token,      // link to HTTP.token
        rewardFactor,
        rewardGold,
        remainGoldAmt,


        Count
    };
    public	bool		success			    { get { return _getBoolData( eType.success.ToString() ); } }
	public	string		errorCode		    { get { return _getStringData( eType.errorCode.ToString() ); } }
    /// <summary>
    /// Kept as a string; no numeric conversion happens here.
    /// </summary>
    public  string		rewardFactor	  	{ get { return _getStringData( eType.rewardFactor.ToString() ); } }
    public  long		rewardGold   		{ get { return _getLongData( eType.rewardGold.ToString() ); } }
    public  long		remainGoldAmt   	{ get { return _getLongData( eType.remainGoldAmt.ToString() ); } }

    public HTTP_VersusReward() : base() { }

    public sealed override bool Parse(JSONObject reader)
    {
        if (reader == null)
            return false;

        bool is_success = true;

        jsonData = reader;

        // On failure the reply is still stored, so errorCode remains readable.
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
