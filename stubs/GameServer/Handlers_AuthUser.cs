// Stand-in for the game server: service, login and user paths (net.md table rows 1-16).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

public partial class GameServer
{
	/// <summary>The record counters of info{} in /user/info/get, all read as long (src/HTTP_UserInfo.cs).</summary>
	private static readonly string[] ms_RecordKeys =
	{
		"maxDistance", "maxPoint", "maxCombo", "maxGold", "maxScore", "maxSpeed",
		"goldAmt", "goldUse", "playCount", "crashCount", "jumpCount",
		"item1Use", "item2Use", "item3Use", "item4Use", "item5Use", "item6Use", "item7Use",
		"totalDistance", "totalCombo", "maxSpeedCrashCount", "totalCarDestroyCount",
	};

	private void _RegisterAuthUser()
	{
		_Route("/service/inspection/check", null, _CheckService, eRoute.Plain | eRoute.NoSession);
		_Route("/service/notice/get", null, _Notice, eRoute.Plain | eRoute.NoSession);
		_Route("/user/auth/login", "loginReq", _Login, eRoute.Plain | eRoute.NoSession);
		_Route("/user/auth/logout", "logoutReq", _Logout);
		_Route("/user/auth/withdrawal", "withdrawalReq", _Withdrawal);
		_Route("/user/auth/cancelwithdrawal", "withdrawalReq", _CancelWithdrawal);
		_Route("/user/info/get", "infoReq", _UserInfo);
		_Route("/user/info/update", "userInfoReq", _UpdateUserInfo);
		_Route("/user/tire/check", "tireCheckReq", _TireCheck);
		_Route("/user/info/profile/display/agree", "infoReq", _ProfileAgree);
		_Route("/user/boast/set", "boastReq", _BoastSet);
		_Route("/setting/present/allow", "allowReq", _PresentAllow);
		_Route("/setting/versus/allow", "allowReq", _VersusAllow);
		// These three send {} and read no token (NetRecive.*: isUpdateToken = false).
		_Route("/setting/control", null, _ServerControl, eRoute.NoSession);
		_Route("/service/resource/messagelist", null, _MessageList, eRoute.NoSession);
		_Route("/user/dummy/list/get", null, _DummyUserList, eRoute.NoSession);
	}

	/// <summary>HTTP_CheckService: success only; no token.</summary>
	private JsonObject _CheckService(Request request)
	{
		return Settings.inspection ? _Fail(ErrorInspection) : _Ok();
	}

	/// <summary>HTTP_CheckNotice: notice (text for a system alert), noticeUrl (a banner web view); no token.</summary>
	private JsonObject _Notice(Request request)
	{
		JsonObject reply = _Ok();
		reply["notice"] = Settings.notice;
		reply["noticeUrl"] = Settings.noticeUrl;
		return reply;
	}

	/// <summary>
	/// HTTP_Login: token, cryptoKey, initialVector, result{accountSeq, registered, takeTrophy,
	/// newWeek, newWeekStart "yyyyMMdd", newPresent, purchased}. An unknown user is registered (the
	/// client always sends register true). A blocked account fails with blockExpire; a withdrawing
	/// one fails but still gets the session, because the client then applies it
	/// (Generic_Title._GameServerLoginFail calls SetLoginInfo) to send /user/auth/cancelwithdrawal.
	/// </summary>
	private JsonObject _Login(Request request)
	{
		string userId = request.GetString("userId");
		bool registered = false;
		Account account = m_Store.FindByUserId(userId);
		if (account == null)
		{
			account = m_Store.Register(userId);
			registered = true;
			_Log("registered a new account " + account.accountSeq + " for user " + userId);
		}

		if (account.state == "blocked")
		{
			JsonObject blocked = _Fail(ErrorBlocked);
			blocked["blockExpire"] = account.blockExpire;
			return blocked;
		}

		account.token = _NewToken();
		request.account = account;
		JsonObject reply = account.state == "withdrawing" ? _Fail(ErrorWithdrawing) : _Ok();
		reply["token"] = account.token;
		reply["cryptoKey"] = CryptoKey;
		reply["initialVector"] = InitialVector;

		JsonObject result = new JsonObject();
		result["accountSeq"] = account.accountSeq;
		result["registered"] = registered;
		result["takeTrophy"] = account.takeTrophy;
		result["newWeek"] = account.newWeek;
		result["newWeekStart"] = _NextWeekStart("yyyyMMdd");
		result["newPresent"] = account.presents.Count > 0;
		result["purchased"] = account.purchased;
		reply["result"] = result;
		return reply;
	}

