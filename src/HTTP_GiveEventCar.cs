/*
 * Parses a reply that carries carSeq. Parse stores the reply, copies the token into HTTP.instance
 * when success is true, and returns false otherwise. carSeq then reads its long value from the
 * stored reply.
 */
using UnityEngine;

public class HTTP_GiveEventCar : HTTP_Data
{
	public enum eType
	{
		success,
		errorCode,
		token,
		carSeq,
		
		Count,
	}
	
	#region Data
	public bool success { get { return _getBoolData(eType.success.ToString()); } }
	public string errorCode { get { return _getStringData(eType.errorCode.ToString()); } }
	
	public long carSeq { get { return _getLongData(eType.carSeq.ToString()); } }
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
