/*
 * Response wrappers that turn server JSON replies into typed values for each kind of request. Each
 * class derives from HTTP_Data and has a Parse method that stores the received JSONObject in
 * jsonData and reports the reply's success flag as its return value. The properties and indexed
 * accessors read from jsonData each time they are called, using the name of an eType member as the
 * JSON key. Parse must therefore run before any accessor is used. Most Parse methods also copy the
 * reply's token into the shared HTTP.instance.token, but only when the reply reports success.
 */
using System;
using System.Text;
using UnityEngine;

/// <summary>
/// Reply that carries only the success flag, the error code and a token. Parse returns the success
/// flag.
/// </summary>
public class HTTP_AbleGiftSetting : HTTP_Data
{
	public bool success
	{
		get
		{
			// The key is the enum member's name, "success", not its number. Renaming the enum
			// member changes which JSON field is read.
			return _getBoolData(eType.success.ToString());
		}
	}

	public string errorCode
	{
		get
		{
			return _getStringData(eType.errorCode.ToString());
		}
	}

	/// <summary>
	/// A null reader returns false before jsonData is assigned, so jsonData keeps whatever it held
	/// before. A reply that parses but reports failure also returns false, and callers cannot tell
	/// these two cases apart from the result alone.
	/// </summary>
	public override bool Parse(JSONObject reader)
	{
		if (reader == null)
		{
			return false;
		}
		bool result = true;
		// jsonData has to be set first because the success getter reads from it.
		jsonData = reader;
		if (success)
		{
			// Overwrites the token on the HTTP singleton with this reply's value. The same field
			// is written by almost every wrapper in this file, so the last successful reply wins.
			HTTP.instance.token = jsonData.GetLong(eType.token.ToString());
		}
		else
		{
			// On failure jsonData stays assigned, so errorCode can still be read from the rejected
			// reply.
			result = false;
		}
		return result;
	}

	public void PrintData()
	{
	}

	/// <summary>
	/// Member names double as JSON field names. Count is one past the last real key (3 here) and is
	/// not read as a field.
	/// </summary>
	public enum eType
	{
		success = 0,
		errorCode = 1,
		token = 2,
		Count = 3
	}
}
/// <summary>
/// Same success, errorCode and token handling as the gift-setting reply, keyed by its own eType.
/// </summary>
public class HTTP_AblePrivacyAgree : HTTP_Data
{
	public bool success
	{
		get
		{
			return _getBoolData(eType.success.ToString());
		}
	}

	public string errorCode
	{
		get
		{
			return _getStringData(eType.errorCode.ToString());
		}
	}

	public override bool Parse(JSONObject reader)
	{
		if (reader == null)
		{
			return false;
		}
		bool result = true;
		jsonData = reader;
		if (success)
		{
			HTTP.instance.token = jsonData.GetLong(eType.token.ToString());
		}
		else
		{
			result = false;
		}
		return result;
	}

	public void PrintData()
	{
	}

	public enum eType
	{
		success = 0,
		errorCode = 1,
		token = 2,
		Count = 3
	}
}
/// <summary>
/// Carries only the status fields; a successful parse refreshes the shared token.
/// </summary>
public class HTTP_BoastAble : HTTP_Data
{
	public bool success
	{
		get
		{
			return _getBoolData(eType.success.ToString());
		}
	}

	public string errorCode
	{
		get
		{
			return _getStringData(eType.errorCode.ToString());
		}
	}

	public override bool Parse(JSONObject reader)
	{
		if (reader == null)
		{
			return false;
		}
		bool result = true;
		jsonData = reader;
		if (success)
		{
			HTTP.instance.token = jsonData.GetLong(eType.token.ToString());
		}
		else
		{
			result = false;
		}
		return result;
	}

	public void PrintData()
	{
	}

	public enum eType
	{
		success = 0,
		errorCode = 1,
		token = 2,
		Count = 3
	}
}
/// <summary>
/// Purchase reply carrying the remaining gold, the new car's sequence number and a list of mission
/// ids.
/// </summary>
public class HTTP_BuyCar : HTTP_Data
{
	public bool success
	{
		get
		{
			return _getBoolData(eType.success.ToString());
		}
	}

	public string errorCode
	{
		get
		{
			return _getStringData(eType.errorCode.ToString());
		}
	}

	public long remainGoldAmt
	{
		get
		{
			return _getLongData(eType.remainGoldAmt.ToString());
		}
	}

	public long carSeq
	{
		get
		{
			return _getLongData(eType.carSeq.ToString());
		}
	}