	/// <summary>HTTP_Logout: std.</summary>
	private JsonObject _Logout(Request request)
	{
		return _Ok();
	}

	/// <summary>HTTP_WithDrawal: std. The account is then refused at login with SVC_1002.</summary>
	private JsonObject _Withdrawal(Request request)
	{
		request.account.state = "withdrawing";
		return _Ok();
	}

	/// <summary>HTTP_CancelWithDrawal: std.</summary>
	private JsonObject _CancelWithdrawal(Request request)
	{
		if (request.account.state == "withdrawing")
		{
			request.account.state = "normal";
		}
		return _Ok();
	}

	/// <summary>
	/// HTTP_UserInfo: missions i[] at the top level and everything else inside info{}; the selected
	/// car and driver as wire numbers (index + 1, levels + 1).
	/// </summary>
	private JsonObject _UserInfo(Request request)
	{
		Account account = request.account;
		_RefreshTires(account);
		Car car = account.SelectedCar();
		Character character = account.SelectedCharacter();

		JsonObject info = new JsonObject();
		info["tireCnt"] = (long)account.tires;
		info["tireRemainSecs"] = _TireRemainSecs(account);
		info["canPresent"] = account.canPresent;
		info["isProfileDisplayAgreement"] = account.profileAgree;
		info["gold"] = account.gold;
		info["trophyCnt"] = account.trophies;
		info["characterNo"] = character != null ? character.characterNo : 1;
		info["randomCharacterNo"] = account.randomCharacterNo;
		info["carNo"] = car != null ? car.carNo : 1;
		info["carSeq"] = car != null ? car.carSeq : 0;
		info["carClass"] = car != null ? car.carClass : "C";
		info["carAccel"] = car != null ? car.carAccel : 1;
		info["carSpeed"] = car != null ? car.carSpeed : 1;
		info["carFuleCost"] = car != null ? car.carFuleCost : 1;
		foreach (string key in ms_RecordKeys)
		{
			long value;
			account.records.TryGetValue(key, out value);
			info[key] = value;
		}
		info["dormancyTireSendCnt"] = account.dormancyTireSendCnt;
		info["dormancyScore"] = account.dormancyScore;
		info["isDormancyRewardPopup"] = account.isDormancy;
		info["friendInviteCnt"] = account.friendInviteCnt;
		info["rivalWinCount"] = account.rivalWinCount;
		// Global ranking (ladder): an account in a group has last week's reward to claim.
		info["isRewardFlag"] = account.ladderGroupNo > 0;
		info["isRewardCompleteFlag"] = account.ladderRewarded;
		info["isExistGroup"] = account.ladderGroupNo > 0;
		info["totalRankRewardInit"] = string.Empty;
		info["newWeekStart"] = _NextWeekStart("yyyyMMddHHmm");
		info["nickName"] = account.nickname;
		info["pictureUrl"] = account.pictureUrl;

		JsonObject reply = _Ok();
		reply["missions"] = new JsonArray();
		reply["info"] = info;
		return reply;
	}

	/// <summary>HTTP_UpdateUserInfo: std. Stores the social nickname and picture.</summary>
	private JsonObject _UpdateUserInfo(Request request)
	{
		if (request.Has("nickName"))
		{
			request.account.nickname = request.GetString("nickName");
		}
		if (request.Has("pictureUrl"))
		{
			request.account.pictureUrl = request.GetString("pictureUrl");
		}
		return _Ok();
	}

