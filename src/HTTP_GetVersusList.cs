/*
 * Gives per-match access to a reply that holds a matches array. Parse stores the reply and, on
 * success, moves its token into HTTP.instance. Each indexed getter checks the index against
 * matchesCount and logs a warning when it is out of range; otherwise it reads one field of that
 * entry. The out-of-range result depends on the type: numeric getters give -1, gameMode gives
 * null, and matchResult and updateDate give an empty string.
 */
using UnityEngine;

public class HTTP_GetVersusList : HTTP_Data {
	public enum eType
	{
		success,
		errorCode,
		token,
		matches,
		
		matchNo,
		gameMode,
		score,
		gold,
		chacha,
		carDestroy,
		distance,
		versusAccountSeq,
		versusScore,
		versusGold,
		versusChacha,
		versusCarDestroy,
		versusDistance,
		matchResult,
		updateDate,
		
		Count,
	}
	
	#region Data
	
	public bool success { get { return _getBoolData(eType.success.ToString()); } }
	public string errorCode { get { return _getStringData(eType.errorCode.ToString()); } }
	
	/// <summary>
	/// Zero when the reply has no matches array; each use looks the array up again in jsonData.
	/// </summary>
	public int matchesCount { get { if(matches != null) return matches.Length; return 0; } }
	public JSONObject[] matches { get { return jsonData.GetJSONArray(eType.matches.ToString()); } }
	
	/// <summary>
	/// With two matches, index 0 and 1 read matches[0] and matches[1]. Index 2 or -1 logs a warning
	/// and returns -1.
	/// </summary>
	public long matchNo(int index)
	{
		if(index < 0 || index >= matchesCount)
		{
			Debug.LogWarning("[HTTP_GetVersusList] Overflow index : " + index);
			return -1;
		}
		return matches[index].GetLong(eType.matchNo.ToString());
	}
	
	public long score(int index)
	{
		if(index < 0 || index >= matchesCount)
		{
			Debug.LogWarning("[HTTP_GetVersusList] Overflow index : " + index);
			return -1;
		}
		return matches[index].GetLong(eType.score.ToString());
	}
	
	/// <summary>
	/// Unlike the numeric getters, an out-of-range index yields null here, so callers check for
	/// null rather than -1.
	/// </summary>
	public string gameMode(int index)
	{
		if(index < 0 || index >= matchesCount)
		{
			Debug.LogWarning("[HTTP_GetVersusList] Overflow index : " + index);
			return null;
		}
		return matches[index].GetString(eType.gameMode.ToString());
	}
	
	public long gold(int index)
	{
		if(index < 0 || index >= matchesCount)
		{
			Debug.LogWarning("[HTTP_GetVersusList] Overflow index : " + index);
			return -1;
		}
		return matches[index].GetLong(eType.gold.ToString());
	}
	
	public long chacha(int index)
	{
		if(index < 0 || index >= matchesCount)
		{
			Debug.LogWarning("[HTTP_GetVersusList] Overflow index : " + index);
			return -1;
		}
		return matches[index].GetLong(eType.chacha.ToString());
	}
	
	public long carDestroy(int index)
	{
		if(index < 0 || index >= matchesCount)
		{
			Debug.LogWarning("[HTTP_GetVersusList] Overflow index : " + index);
			return -1;
		}
		return matches[index].GetLong(eType.carDestroy.ToString());
	}
	
	public long distance(int index)
	{
		if(index < 0 || index >= matchesCount)
		{
			Debug.LogWarning("[HTTP_GetVersusList] Overflow index : " + index);
			return -1;
		}
		return matches[index].GetLong(eType.distance.ToString());
	}
	
	/// <summary>
	/// The versus-prefixed getters from here on read their own keys from the same match entry and
	/// share the same -1 out-of-range result.
	/// </summary>
	public long versusAccountSeq(int index)
	{
		if(index < 0 || index >= matchesCount)
		{
			Debug.LogWarning("[HTTP_GetVersusList] Overflow index : " + index);
			return -1;
		}
		return matches[index].GetLong(eType.versusAccountSeq.ToString());
	}
	
	public long versusScore(int index)
	{
		if(index < 0 || index >= matchesCount)
		{
			Debug.LogWarning("[HTTP_GetVersusList] Overflow index : " + index);
			return -1;
		}
		return matches[index].GetLong(eType.versusScore.ToString());
	}
	
	public long versusGold(int index)
	{
		if(index < 0 || index >= matchesCount)
		{
			Debug.LogWarning("[HTTP_GetVersusList] Overflow index : " + index);
			return -1;
		}
		return matches[index].GetLong(eType.versusGold.ToString());
	}
	
	public long versusChacha(int index)
	{
		if(index < 0 || index >= matchesCount)
		{
			Debug.LogWarning("[HTTP_GetVersusList] Overflow index : " + index);
			return -1;
		}
		return matches[index].GetLong(eType.versusChacha.ToString());
	}
	
	public long versusCarDestroy(int index)
	{
		if(index < 0 || index >= matchesCount)
		{
			Debug.LogWarning("[HTTP_GetVersusList] Overflow index : " + index);
			return -1;
		}
		return matches[index].GetLong(eType.versusCarDestroy.ToString());
	}
	
	public long versusDistance(int index)
	{
		if(index < 0 || index >= matchesCount)
		{
			Debug.LogWarning("[HTTP_GetVersusList] Overflow index : " + index);
			return -1;
		}
		return matches[index].GetLong(eType.versusDistance.ToString());
	}
	
	/// <summary>
	/// Out of range returns string.Empty, not null as gameMode does, so callers of these getters
	/// meet both forms.
	/// </summary>
	public string matchResult(int index)
	{
		if(index < 0 || index >= matchesCount)
		{
			Debug.LogWarning("[HTTP_GetVersusList] Overflow index : " + index);
			return string.Empty; ;
		}
		return matches[index].GetString(eType.matchResult.ToString());
	}
	
	public string updateDate(int index)
	{
		if(index < 0 || index >= matchesCount)
		{
			Debug.LogWarning("[HTTP_GetVersusList] Overflow index : " + index);
			return string.Empty; ;
		}
		return matches[index].GetString(eType.updateDate.ToString());
	}
	#endregion
	
	#region Function
	/// <summary>
	/// Returns false for a null reader or when success is not true. In the failing case jsonData is
	/// still replaced by the new reply, so the getters see it rather than an earlier one.
	/// </summary>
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