	public int[] missions
	{
		get
		{
			return _getIntArrayData(eType.missions.ToString());
		}
	}

	/// <summary>
	/// Calls the missions getter twice, and each call reads the array from jsonData again. A
	/// missing or null array yields 0.
	/// </summary>
	public int missionsCount
	{
		get
		{
			if (missions == null)
			{
				return 0;
			}
			return missions.Length;
		}
	}

	public override bool Parse(JSONObject reader)
	{
		// Unlike the null-checked wrappers, this Parse assigns reader to jsonData immediately and
		// then reads success from it.
		bool result = true;
		jsonData = reader;
		if (success)
		{
			HTTP.instance.token = jsonData.GetLong(eType.token.ToString());
		}
		else
		{
			result = false;
		}
		return result;
	}

	public void PrintData()
	{
	}

	public enum eType
	{
		success = 0,
		errorCode = 1,
		token = 2,
		missions = 3,
		remainGoldAmt = 4,
		carSeq = 5,
		Count = 6
	}
}
/// <summary>
/// Purchase reply reporting the trophy count left afterwards plus mission ids.
/// </summary>
public class HTTP_BuyCharacter : HTTP_Data
{
	public bool success
	{
		get
		{
			return _getBoolData(eType.success.ToString());
		}
	}

	public string errorCode
	{
		get
		{
			return _getStringData(eType.errorCode.ToString());
		}
	}

	public long remainTrophyCnt
	{
		get
		{
			return _getLongData(eType.remainTrophyCnt.ToString());
		}
	}

	public int[] missions
	{
		get
		{
			return _getIntArrayData(eType.missions.ToString());
		}
	}

	public int missionsCount
	{
		get
		{
			if (missions == null)
			{
				return 0;
			}
			return missions.Length;
		}
	}

	public override bool Parse(JSONObject reader)
	{
		if (reader == null)
		{
			return false;
		}
		bool result = true;
		jsonData = reader;
		if (success)
		{
			HTTP.instance.token = jsonData.GetLong(eType.token.ToString());
		}
		else
		{
			result = false;
		}
		return result;
	}

	public void PrintData()
	{
	}

	public enum eType
	{
		success = 0,
		errorCode = 1,
		token = 2,
		missions = 3,
		remainTrophyCnt = 4,
		Count = 5
	}
}
/// <summary>
/// Combines the trophy balance and a car sequence number with the mission list.
/// </summary>
public class HTTP_BuyClass : HTTP_Data
{
	public bool success
	{
		get
		{
			return _getBoolData(eType.success.ToString());
		}
	}

	public string errorCode
	{
		get
		{
			return _getStringData(eType.errorCode.ToString());
		}
	}

	public long remainTrophyCnt
	{
		get
		{
			return _getLongData(eType.remainTrophyCnt.ToString());
		}
	}

	public long carSeq
	{
		get
		{
			return _getLongData(eType.carSeq.ToString());
		}
	}

	public int[] missions
	{
		get
		{
			return _getIntArrayData(eType.missions.ToString());
		}
	}

	public int missionsCount
	{
		get
		{
			if (missions == null)
			{
				return 0;
			}
			return missions.Length;
		}
	}

	public override bool Parse(JSONObject reader)
	{
		if (reader == null)
		{
			return false;
		}
		bool result = true;
		jsonData = reader;
		if (success)
		{
			HTTP.instance.token = jsonData.GetLong(eType.token.ToString());
		}
		else
		{
			result = false;
		}
		return result;
	}

	public void PrintData()
	{
	}

	public enum eType
	{
		success = 0,
		errorCode = 1,
		token = 2,
		missions = 3,
		remainTrophyCnt = 4,
		carSeq = 5,
		Count = 6
	}
}
/// <summary>
/// Item purchase reply. toolboxItemNo is read as an int, while the gold balance is read as a long.
/// </summary>
public class HTTP_BuyItem : HTTP_Data
{
	public bool success
	{
		get
		{
			return _getBoolData(eType.success.ToString());
		}
	}

	public string errorCode
	{
		get
		{
			return _getStringData(eType.errorCode.ToString());
		}
	}

	public int toolboxItemNo
	{
		get
		{
			return _getIntegerData(eType.toolboxItemNo.ToString());
		}
	}

	public long remainGoldAmt
	{
		get
		{
			return _getLongData(eType.remainGoldAmt.ToString());
		}
	}

	public override bool Parse(JSONObject reader)
	{
		if (reader == null)
		{
			return false;
		}
		bool result = true;
		jsonData = reader;
		if (success)
		{
			HTTP.instance.token = jsonData.GetLong(eType.token.ToString());
		}
		else
		{
			result = false;
		}
		return result;
	}

