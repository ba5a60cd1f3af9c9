/*
 * Holds the reply to upgrading a car: remaining gold and the mission IDs met. Parse keeps the
 * reply, writes its token into HTTP.instance only when success is true, and returns that flag.
 */
using UnityEngine;

public class 
HTTP_UpgradeCar : HTTP_Data
{
    public enum	eType
    {
        success = 0,
        errorCode,
        token,      // link to HTTP.token
        missions,     // 조건에 맞는 미션 달성된 튜토리얼 아이템.     missionID(int): 조건을 만족한 미션 ID 리스트 (여러개 일 수 있음)
        remainGoldAmt,

        Count
    };
    public	bool		success			{ get { return _getBoolData( eType.success.ToString() ); } }
	public	string		errorCode		{ get { return _getStringData( eType.errorCode.ToString() ); } }
    public  long 		remainGoldAmt  	{ get { return _getLongData( eType.remainGoldAmt.ToString() ); } }

    /// <summary>
    /// Declared before missions but just reads it; a missing array gives 0.
    /// </summary>
    public  int 		missionsCount   { get { if(missions == null) return 0;return missions.Length; } }
    public  int[] 		missions		{ get { return _getIntArrayData( eType.missions.ToString() ); } }

    public HTTP_UpgradeCar() : base() { }

    public sealed override bool Parse(JSONObject reader)
    {
        if (reader == null)
            return false;

        bool is_success = true;

        jsonData = reader;

        // On a failed reply the token is not read, so the shared one stays as before.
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
