/*
 * Reads a reply that carries a rank. Parse stores it in jsonData and returns false for a null
 * reader or a failed reply. On success it copies the token into HTTP.instance.
 */
using UnityEngine;

public class HTTP_GetPrevRankReward : HTTP_Data
{
	public enum eType
	{
		success,
		errorCode,
		token,
		
		rank,
		
		Count,
	}
	
	#region Data
	public bool success { get { return _getBoolData(eType.success.ToString()); } }
	public string errorCode { get { return _getStringData(eType.errorCode.ToString()); } }
	
	/// <summary>
	/// Shifts the server rank down by one, so a sent rank of 1 becomes 0.
	/// </summary>
	public int rank { get { return _getIntegerData(eType.rank.ToString()) - 1; } }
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