	public void PrintData()
	{
	}

	public enum eType
	{
		success = 0,
		errorCode = 1,
		token = 2,
		toolboxItemNo = 3,
		remainGoldAmt = 4,
		Count = 5
	}
}
/// <summary>
/// Package purchase reply that reports both the gold and the trophy balances, because either may
/// change.
/// </summary>
public class HTTP_BuyPackage : HTTP_Data
{
	public bool success
	{
		get
		{
			return _getBoolData(eType.success.ToString());
		}
	}

	public string errorCode
	{
		get
		{
			return _getStringData(eType.errorCode.ToString());
		}
	}

	public int packageType
	{
		get
		{
			return _getIntegerData(eType.packageType.ToString());
		}
	}

	public long remainGoldAmt
	{
		get
		{
			return _getLongData(eType.remainGoldAmt.ToString());
		}
	}

	public long remainTrophyCnt
	{
		get
		{
			return _getLongData(eType.remainTrophyCnt.ToString());
		}
	}

	public int[] missions
	{
		get
		{
			return _getIntArrayData(eType.missions.ToString());
		}
	}

	public int missionsCount
	{
		get
		{
			if (missions == null)
			{
				return 0;
			}
			return missions.Length;
		}
	}

	public override bool Parse(JSONObject reader)
	{
		if (reader == null)
		{
			return false;
		}
		bool result = true;
		jsonData = reader;
		if (success)
		{
			HTTP.instance.token = jsonData.GetLong(eType.token.ToString());
		}
		else
		{
			result = false;
		}
		return result;
	}

	public void PrintData()
	{
	}

	public enum eType
	{
		success = 0,
		errorCode = 1,
		token = 2,
		packageType = 3,
		remainGoldAmt = 4,
		remainTrophyCnt = 5,
		missions = 6,
		Count = 7
	}
}
/// <summary>
/// Reply that only adds the mission id list to the status fields.
/// </summary>
public class HTTP_BuyUseItem : HTTP_Data
{
	public bool success
	{
		get
		{
			return _getBoolData(eType.success.ToString());
		}
	}

	public string errorCode
	{
		get
		{
			return _getStringData(eType.errorCode.ToString());
		}
	}

	public int[] missions
	{
		get
		{
			return _getIntArrayData(eType.missions.ToString());
		}
	}

	public int missionsCount
	{
		get
		{
			if (missions == null)
			{
				return 0;
			}
			return missions.Length;
		}
	}

	public override bool Parse(JSONObject reader)
	{
		if (reader == null)
		{
			return false;
		}
		bool result = true;
		jsonData = reader;
		if (success)
		{
			HTTP.instance.token = jsonData.GetLong(eType.token.ToString());
		}
		else
		{
			result = false;
		}
		return result;
	}

	public void PrintData()
	{
	}

	public enum eType
	{
		success = 0,
		errorCode = 1,
		token = 2,
		missions = 3,
		Count = 4
	}
}
/// <summary>
/// Status-only reply. This class has no PrintData method, unlike its neighbours.
/// </summary>
public class HTTP_CancelWithDrawal : HTTP_Data
{
	public bool success
	{
		get
		{
			return _getBoolData(eType.success.ToString());
		}
	}

	public string errorCode
	{
		get
		{
			return _getStringData(eType.errorCode.ToString());
		}
	}

	public override bool Parse(JSONObject reader)
	{
		if (reader == null)
		{
			return false;
		}
		bool result = true;
		jsonData = reader;
		if (success)
		{
			HTTP.instance.token = jsonData.GetLong(eType.token.ToString());
		}
		else
		{
			result = false;
		}
		return result;
	}

	public enum eType
	{
		success = 0,
		errorCode = 1,
		token = 2,
		Count = 3
	}
}
/// <summary>
/// Notice reply with the notice text and a URL string.
/// </summary>
public class HTTP_CheckNotice : HTTP_Data
{
	public bool success
	{
		get
		{
			return _getBoolData(eType.success.ToString());
		}
	}

	public string errorCode
	{
		get
		{
			return _getStringData(eType.errorCode.ToString());
		}
	}

	public string notice
	{
		get
		{
			return _getStringData(eType.notice.ToString());
		}
	}

	public string noticeUrl
	{
		get
		{
			return _getStringData(eType.noticeUrl.ToString());
		}
	}

	/// <summary>
	/// On success nothing further happens: this reply has no token key, so the shared token is left
	/// unchanged.
	/// </summary>
	public override bool Parse(JSONObject reader)
	{
		bool result = true;
		jsonData = reader;
		if (success)
		{
		}
		else
		{
			result = false;
		}
		return result;
	}

