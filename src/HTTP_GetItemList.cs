/*
 * Wraps a server reply that lists items, along with a toolbox retry count and a rebuy gold amount.
 * Parse keeps the reply in jsonData and, when success is true, copies its token to HTTP.instance.
 * The getters then read fields straight from that stored reply on each call, so they only make
 * sense after Parse has run.
 */
using UnityEngine;

public class HTTP_GetItemList : HTTP_Data {
	public enum eType
	{
		success,
		errorCode,
		token,
		toolboxRetryCount,
		toolboxRebuyGoldAmt,
		items,
		itemCode,
		itemCount,
		
		Count,
	}
	
	#region Data
	
	public bool success { get { return _getBoolData(eType.success.ToString()); } }
	public string errorCode { get { return _getStringData(eType.errorCode.ToString()); } }
	
	public int itemsCount { get { if (items != null) return items.Length; return 0; } }
	public JSONObject[] items { get { return jsonData.GetJSONArray(eType.items.ToString()); } }
	public int toolboxRetryCount { get { return jsonData.GetInt(eType.toolboxRetryCount.ToString()); } }
	public long toolboxRebuyGoldAmt { get { return jsonData.GetLong(eType.toolboxRebuyGoldAmt.ToString()); } }
	
	/// <summary>
	/// Returns the itemCode of entry index, or -1 with a warning when index is outside
	/// 0..itemsCount-1; with 3 items, index 3 gives -1. Each call looks up the items array again in
	/// jsonData.
	/// </summary>
	public int itemCode(int index)
	{
		if(index < 0 || index >= itemsCount)
		{
			Debug.LogWarning("[HTTP_GetItemList] Overflow index : " + index);
			return -1;
		}
		return items[index].GetInt(eType.itemCode.ToString());
	}
	
	public int itemCount(int index)
	{
		if(index < 0 || index >= itemsCount)
		{
			Debug.LogWarning("[HTTP_GetItemList] Overflow index : " + index);
			return -1;
		}
		return items[index].GetInt(eType.itemCount.ToString());
	}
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
		Debug.Log(this.ToString() + " RecvData : " + jsonData.ToString());
	}
	#endregion
}
