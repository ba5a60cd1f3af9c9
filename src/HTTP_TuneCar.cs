/*
 * Holds the reply to tuning a car: remaining gold, the tuned accel, speed and fuel-cost values,
 * and mission IDs met. Parse stores the reply, and only when success is true writes the reply's
 * token into HTTP.instance; the method returns that same flag.
 */
using UnityEngine;

public class 
HTTP_TuneCar : HTTP_Data
{
    public enum	eType
    {
        success = 0,
        errorCode,
        token,      // link to HTTP.token
        missions,     // 조건에 맞는 미션 달성된 튜토리얼 아이템.     missionID(int): 조건을 만족한 미션 ID 리스트 (여러개 일 수 있음)
        remainGoldAmt,
        carAccel,
        carSpeed,
        carFuleCost,

        Count
    };
    public	bool		    success			    { get { return _getBoolData( eType.success.ToString() ); } }
	public	string		    errorCode		    { get { return _getStringData( eType.errorCode.ToString() ); } }
    public  long          remainGoldAmt   	{ get { return _getLongData( eType.remainGoldAmt.ToString() ); } }
    /// <summary>
    /// Unlike HTTP_UserInfo, these stats are returned as sent, with no 1 subtracted.
    /// </summary>
    public  int           carAccel   			{ get { return _getIntegerData( eType.carAccel.ToString() ); } }
    public  int           carSpeed   			{ get { return _getIntegerData( eType.carSpeed.ToString() ); } }
    public  int           carFuleCost   			{ get { return _getIntegerData( eType.carFuleCost.ToString() ); } }

    public  int[] 		missions		    { get { return _getIntArrayData( eType.missions.ToString() ); } }
    public  int 		missionsCount
    {
        get
        {
            // Missing missions become a count of 0.
            if(missions == null)
                return 0;

            return missions.Length; 
        } 
    }

    public HTTP_TuneCar() : base() { }

    public sealed override bool Parse(JSONObject reader)
    {
        // A null reply returns false before jsonData is replaced, so a previous reply stays
        // readable.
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