	public void PrintData()
	{
	}

	public enum eType
	{
		success = 0,
		errorCode = 1,
		notice = 2,
		noticeUrl = 3,
		Count = 4
	}
}
/// <summary>
/// Status-only reply whose eType has just two keys, so a successful parse leaves the shared token
/// untouched.
/// </summary>
public class HTTP_CheckService : HTTP_Data
{
	public bool success
	{
		get
		{
			return _getBoolData(eType.success.ToString());
		}
	}

	public string errorCode
	{
		get
		{
			return _getStringData(eType.errorCode.ToString());
		}
	}

	/// <summary>
	/// The empty success branch means the method only reports the flag.
	/// </summary>
	public override bool Parse(JSONObject reader)
	{
		if (reader == null)
		{
			return false;
		}
		bool result = true;
		jsonData = reader;
		if (success)
		{
		}
		else
		{
			result = false;
		}
		return result;
	}

	public void PrintData()
	{
	}

	public enum eType
	{
		success = 0,
		errorCode = 1,
		Count = 2
	}
}
/// <summary>
/// Tire status reply whose counts sit inside a nested "result" object, not at the top level.
/// </summary>
public class HTTP_CheckTire : HTTP_Data
{
	public bool success
	{
		get
		{
			return _getBoolData(eType.success.ToString());
		}
	}

	public string errorCode
	{
		get
		{
			return _getStringData(eType.errorCode.ToString());
		}
	}

	public int tireCnt
	{
		get
		{
			// The nested object is fetched again on every property read.
			JSONObject jsonResult = _getObjectData(eType.result.ToString());
			if (jsonResult != null)
			{
				return jsonResult.GetInt(eType.tireCnt.ToString());
			}
			// A missing "result" object logs a warning and returns 0. A caller therefore sees 0
			// both for an absent object and for a real zero count.
			Debug.LogWarning("Not Find Result Object");
			return 0;
		}
	}

	public int remainTime
	{
		get
		{
			JSONObject jsonResult = _getObjectData(eType.result.ToString());
			if (jsonResult != null)
			{
				return jsonResult.GetInt(eType.remainTime.ToString());
			}
			Debug.LogWarning("Not Find Result Object");
			return 0;
		}
	}

	public override bool Parse(JSONObject reader)
	{
		bool result = true;
		jsonData = reader;
		if (success)
		{
			HTTP.instance.token = jsonData.GetLong(eType.token.ToString());
		}
		else
		{
			result = false;
		}
		return result;
	}

	public void PrintData()
	{
	}

	public enum eType
	{
		success = 0,
		errorCode = 1,
		token = 2,
		result = 3,
		tireCnt = 4,
		remainTime = 5,
		Count = 6
	}
}
public class HTTP_DormancyReward : HTTP_Data
{
	/// <summary>
	/// Static helper that can be called without parsing a reply. It maps the reward enum to the
	/// string sent to the server: Car gives "001", Gold gives "002", and any other value gives
	/// string.Empty.
	/// </summary>
	public static string DormancyRewardTypeToServer(CRSystem.eDormancyRewardType eType)
	{
		string result;
		if (eType == CRSystem.eDormancyRewardType.Car)
		{
			result = "001";
		}
		else if (eType == CRSystem.eDormancyRewardType.Gold)
		{
			result = "002";
		}
		else
		{
			result = string.Empty;
		}
		return result;
	}

	public bool success
	{
		get
		{
			return _getBoolData(eType.success.ToString());
		}
	}

	public string errorCode
	{
		get
		{
			return _getStringData(eType.errorCode.ToString());
		}
	}

	/// <summary>
	/// Sequence number of a car granted by the reward; read through _getLongData like the other
	/// scalar fields.
	/// </summary>
	public long carSeq
	{
		get
		{
			return _getLongData(eType.carSeq.ToString());
		}
	}

	public override bool Parse(JSONObject reader)
	{
		bool result = true;
		jsonData = reader;
		if (success)
		{
			HTTP.instance.token = jsonData.GetLong(eType.token.ToString());
		}
		else
		{
			result = false;
		}
		return result;
	}

	public void PrintData()
	{
	}

	public enum eType
	{
		success = 0,
		errorCode = 1,
		token = 2,
		carSeq = 3,
		Count = 4
	}
}
/// <summary>
/// Reply whose only payload field is the remaining gold amount.
/// </summary>
public class HTTP_Event : HTTP_Data
{
	public bool success
	{
		get
		{
			return _getBoolData(eType.success.ToString());
		}
	}

