/*
 * Holds the server reply to sending a gift tire, exposing the dormancy counters, score and a car
 * sequence read by key from the stored JSON. Parse stores the reply, refreshes the shared token
 * only on success, and returns the success flag.
 */
using UnityEngine;

public class 
HTTP_SendGiftTire : HTTP_Data
{
    /// <summary>
    /// Each member's ToString text is the JSON key, so renaming a member changes which field is
    /// read.
    /// </summary>
    public enum	eType
    {
        success = 0,
        errorCode,
        token,      // link to HTTP.token
        dormancyTireSendCnt,
        dormancyGoldAmt,
        dormancyScore,
        carSeq,

        Count
    };
    public	bool		success			    { get { return _getBoolData( eType.success.ToString() ); } }
	public	string		errorCode		    { get { return _getStringData( eType.errorCode.ToString() ); } }
    public  long  		dormancyTireSendCnt { get { return _getLongData( eType.dormancyTireSendCnt.ToString() ); } }
    public  long  		dormancyGoldAmt     { get { return _getLongData( eType.dormancyGoldAmt.ToString() ); } }
    public  int   		dormancyScore       { get { return _getIntegerData( eType.dormancyScore.ToString() ); } }
    public  long        carSeq              { get { return _getLongData( eType.carSeq.ToString() ); } }

    public bool IsRewardCar()
    {
        // A positive carSeq means a reward car was given; 0 or a negative value gives false.
        if(carSeq > 0)
            return true;
        return false;
    }

    public HTTP_SendGiftTire() : base() { }

    public sealed override bool Parse(JSONObject reader)
    {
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
