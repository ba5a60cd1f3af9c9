/*
 * Handles a reply carrying remainTrophyCnt. Parse rejects a null reader, stores the reply, and
 * copies the token into HTTP.instance only when success is true. After that, remainTrophyCnt reads
 * its long value from the stored reply.
 */
using UnityEngine;

public class HTTP_GrandPrixRegist : HTTP_Data
{
	public enum eType
	{
		success,
		errorCode,
		token,
		remainTrophyCnt,
	}
	
	#region Data
	public bool success { get { return _getBoolData(eType.success.ToString()); } }
	public string errorCode { get { return _getStringData(eType.errorCode.ToString()); } }
	public long remainTrophyCnt { get { return _getLongData(eType.remainTrophyCnt.ToString()); } }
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