	public string errorCode
	{
		get
		{
			return _getStringData(eType.errorCode.ToString());
		}
	}

	public long remainGoldAmt
	{
		get
		{
			return _getLongData(eType.remainGoldAmt.ToString());
		}
	}

	public override bool Parse(JSONObject reader)
	{
		if (reader == null)
		{
			return false;
		}
		bool result = true;
		jsonData = reader;
		if (success)
		{
			HTTP.instance.token = jsonData.GetLong(eType.token.ToString());
		}
		else
		{
			result = false;
		}
		return result;
	}

	public void PrintData()
	{
	}

	public enum eType
	{
		success = 0,
		errorCode = 1,
		token = 2,
		remainGoldAmt = 3,
		Count = 4
	}
}
/// <summary>
/// Exchange reply that reports both balances after the trade: gold and trophies.
/// </summary>
public class HTTP_ExchangeGold : HTTP_Data
{
	public bool success
	{
		get
		{
			return _getBoolData(eType.success.ToString());
		}
	}

	public string errorCode
	{
		get
		{
			return _getStringData(eType.errorCode.ToString());
		}
	}

	public long remainGoldAmt
	{
		get
		{
			return _getLongData(eType.remainGoldAmt.ToString());
		}
	}

	public long remainTrophyCnt
	{
		get
		{
			return _getLongData(eType.remainTrophyCnt.ToString());
		}
	}

	public override bool Parse(JSONObject reader)
	{
		bool result = true;
		jsonData = reader;
		if (success)
		{
			HTTP.instance.token = jsonData.GetLong(eType.token.ToString());
		}
		else
		{
			result = false;
		}
		return result;
	}

	public void PrintData()
	{
	}

	public enum eType
	{
		success = 0,
		errorCode = 1,
		token = 2,
		remainGoldAmt = 3,
		remainTrophyCnt = 4,
		Count = 5
	}
}
/// <summary>
/// Exchange reply reporting trophies and tires left after the trade.
/// </summary>
public class HTTP_ExchangeTire : HTTP_Data
{
	public bool success
	{
		get
		{
			return _getBoolData(eType.success.ToString());
		}
	}

	public string errorCode
	{
		get
		{
			return _getStringData(eType.errorCode.ToString());
		}
	}

	public long remainTrophyCnt
	{
		get
		{
			return _getLongData(eType.remainTrophyCnt.ToString());
		}
	}

	public long remainTireCnt
	{
		get
		{
			return _getLongData(eType.remainTireCnt.ToString());
		}
	}

	public override bool Parse(JSONObject reader)
	{
		bool result = true;
		jsonData = reader;
		if (success)
		{
			HTTP.instance.token = jsonData.GetLong(eType.token.ToString());
		}
		else
		{
			result = false;
		}
		return result;
	}

	public void PrintData()
	{
	}

	public enum eType
	{
		success = 0,
		errorCode = 1,
		token = 2,
		remainTrophyCnt = 3,
		remainTireCnt = 4,
		Count = 5
	}
}
/// <summary>
/// End-of-race reply with the updated gold and tire balances, a match number and mission ids.
/// </summary>
public class HTTP_GameFinish : HTTP_Data
{
	public bool success
	{
		get
		{
			return _getBoolData(eType.success.ToString());
		}
	}

	public string errorCode
	{
		get
		{
			return _getStringData(eType.errorCode.ToString());
		}
	}

	public long remainGoldAmt
	{
		get
		{
			return _getLongData(eType.remainGoldAmt.ToString());
		}
	}

	public long remainTireCnt
	{
		get
		{
			return _getLongData(eType.remainTireCnt.ToString());
		}
	}

	public long matchNo
	{
		get
		{
			return _getLongData(eType.matchNo.ToString());
		}
	}

	public int[] missions
	{
		get
		{
			return _getIntArrayData(eType.missions.ToString());
		}
	}

	public int missionsCount
	{
		get
		{
			if (missions == null)
			{
				return 0;
			}
			return missions.Length;
		}
	}

	public override bool Parse(JSONObject reader)
	{
		if (reader == null)
		{
			return false;
		}
		bool result = true;
		jsonData = reader;
		if (success)
		{
			HTTP.instance.token = jsonData.GetLong(eType.token.ToString());
		}
		else
		{
			result = false;
		}
		return result;
	}

	public void PrintData()
	{
	}

