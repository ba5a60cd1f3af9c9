/*
 * Exposes a reply that carries a friends array. Parse keeps the reply and, when success is true,
 * stores its token in HTTP.instance. GetFriendInfo wraps one element of the friends array in a
 * FriendInfo, whose getters read that element's fields on demand. Parse is sealed, so subclasses
 * such as HTTP_PrevRank reuse it and can only change PrintData.
 */
using UnityEngine;

public class HTTP_GetRank : HTTP_Data
{
	public enum eType
	{
		success,
		errorCode,
		token,
		friends,
		
		userId,
		gameMode,
		accountSeq,
		score,
		carNo,
		carClass,
		canPresent,
		sentPresent,
		boastReject,
		carX,
		carY,
		matchRejectFlag,
		grade,
		isDormancy,
		ladderClassNo,
		
		Count,
	}

	/// <summary>
	/// Read-only view over one friends element. It holds the JSON object it was built with and
	/// looks up each field by its eType name when that field is read.
	/// </summary>
	public class FriendInfo
	{
		readonly JSONObject mJson = null;

		public FriendInfo(JSONObject json)
		{
			mJson = json;
		}

		public string userId { get { return mJson.GetString(eType.userId.ToString()); } }
		public long accountSeq { get { return mJson.GetLong(eType.accountSeq.ToString()); } }
		public string gameMode { get { return mJson.GetString(eType.gameMode.ToString()); } }
		public int score { get { return mJson.GetInt(eType.score.ToString()); } }
		/// <summary>
		/// Converted to 0-based: a sent carNo of 1 becomes 0.
		/// </summary>
		public int carNo { get { return mJson.GetInt(eType.carNo.ToString()) - 1; } }
		public string carClass { get { return mJson.GetString(eType.carClass.ToString()); } }
		public bool canPresent { get { return mJson.GetBoolean(eType.canPresent.ToString()); } }
		public bool sentPresent { get { return mJson.GetBoolean(eType.sentPresent.ToString()); } }
		public bool boastReject { get { return mJson.GetBoolean(eType.boastReject.ToString()); } }
		public int carX { get { return mJson.GetInt(eType.carX.ToString()); } }
		public int carY { get { return mJson.GetInt(eType.carY.ToString()); } }
		public bool matchRejectFlag { get { return mJson.GetBoolean(eType.matchRejectFlag.ToString()); } }
		public bool isDormancy { get { return mJson.GetBoolean(eType.isDormancy.ToString()); } }
		public string grade { get { return mJson.GetString(eType.grade.ToString()); } }
		public int ladderClassNo { get { return mJson.GetInt(eType.ladderClassNo.ToString()); } }
	}
	
	#region Data
	public bool success { get { return _getBoolData(eType.success.ToString()); } }
	public string errorCode { get { return _getStringData(eType.errorCode.ToString()); } }
	
	public JSONObject[] friends { get { return jsonData.GetJSONArray(eType.friends.ToString()); } }
	public int friendsCount { get { if(friends != null) return friends.Length; return 0; } }
	#endregion

	/// <summary>
	/// Returns null for an index outside 0..friendsCount-1. Otherwise it returns a new wrapper on
	/// every call, so two calls with the same index give distinct objects over the same element.
	/// </summary>
	public FriendInfo GetFriendInfo(int index)
	{
		if(index < 0 || index >= friendsCount)
			return null;
		
		return (new FriendInfo(friends[index]));
	}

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

	/// <summary>
	/// Virtual so a subclass can log its own lines before calling this one.
	/// </summary>
	public virtual void PrintData ()
	{
		Debug.Log(this.ToString() + " RecvData : " + jsonData.ToString());
		Debug.Log(this.ToString() + "FriendsCount : " + friendsCount);
	}
	#endregion
}
