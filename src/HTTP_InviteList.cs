using UnityEngine;

/// <summary>
/// Gives indexed access to an invitations array in the reply. Parse stores the reply and copies its
/// token to HTTP.instance on success. userId and inviteDate then each read one field of one entry.
/// </summary>
public class HTTP_InviteList : HTTP_Data {
	public enum eType
	{
		success,
		errorCode,
		token,
		invitations,
		userId,
		inviteDate,
		
		Count,
	}
	
	#region Data
	
	public bool success { get { return _getBoolData(eType.success.ToString()); } }
	public string errorCode { get { return _getStringData(eType.errorCode.ToString()); } }
	
	public int invitationsCount { get { if(invitations != null) return invitations.Length; return 0; } }
	public JSONObject[] invitations { get { return jsonData.GetJSONArray(eType.invitations.ToString()); } }
	
	/// <summary>
	/// An index outside 0..invitationsCount-1 logs a warning and returns string.Empty. With no
	/// invitations array the count is 0, so every index takes that path.
	/// </summary>
	public string userId(int index)
	{
		if(index < 0 || index >= invitationsCount)
		{
			Debug.LogWarning("[HTTP_inviteList] Overflow index : " + index);
			return string.Empty;
		}
		return invitations[index].GetString(eType.userId.ToString());
	}
	
	public string inviteDate(int index)
	{
		if(index < 0 || index >= invitationsCount)
		{
			Debug.LogWarning("[HTTP_inviteList] Overflow index : " + index);
			return string.Empty;
		}
		return invitations[index].GetString(eType.inviteDate.ToString());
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
	}
	#endregion
}
