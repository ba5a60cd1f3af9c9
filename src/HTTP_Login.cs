/*
 * Handles the login reply. On success Parse calls SetLoginInfo, which stores the token, cryptoKey
 * and initialVector in HTTP.instance, plus accountSeq when a result object is present. The flag
 * getters read from the nested result object on each access and fall back to false when it is
 * missing. They are only meaningful after Parse has stored a reply.
 */
using UnityEngine;

public class HTTP_Login : HTTP_Data
{
	public enum eType
	{
		success,
		errorCode,
		token,
		cryptoKey,
		initialVector,
		blockExpire,
		result,
		
		accountSeq,
		registered,
		takeTrophy,
		newWeek,
		newWeekStart,
		newPresent,
        purchased,
		
		Count,
	}
	
	#region Data
	public bool success { get { return _getBoolData(eType.success.ToString()); } }
	/// <summary>
	/// Reads the registered key of result; the property keeps its own spelling, so callers use
	/// resistered.
	/// </summary>
	public bool resistered
	{
		get
		{
			JSONObject jsonResult = jsonData.GetJSONObject(eType.result.ToString());
			if(jsonResult != null)
				return jsonResult.GetBoolean(eType.registered.ToString());

			return false;
		}
	}
	public bool takeTrophy
	{
		get
		{
			JSONObject jsonResult = jsonData.GetJSONObject(eType.result.ToString());
			
			if(jsonResult != null)
				return jsonResult.GetBoolean(eType.takeTrophy.ToString());
			
			return false;
		}
	}
	public bool newWeek
	{
		get
		{
			JSONObject jsonResult = jsonData.GetJSONObject(eType.result.ToString());
			
			if(jsonResult != null)
				return jsonResult.GetBoolean(eType.newWeek.ToString());
			
			return false;
		}
	}

    public bool purchased
    {
        get
        {
            JSONObject jsonResult = jsonData.GetJSONObject(eType.result.ToString());

            if (jsonResult != null)
                return jsonResult.GetBoolean(eType.purchased.ToString());

            return false;
        }
    }

    /// <summary>
    /// Returns the fixed string "6" when result is missing, instead of the false used by the flag
    /// getters.
    /// </summary>
    public string newWeekStart
    {
        get
        {
            JSONObject jsonResult = jsonData.GetJSONObject(eType.result.ToString());
            
            if(jsonResult != null)
                return jsonResult.GetString(eType.newWeekStart.ToString());
            
			return "6";
        }
    }

    public bool newPresent
    {
        get
        {
            JSONObject jsonResult = jsonData.GetJSONObject(eType.result.ToString());

            if (jsonResult != null)
                return jsonResult.GetBoolean(eType.newPresent.ToString());

            return false;
        }
    }
    public string errorCode { get { return _getStringData(eType.errorCode.ToString()); } }
	public string blockExpire { get { return _getStringData(eType.blockExpire.ToString()); } }
	#endregion
	
	#region Function
	/// <summary>
	/// Unlike the other replies in this set, success does more than refresh the token: SetLoginInfo
	/// also replaces the crypto key and initial vector held by HTTP.instance.
	/// </summary>
	public sealed override bool Parse(JSONObject reader)
	{
		if(reader == null)
			return false;
		
		bool ret = true;
		
		jsonData = reader;
		
		if(success == true)
		{
			SetLoginInfo();
		}
		else
		{
			ret = false;
		}
		
		return ret;
	}

	/// <summary>
	/// Reads jsonData, so it depends on Parse having stored the reply first. accountSeq in
	/// HTTP.instance is left unchanged when result is absent.
	/// </summary>
	public void SetLoginInfo()
	{
		HTTP.instance.token = jsonData.GetLong(eType.token.ToString());
		HTTP.instance.cryptoKey = jsonData.GetString(eType.cryptoKey.ToString());
		HTTP.instance.initialVector = jsonData.GetString(eType.initialVector.ToString());
		
		JSONObject jsonResult = jsonData.GetJSONObject(eType.result.ToString());
		
		if(jsonResult != null)
		{
			HTTP.instance.accountSeq = jsonResult.GetLong(eType.accountSeq.ToString());
		}
	}
	
	public void PrintData ()
	{
	}
	#endregion
}
