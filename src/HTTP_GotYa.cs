/*
 * Holds a reply carrying mission numbers, a remaining trophy count, and car, item and gold fields.
 * Parse stores the reply and, when success is true, writes its token to HTTP.instance. All getters
 * read the stored reply on every access.
 */
using UnityEngine;

public class HTTP_GotYa : HTTP_Data
{
	public enum eType
	{
		success,
		errorCode,
		token,
		missions,
		remainTrophyCnt,
		carSeq,
		carClass,
		itemNo,
		goldAmt,
		
		Count,
	}
	
	#region Data
	public bool success { get { return _getBoolData(eType.success.ToString()); } }
	public string errorCode { get { return _getStringData(eType.errorCode.ToString()); } }
	
	public int[] missions { get { return _getIntArrayData(eType.missions.ToString()); } }
	/// <summary>
	/// Zero when missions is null. Each access re-reads the array, so a loop keeps missions in a
	/// local rather than reading it once per element.
	/// </summary>
	public int missionsCount { get {    if(missions == null) return 0; return missions.Length; } }
	
	public long remainTrophyCnt { get { return _getLongData(eType.remainTrophyCnt.ToString()); } }
	
	public long carSeq { get { return _getLongData(eType.carSeq.ToString()); } }
	public string carClass { get { return _getStringData(eType.carClass.ToString()); } }
	public int itemNo { get { return _getIntegerData(eType.itemNo.ToString()); } }
	public long goldAmt { get { return _getLongData(eType.goldAmt.ToString()); } }
	#endregion
	
	#region Function
	public sealed override bool Parse(JSONObject reader)
	{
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