	/// <summary>HTTP_CheckTire: result{tireCnt i, remainTime i (seconds to the next tire)}.</summary>
	private JsonObject _TireCheck(Request request)
	{
		_RefreshTires(request.account);
		JsonObject result = new JsonObject();
		result["tireCnt"] = request.account.tires;
		result["remainTime"] = _TireRemainSecs(request.account);
		JsonObject reply = _Ok();
		reply["result"] = result;
		return reply;
	}

	/// <summary>HTTP_AblePrivacyAgree: std; agreement is "Y" or "N".</summary>
	private JsonObject _ProfileAgree(Request request)
	{
		request.account.profileAgree = request.GetString("agreement") == "Y";
		return _Ok();
	}

	/// <summary>HTTP_BoastAble: std.</summary>
	private JsonObject _BoastSet(Request request)
	{
		request.account.boastReject = request.GetBool("boastReject");
		return _Ok();
	}

	/// <summary>HTTP_AbleGiftSetting: std; allow is the new "accepts tires" state.</summary>
	private JsonObject _PresentAllow(Request request)
	{
		request.account.canPresent = request.GetBool("allow");
		return _Ok();
	}

	/// <summary>HTTP_VersusAble: std (the versus button of the player's own rank row).</summary>
	private JsonObject _VersusAllow(Request request)
	{
		request.account.versusAllow = request.GetBool("allow");
		return _Ok();
	}

	/// <summary>
	/// NetRecive.ServerEventControl: isRewardStart, isPointUseStart, chanceFirstTrophy,
	/// chanceRetryTrophy, feature[{featureName, isEnable}].
	/// </summary>
	private JsonObject _ServerControl(Request request)
	{
		JsonObject reply = _Ok();
		reply["isRewardStart"] = Settings.isRewardStart;
		reply["isPointUseStart"] = Settings.isPointUseStart;
		reply["chanceFirstTrophy"] = Settings.chanceFirstTrophy;
		reply["chanceRetryTrophy"] = Settings.chanceRetryTrophy;
		reply["feature"] = _ToArray(Settings.features);
		return reply;
	}

	/// <summary>NetRecive.MessageList: messages[{code, message}].</summary>
	private JsonObject _MessageList(Request request)
	{
		JsonObject reply = _Ok();
		reply["messages"] = _ToArray(Settings.messages);
		return reply;
	}

	/// <summary>NetRecive.DummyUserList: dummyUserList[{carNo (index + 1), carName, score, pictureUrl}].</summary>
	private JsonObject _DummyUserList(Request request)
	{
		JsonObject reply = _Ok();
		reply["dummyUserList"] = _ToArray(Settings.dummyUsers);
		return reply;
	}

	/// <summary>Gives back the tires that came back since the last look (one every tireChargeSeconds).</summary>
	protected void _RefreshTires(Account account)
	{
		DateTime now = DateTime.UtcNow;
		TimeSpan step = TimeSpan.FromSeconds(Math.Max(1, Settings.tireChargeSeconds));
		while (account.tires < Settings.maxTires && account.tireChargeAt.HasValue && account.tireChargeAt.Value <= now)
		{
			account.tires++;
			account.tireChargeAt = account.tireChargeAt.Value + step;
		}
		if (account.tires >= Settings.maxTires)
		{
			account.tireChargeAt = null;
		}
		else if (account.tireChargeAt.HasValue == false)
		{
			account.tireChargeAt = now + step;
		}
	}

	protected int _TireRemainSecs(Account account)
	{
		if (account.tireChargeAt.HasValue == false)
		{
			return 0;
		}
		return Math.Max(0, (int)Math.Ceiling((account.tireChargeAt.Value - DateTime.UtcNow).TotalSeconds));
	}
}
