/*
 * Reads a reply with top-level status fields and a nested bestScore object. Parse stores the reply
 * and, on success, copies its token into HTTP.instance. Top-level getters read the reply directly.
 * The score getters go through bestScore and fall back to 0 or null when that object is absent.
 */
using UnityEngine;

public class HTTP_GrandPrixInfo : HTTP_Data
{
	/// <summary>
	/// Unlike the other enums this one has no Count member, and titleName and limitCarNo use
	/// literal keys rather than these names.
	/// </summary>
	public enum eType
	{
		success,
		errorCode,
		token,
		status,
		bestScore,
		carNo,
		score,
		chacha,
		gold,
		carDestory,
		distance,
		myRate,
		joinDate,
		
		titleName,
		limitCarNo,
	}
	
	#region Data
	public bool success { get { return _getBoolData(eType.success.ToString()); } }
	public string errorCode { get { return _getStringData(eType.errorCode.ToString()); } }
	public string status { get { return _getStringData(eType.status.ToString()); } }

	public string titleName { get { return _getStringData("grandprixTitle"); } }

	// Return 0 based
	public int limitCarNo { get { return jsonData.GetInt("carNo") - 1; } }

	public JSONObject bestScore { get { return _getObjectData(eType.bestScore.ToString()); } }

	// Return 0 based
	public int carNo { get { if(bestScore == null) return 0; return bestScore.GetInt(eType.carNo.ToString()) - 1; } }
	/// <summary>
	/// Like carNo above, returns 0 when bestScore is absent; myRate returns null in that case. Each
	/// of these getters reads bestScore again.
	/// </summary>
	public int score { get { if(bestScore == null) return 0; return bestScore.GetInt(eType.score.ToString()); } }
	public int chacha { get { if(bestScore == null) return 0; return bestScore.GetInt(eType.chacha.ToString()); } }
	public string myRate { get { if(bestScore == null) return null; return bestScore.GetString(eType.myRate.ToString()); } }
	public int gold { get { if(bestScore == null) return 0; return bestScore.GetInt(eType.gold.ToString()); } }
	public int carDestory { get { if(bestScore == null) return 0; return bestScore.GetInt(eType.carDestory.ToString()); } }
	public int distance { get { if(bestScore == null) return 0; return bestScore.GetInt(eType.distance.ToString()); } }
	public string joinDate { get { return _getStringData(eType.joinDate.ToString()); } }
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
