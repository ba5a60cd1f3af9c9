/*
 * Reads a reply with a toolbox item number and a remaining gold amount. Parse rejects a null
 * reader, stores the reply, and writes the token to HTTP.instance when success is true; otherwise
 * it returns false.
 */
using UnityEngine;

public class HTTP_ReBuyToolBox : HTTP_Data
{
	public enum eType
	{
		success,
		errorCode,
		token,
		
		toolboxItemNo,
		remainGoldAmt,
		
		Count,
	}
	
	#region Data
	public bool success { get { return _getBoolData(eType.success.ToString()); } }
	public string errorCode { get { return _getStringData(eType.errorCode.ToString()); } }
	
	public int toolboxItemNo { get { return _getIntegerData(eType.toolboxItemNo.ToString()); } }
	public long remainGoldAmt { get { return _getLongData(eType.remainGoldAmt.ToString()); } }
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
