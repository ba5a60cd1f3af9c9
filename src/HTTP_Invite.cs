/*
 * Reads a reply with an invite count, a car number and sequence, and mission numbers. Parse stores
 * it and, when success is true, moves the token into HTTP.instance. The getters read the stored
 * reply each time; carNo is shifted to 0-based, so a sent 1 reads as 0.
 */
using UnityEngine;

public class HTTP_Invite : HTTP_Data {
	public enum eType
	{
		success,
		errorCode,
		token,
		inviteCnt,
		carNo,
		carSeq,
		missions,
		
		Count,
	}
	
	#region Data
	public bool success { get { return _getBoolData(eType.success.ToString()); } }
	public string errorCode { get { return _getStringData(eType.errorCode.ToString()); } }
	
	public int inviteCnt { get { return _getIntegerData(eType.inviteCnt.ToString()); } }

	// 0 based
	public int carNo { get { return _getIntegerData(eType.carNo.ToString()) - 1; } }
	public long carSeq { get { return _getLongData(eType.carSeq.ToString()); } }
	
	public int[] missions { get { return _getIntArrayData(eType.missions.ToString()); } }
	
	/// <summary>
	/// Zero when missions is null, so a reply without missions reads as an empty list.
	/// </summary>
	public int missionsCount { get {    if(missions == null) return 0; return missions.Length; } }
	#endregion
	
	#region Function
	public sealed override bool Parse(JSONObject reader)
	{
		if(reader == null)
			return false;
		
		bool ret = true;
		
		jsonData = reader;
		
		if(success == true)
		{
			HTTP.instance.token = jsonData.GetLong(eType.token.ToString());
		}
		else
		{
			ret = false;
		}
		
		return ret;
	}
	
	public void PrintData ()
	{
	}
	#endregion
}
