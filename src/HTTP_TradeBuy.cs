/*
 * Holds the server reply to a trade purchase: remaining trophy count, the car sequence and any
 * mission IDs met. Parse keeps the reply and on success copies its token into HTTP.instance; its
 * return value equals the success flag.
 */
using UnityEngine;

public class 
HTTP_TradeBuy : HTTP_Data
{
    public enum	eType
    {
        success = 0,
        errorCode,
        token,      // link to HTTP.token
        missions,     // 조건에 맞는 미션 달성된 튜토리얼 아이템.     missionID(int): 조건을 만족한 미션 ID 리스트 (여러개 일 수 있음)
        remainTrophyCnt,
        carSeq,

        Count
    };
    public	bool		success			    { get { return _getBoolData( eType.success.ToString() ); } }
	public	string		errorCode		    { get { return _getStringData( eType.errorCode.ToString() ); } }
    public  long 		remainTrophyCnt   	{ get { return _getLongData( eType.remainTrophyCnt.ToString() ); } }
    public  long 		carSeq   			{ get { return _getLongData( eType.carSeq.ToString() ); } }

    public  int[] 		missions		    { get { return _getIntArrayData( eType.missions.ToString() ); } }
    public  int 		missionsCount
    {
        get
        {
            // A reply without missions counts as zero rather than failing on a null array.
            if(missions == null)
                return 0;

            return missions.Length; 
        } 
    }

    public HTTP_TradeBuy() : base() { }

    public sealed override bool Parse(JSONObject reader)
    {
        if (reader == null)
            return false;

        bool is_success = true;

        jsonData = reader;

        // The token is overwritten only here; a failed reply leaves HTTP.instance.token unchanged.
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