	public enum eType
	{
		success = 0,
		errorCode = 1,
		token = 2,
		missions = 3,
		remainGoldAmt = 4,
		remainTireCnt = 5,
		matchNo = 6,
		Count = 7
	}
}
/// <summary>
/// Race start reply with a raceValue, mission ids and an array of item objects. Each item object
/// holds itemCode, itemCount, autoUse and used.
/// </summary>
public class HTTP_GameStart : HTTP_Data
{
	public bool success
	{
		get
		{
			return _getBoolData(eType.success.ToString());
		}
	}

	public string errorCode
	{
		get
		{
			return _getStringData(eType.errorCode.ToString());
		}
	}

	public long raceValue
	{
		get
		{
			return _getLongData(eType.raceValue.ToString());
		}
	}

	public int[] missions
	{
		get
		{
			return _getIntArrayData(eType.missions.ToString());
		}
	}

	public int missionsCount
	{
		get
		{
			if (missions == null)
			{
				return 0;
			}
			return missions.Length;
		}
	}

	/// <summary>
	/// Every access rebuilds the array from jsonData, so the indexed accessors below fetch it once
	/// into a local before indexing.
	/// </summary>
	public JSONObject[] items
	{
		get
		{
			return _getObjectArrayData(eType.items.ToString());
		}
	}

	public int itemsCount
	{
		get
		{
			if (items != null)
			{
				return items.Length;
			}
			return 0;
		}
	}

	/// <summary>
	/// Only an index at or past the end is caught: it logs a warning and returns -1. For example,
	/// with 3 items, index 3 returns -1 and index 2 reads the third object's itemCode.
	/// </summary>
	public int itemCode(int index)
	{
		JSONObject[] array = items;
		if (index >= array.Length)
		{
			Debug.LogWarning("[HTTP_GameStart] OverFlow ItemCode index : " + index);
			return -1;
		}
		return array[index].GetInt(eType.itemCode.ToString());
	}

	/// <summary>
	/// Same bounds handling as itemCode, and it logs the same warning text. The returned value is
	/// the itemCount field of the chosen item object.
	/// </summary>
	public int itemCount(int index)
	{
		JSONObject[] array = items;
		if (index >= array.Length)
		{
			Debug.LogWarning("[HTTP_GameStart] OverFlow ItemCode index : " + index);
			return -1;
		}
		return array[index].GetInt(eType.itemCount.ToString());
	}

	/// <summary>
	/// An index past the end returns false, which matches an item whose autoUse field is false.
	/// </summary>
	public bool autoUse(int index)
	{
		JSONObject[] array = items;
		if (index >= array.Length)
		{
			Debug.LogWarning("[HTTP_GameStart] OverFlow ItemCode index : " + index);
			return false;
		}
		return array[index].GetBoolean(eType.autoUse.ToString());
	}

	/// <summary>
	/// Reads the used flag of one item, with the same end-of-array guard as the other item
	/// accessors.
	/// </summary>
	public bool used(int index)
	{
		JSONObject[] array = items;
		if (index >= array.Length)
		{
			Debug.LogWarning("[HTTP_GameStart] OverFlow ItemCode index : " + index);
			return false;
		}
		return array[index].GetBoolean(eType.used.ToString());
	}

	public override bool Parse(JSONObject reader)
	{
		if (reader == null)
		{
			return false;
		}
		bool result = true;
		jsonData = reader;
		if (success)
		{
			HTTP.instance.token = jsonData.GetLong(eType.token.ToString());
		}
		else
		{
			result = false;
		}
		return result;
	}

	public void PrintData()
	{
	}

	public enum eType
	{
		success = 0,
		errorCode = 1,
		token = 2,
		raceValue = 3,
		items = 4,
		itemCode = 5,
		itemCount = 6,
		autoUse = 7,
		used = 8,
		missions = 9,
		Count = 10
	}
}
/// <summary>
/// Car list reply. Each element of the cars array is an object read field by field through the
/// indexed accessors.
/// </summary>
public class HTTP_GetCarList : HTTP_Data
{
	public bool success
	{
		get
		{
			return _getBoolData(eType.success.ToString());
		}
	}

	public string errorCode
	{
		get
		{
			return _getStringData(eType.errorCode.ToString());
		}
	}

	/// <summary>
	/// A null array counts as 0, so every indexed accessor rejects all indexes in that case.
	/// </summary>
	public int carsCount
	{
		get
		{
			if (cars != null)
			{
				return cars.Length;
			}
			return 0;
		}
	}

	/// <summary>
	/// Reads the array straight from jsonData with GetJSONArray, not through one of the _get
	/// helpers.
	/// </summary>
	public JSONObject[] cars
	{
		get
		{
			return jsonData.GetJSONArray(eType.cars.ToString());
		}
	}

	/// <summary>
	/// Both ends are checked. An index below 0 or at or past carsCount logs a warning and returns
	/// 0L.
	/// </summary>
	public long carSeq(int index)
	{
		if (index < 0 || index >= carsCount)
		{
			Debug.LogWarning("[HTTP_GetCarList] OverFlow Cars index : " + index);
			return 0L;
		}
		return cars[index].GetLong(eType.carSeq.ToString());
	}

	public int carNo(int index)
	{
		if (index < 0 || index >= carsCount)
		{
			Debug.LogWarning("[HTTP_GetCarList] OverFlow Cars index : " + index);
			return -1;
		}
		// Subtracts 1 from the stored value, so a stored 1 comes back as 0. The out-of-range
		// result of -1 is the same value a stored 0 would produce.
		return cars[index].GetInt(eType.carNo.ToString()) - 1;
	}

	public string carClass(int index)
	{
		if (index < 0 || index >= carsCount)
		{
			Debug.LogWarning("[HTTP_GetCarList] OverFlow Cars index : " + index);
			return string.Empty;
		}
		return cars[index].GetString(eType.carClass.ToString());
	}

	public int carAccel(int index)
	{
		if (index < 0 || index >= carsCount)
		{
			Debug.LogWarning("[HTTP_GetCarList] OverFlow Cars index : " + index);
			return -1;
		}
		// Same minus-one shift as carNo: a stored accel of 4 is returned as 3.
		return cars[index].GetInt(eType.carAccel.ToString()) - 1;
	}

	public int carSpeed(int index)
	{
		if (index < 0 || index >= carsCount)
		{
			Debug.LogWarning("[HTTP_GetCarList] OverFlow Cars index : " + index);
			return -1;
		}
		return cars[index].GetInt(eType.carSpeed.ToString()) - 1;
	}

	/// <summary>
	/// Speed above and fuel cost here both apply the same minus-one shift and return -1 when the
	/// index is out of range.
	/// </summary>
	public int carFuleCost(int index)
	{
		if (index < 0 || index >= carsCount)
		{
			Debug.LogWarning("[HTTP_GetCarList] OverFlow Cars index : " + index);
			return -1;
		}
		return cars[index].GetInt(eType.carFuleCost.ToString()) - 1;
	}

	/// <summary>
	/// Out-of-range indexes return false, the same value as a car that is not selected.
	/// </summary>
	public bool isSelected(int index)
	{
		if (index < 0 || index >= carsCount)
		{
			Debug.LogWarning("[HTTP_GetCarList] OverFlow Cars index : " + index);
			return false;
		}
		return cars[index].GetBoolean(eType.isSelected.ToString());
	}

	public override bool Parse(JSONObject reader)
	{
		if (reader == null)
		{
			return false;
		}
		bool result = true;
		jsonData = reader;
		if (success)
		{
			HTTP.instance.token = jsonData.GetLong(eType.token.ToString());
		}
		else
		{
			result = false;
		}
		return result;
	}

	public void PrintData()
	{
		// Dumps the class name and the raw JSON text to the Unity log. Parse must have set
		// jsonData first.
		Debug.Log(ToString() + " RecvData : " + jsonData.ToString());
	}

	public enum eType
	{
		success = 0,
		errorCode = 1,
		token = 2,
		cars = 3,
		carSeq = 4,
		carNo = 5,
		carClass = 6,
		carAccel = 7,
		carSpeed = 8,
		carFuleCost = 9,
		isSelected = 10,
		Count = 11
	}
}
/// <summary>
/// Character list reply; each array element holds characterNo, isSelected and characterType.
/// </summary>
public class HTTP_GetCharacterList : HTTP_Data
{
	public bool success
	{
		get
		{
			return _getBoolData(eType.success.ToString());
		}
	}

	public string errorCode
	{
		get
		{
			return _getStringData(eType.errorCode.ToString());
		}
	}

	public int charactersCount
	{
		get
		{
			if (characters != null)
			{
				return characters.Length;
			}
			return 0;
		}
	}

	public JSONObject[] characters
	{
		get
		{
			return jsonData.GetJSONArray(eType.characters.ToString());
		}
	}

	public int characterNo(int index)
	{
		if (index < 0 || index >= charactersCount)
		{
			Debug.LogWarning("[HTTP_GetCharacterList] OverFlow index : " + index);
			return 0;
		}
		// The number is shifted down by 1, but an out-of-range index returns 0. That 0 is
		// identical to the result for a stored characterNo of 1.
		return characters[index].GetInt(eType.characterNo.ToString()) - 1;
	}

	public bool isSelected(int index)
	{
		if (index < 0 || index >= charactersCount)
		{
			Debug.LogWarning("[HTTP_GetCharacterList] OverFlow index : " + index);
			return false;
		}
		return characters[index].GetBoolean(eType.isSelected.ToString());
	}

	public int characterType(int index)
	{
		if (index < 0 || index >= charactersCount)
		{
			Debug.LogWarning("[HTTP_GetCharacterList] OverFlow index : " + index);
			return 0;
		}
		// No offset is applied here, unlike characterNo. An out-of-range index also yields 0.
		return characters[index].GetInt(eType.characterType.ToString());
	}

	public override bool Parse(JSONObject reader)
	{
		if (reader == null)
		{
			return false;
		}
		bool result = true;
		jsonData = reader;
		if (success)
		{
			HTTP.instance.token = jsonData.GetLong(eType.token.ToString());
		}
		else
		{
			result = false;
		}
		return result;
	}

	public void PrintData()
	{
		Debug.Log(ToString() + " RecvData : " + jsonData.ToString());
	}

	public enum eType
	{
		success = 0,
		errorCode = 1,
		token = 2,
		characters = 3,
		characterNo = 4,
		isSelected = 5,
		characterType = 6,
		Count = 7
	}
}
/// <summary>
/// Gift box reply. Each element of the presents array describes one gift by sequence, owner
/// account, type code, quantity and receive date.
/// </summary>
public class HTTP_GetGiftList : HTTP_Data
{
	public bool success
	{
		get
		{
			return _getBoolData(eType.success.ToString());
		}
	}

	public string errorCode
	{
		get
		{
			return _getStringData(eType.errorCode.ToString());
		}
	}

	public int presentsCount
	{
		get
		{
			if (presents != null)
			{
				return presents.Length;
			}
			return 0;
		}
	}

	public JSONObject[] presents
	{
		get
		{
			return jsonData.GetJSONArray(eType.presents.ToString());
		}
	}

	public long presentSeq(int index)
	{
		if (index < 0 || index >= presentsCount)
		{
			Debug.LogWarning("[HTTP_GetGiftList] Overflow index : " + index);
			return 0L;
		}
		return presents[index].GetLong(eType.presentSeq.ToString());
	}

	public long accountSeq(int index)
	{
		if (index < 0 || index >= presentsCount)
		{
			Debug.LogWarning("[HTTP_GetGiftList] Overflow index : " + index);
			return 0L;
		}
		return presents[index].GetLong(eType.accountSeq.ToString());
	}

	/// <summary>
	/// The type is returned as the raw string code. An out-of-range index gives string.Empty.
	/// </summary>
	public string presentType(int index)
	{
		if (index < 0 || index >= presentsCount)
		{
			Debug.LogWarning("[HTTP_GetGiftList] Overflow index : " + index);
			return string.Empty;
		}
		return presents[index].GetString(eType.presentType.ToString());
	}

	public long presentQty(int index)
	{
		if (index < 0 || index >= presentsCount)
		{
			Debug.LogWarning("[HTTP_GetGiftList] Overflow index : " + index);
			return 0L;
		}
		return presents[index].GetLong(eType.presentQty.ToString());
	}

	/// <summary>
	/// The date comes back as the unparsed string from the reply.
	/// </summary>
	public string recvDate(int index)
	{
		if (index < 0 || index >= presentsCount)
		{
			Debug.LogWarning("[HTTP_GetGiftList] Overflow index : " + index);
			return string.Empty;
		}
		return presents[index].GetString(eType.recvDate.ToString());
	}

	/// <summary>
	/// Linear scan that returns true at the first gift whose type string is exactly "002". An empty
	/// or missing list returns false. Each iteration re-reads the presents array through
	/// presentsCount and presentType.
	/// </summary>
	public bool FindPresent()
	{
		for (int i = 0; i < presentsCount; i++)
		{
			if (presentType(i) == "002")
			{
				return true;
			}
		}
		return false;
	}

	public override bool Parse(JSONObject reader)
	{
		if (reader == null)
		{
			return false;
		}
		bool result = true;
		jsonData = reader;
		if (success)
		{
			HTTP.instance.token = jsonData.GetLong(eType.token.ToString());
		}
		else
		{
			result = false;
		}
		return result;
	}

	public void PrintData()
	{
	}

	public enum eType
	{
		success = 0,
		errorCode = 1,
		token = 2,
		presents = 3,
		presentSeq = 4,
		accountSeq = 5,
		presentType = 6,
		presentQty = 7,
		recvDate = 8,
		Count = 9
	}
}
