// Stand-in for the game server: ranking, tire presents (gift box), invitations and events
// (net.md table rows 28, 57-70).
using System.Collections.Generic;
using System.Text.Json.Nodes;

public partial class GameServer
{
	/// <summary>
	/// The invite-event rewards, as src/EventDataBaseBuilder.cs tells the player: at 1 invite 5
	/// tires, 5: 4000 gold, 15: 20 trophies, 30: car index 10 (else 20000 gold), 50: car index 12
	/// (else 50 trophies). Car numbers here are index + 1.
	/// </summary>
	private static readonly int[,] ms_InviteRewards =
	{
		// invites, tires, gold, trophies, carNo, gold instead of the car, trophies instead of the car
		{ 1, 5, 0, 0, 0, 0, 0 },
		{ 5, 0, 4000, 0, 0, 0, 0 },
		{ 15, 0, 0, 20, 0, 0, 0 },
		{ 30, 0, 0, 0, 11, 20000, 0 },
		{ 50, 0, 0, 0, 13, 0, 50 },
	};

	private void _RegisterSocial()
	{
		_Route("/ranking/current/list", "rankReq", _RankList);
		_Route("/ranking/previous/list", "rankReq", _PrevRankList);
		_Route("/ranking/previous/reward", "rankReq", _PrevRankReward);
		_Route("/tire/present/send", "tireReq", _SendPresent);
		_Route("/tire/present/list", "tireReq", _PresentList);
		_Route("/tire/present/recv", "tireReq", _RecvPresent);
		_Route("/tire/present/recvAll", "tireReq", _RecvAllPresents);
		_Route("/invitation/list", "invitationReq", _InvitationList);
		_Route("/invitation/invite", "invitationReq", _Invite);
		_Route("/tire/present/dormancyReward", "tireReq", _DormancyReward);
		_Route("/event/grandprix/info", "grandprixReq", _GrandPrixInfo);
		_Route("/event/grandprix/regist", "grandprixReq", _GrandPrixRegist);
		_Route("/event/car/give", "eventReq", _GiveEventCar);
		_Route("/event/review/complete", "eventReq", _ReviewComplete);
		// NetRecive.EventFriendInfo sends {} and reads no token.
		_Route("/event/getTurboCharterInfo", null, _TurboCharterInfo, eRoute.NoSession | eRoute.KeepToken);
	}

	/// <summary>The requester first, then each known friend named in friendsUserIds, once each.</summary>
	private List<Account> _RankMembers(Request request)
	{
		List<Account> members = new List<Account>();
		members.Add(request.account);
		foreach (string userId in request.GetStringList("friendsUserIds"))
		{
			Account friend = m_Store.FindByUserId(userId);
			if (friend != null && members.Contains(friend) == false)
			{
				members.Add(friend);
			}
		}
		return members;
	}

	/// <summary>
	/// HTTP_GetRank / HTTP_PrevRank: friends[{userId, accountSeq, gameMode, score, carNo (index + 1),
	/// carClass, canPresent, sentPresent, boastReject, carX, carY, matchRejectFlag, isDormancy, grade,
	/// ladderClassNo}], one row per member and mode ("001" drive, "002" hurdle).
	/// </summary>
	private JsonArray _RankRows(Request request, bool lastWeek)
	{
		JsonArray rows = new JsonArray();
		foreach (Account member in _RankMembers(request))
		{
			Scores scores = lastWeek ? member.lastWeek : member.thisWeek;
			Car car = member.SelectedCar();
			for (int mode = 1; mode <= 2; ++mode)
			{
				JsonObject row = new JsonObject();
				row["userId"] = member.userId;
				row["accountSeq"] = member.accountSeq;
				row["gameMode"] = mode == 1 ? "001" : "002";
				row["score"] = mode == 1 ? scores.drive : scores.hurdle;
				row["carNo"] = car != null ? car.carNo : 1;
				row["carClass"] = car != null ? car.carClass : "C";
				row["canPresent"] = member.canPresent;
				row["sentPresent"] = request.account.sentPresentTo.Contains(member.accountSeq);
				row["boastReject"] = member.boastReject;
				row["carX"] = 0;
				row["carY"] = 0;
				row["matchRejectFlag"] = member.versusAllow;
				row["isDormancy"] = member.isDormancy;
				row["grade"] = "000";
				row["ladderClassNo"] = member.ladderClassNo;
				rows.Add(row);
			}
		}
		return rows;
	}

	private JsonObject _RankList(Request request)
	{
		JsonObject reply = _Ok();
		reply["friends"] = _RankRows(request, false);
		return reply;
	}

	private JsonObject _PrevRankList(Request request)
	{
		JsonObject reply = _Ok();
		reply["friends"] = _RankRows(request, true);
		return reply;
	}

	/// <summary>
	/// HTTP_GetPrevRankReward: rank (1-based) among the friends by last week's total. Places 1-3
	/// get 3, 2 or 1 trophies in the gift box; others fail SVC_8013; a second claim fails SVC_8012.
	/// </summary>
	private JsonObject _PrevRankReward(Request request)
	{
		Account account = request.account;
		int myTotal = account.lastWeek.drive + account.lastWeek.hurdle;
		int rank = 1;
		foreach (Account member in _RankMembers(request))
		{
			if (member != account && member.lastWeek.drive + member.lastWeek.hurdle > myTotal)
			{
				rank++;
			}
		}
		if (rank > 3)
		{
			return _Fail(ErrorRankNoReward);
		}
		if (account.lastWeekRewarded)
		{
			return _Fail(ErrorRankAlreadyRewarded);
		}
		account.lastWeekRewarded = true;
		_AddPresent(account, -1, "002", 4 - rank);
		JsonObject reply = _Ok();
		reply["rank"] = rank;
		return reply;
	}

	/// <summary>
	/// HTTP_SendGiftTire: one tire into the friend's gift box. Replies dormancyTireSendCnt l,
	/// dormancyGoldAmt l, dormancyScore i and carSeq l (0: no event car was given).
	/// </summary>
	private JsonObject _SendPresent(Request request)
	{
		Account account = request.account;
		Account target = m_Store.FindBySeq(request.GetLong("targetAccountSeq"));
		if (target == null)
		{
			return _Fail(ErrorNotFound);
		}
		_AddPresent(target, account.accountSeq, "001", 1);
		account.sentPresentTo.Add(target.accountSeq);
		if (request.GetBool("isDormancy"))
		{
			account.dormancyTireSendCnt++;
			account.dormancyScore++;
		}
		JsonObject reply = _Ok();
		reply["dormancyTireSendCnt"] = account.dormancyTireSendCnt;
		reply["dormancyGoldAmt"] = 0L;
		reply["dormancyScore"] = account.dormancyScore;
		reply["carSeq"] = 0L;
		return reply;
	}

	/// <summary>HTTP_GetGiftList: presents[{presentSeq, accountSeq (-1 publisher), presentType, presentQty, recvDate}].</summary>
	private JsonObject _PresentList(Request request)
	{
		JsonObject reply = _Ok();
		reply["presents"] = _ToArray(request.account.presents);
		return reply;
	}

	/// <summary>HTTP_RecvGiftTire: recvType (the presentType) and recvQty, the new total of that currency.</summary>
	private JsonObject _RecvPresent(Request request)
	{
		Account account = request.account;
		Present present = account.FindPresent(request.GetLong("presentSeq"));
		if (present == null)
		{
			return _Fail(ErrorNotFound);
		}
		JsonObject reply = _Ok();
		reply["recvType"] = present.presentType;
		reply["recvQty"] = _TakePresent(account, present);
		return reply;
	}

	/// <summary>HTTP_RecvAllGiftTire: std. Unknown presentSeqs are skipped.</summary>
	private JsonObject _RecvAllPresents(Request request)
	{
		Account account = request.account;
		foreach (long presentSeq in request.GetLongList("presentSeqs"))
		{
			Present present = account.FindPresent(presentSeq);
			if (present != null)
			{
				_TakePresent(account, present);
			}
		}
		return _Ok();
	}

	/// <summary>HTTP_InviteList: invitations[{userId, inviteDate}].</summary>
	private JsonObject _InvitationList(Request request)
	{
		JsonObject reply = _Ok();
		reply["invitations"] = _ToArray(request.account.invitations);
		return reply;
	}

	/// <summary>
	/// HTTP_Invite: inviteCnt i, carNo (index + 1, 0 for none), carSeq l, missions i[]. Each invite
	/// gives one tire (the client adds it too) and the invite-event reward of its count.
	/// </summary>
	private JsonObject _Invite(Request request)
	{
		Account account = request.account;
		string targetUserId = request.GetString("targetUserId");
		Invitation invitation = null;
		foreach (Invitation known in account.invitations)
		{
			if (known.userId == targetUserId)
			{
				invitation = known;
			}
		}
		if (invitation == null)
		{
			invitation = new Invitation();
			invitation.userId = targetUserId;
			account.invitations.Add(invitation);
		}
		invitation.inviteDate = _Now();
		account.friendInviteCnt++;
		account.tires++;

		Car givenCar = null;
		for (int i = 0; i < ms_InviteRewards.GetLength(0); ++i)
		{
			if (ms_InviteRewards[i, 0] != account.friendInviteCnt)
			{
				continue;
			}
			account.tires += ms_InviteRewards[i, 1];
			account.gold += ms_InviteRewards[i, 2];
			account.trophies += ms_InviteRewards[i, 3];
			int carNo = ms_InviteRewards[i, 4];
			if (carNo > 0 && account.FindCarByNo(carNo) == null)
			{
				givenCar = _GiveCar(account, carNo);
			}
			else if (carNo > 0)
			{
				account.gold += ms_InviteRewards[i, 5];
				account.trophies += ms_InviteRewards[i, 6];
			}
		}

		JsonObject reply = _Ok();
		reply["inviteCnt"] = account.friendInviteCnt;
		reply["carNo"] = givenCar != null ? givenCar.carNo : 0;
		reply["carSeq"] = givenCar != null ? givenCar.carSeq : 0L;
		reply["missions"] = new JsonArray();
		return reply;
	}

	/// <summary>
	/// HTTP_GrandPrixInfo: status "001".."004", grandprixTitle, carNo (the limited car, index + 1),
	/// joinDate, and bestScore{carNo, score, chacha, myRate, gold, carDestory, distance} only when
	/// the account has an entry.
	/// </summary>
	private JsonObject _GrandPrixInfo(Request request)
	{
		JsonObject reply = _Ok();
		reply["status"] = Settings.grandPrix.status;
		reply["grandprixTitle"] = Settings.grandPrix.grandprixTitle;
		reply["carNo"] = Settings.grandPrix.carNo;
		reply["joinDate"] = request.account.grandPrixJoinDate;
		if (request.account.grandPrixBest != null)
		{
			reply["bestScore"] = _ToNode(request.account.grandPrixBest);
		}
		return reply;
	}

	/// <summary>
	/// HTTP_DormancyReward: carSeq l (0 for gold). The come-back reward of a dormant account, once:
	/// returnUserRewardCode "001" the car carNo (one the game may show, not owned), "002"
	/// prices.dormancyGold (the client sends goldAmount 10000, which is not taken).
	/// </summary>
	private JsonObject _DormancyReward(Request request)
	{
		Account account = request.account;
		string code = request.GetString("returnUserRewardCode");
		int carNo = request.GetInt("carNo");
		if (account.isDormancy == false)
		{
			return _Fail(ErrorAlreadyDone);
		}
		Car car = null;
		if (code == "001")
		{
			if (Settings.openCars.Contains(carNo) == false)
			{
				return _Fail(ErrorNotFound);
			}
			if (account.FindCarByNo(carNo) != null)
			{
				return _Fail(ErrorAlreadyDone);
			}
			car = _GiveCar(account, carNo);
		}
		else if (code == "002")
		{
			account.gold += Settings.prices.dormancyGold;
		}
		else
		{
			return _Fail(ErrorBadRequest);
		}
		account.isDormancy = false;
		JsonObject reply = _Ok();
		reply["carSeq"] = car != null ? car.carSeq : 0L;
		return reply;
	}

	/// <summary>
	/// HTTP_GrandPrixRegist: remainTrophyCnt l. While the grand prix is on ("001"), an entry that
	/// beats the best one becomes it (else GPX_1000); the first entry gives
	/// prices.grandPrixFirstTrophy trophies.
	/// </summary>
	private JsonObject _GrandPrixRegist(Request request)
	{
		Account account = request.account;
		if (Settings.grandPrix.status != "001")
		{
			return _Fail(ErrorNotFound);
		}
		GrandPrixScore best = account.grandPrixBest;
		if (best != null && request.GetInt("score") <= best.score)
		{
			return _Fail(ErrorGrandPrixNotBest);
		}
		if (best == null)
		{
			account.trophies += Settings.prices.grandPrixFirstTrophy;
			account.grandPrixJoinDate = _Now();
		}
		best = new GrandPrixScore();
		best.carNo = request.GetInt("carNo");
		best.score = request.GetInt("score");
		best.chacha = request.GetInt("chacha");
		best.gold = request.GetInt("gold");
		best.carDestory = request.GetInt("carDestroy");
		best.distance = request.GetInt("distance");
		account.grandPrixBest = best;
		JsonObject reply = _Ok();
		reply["remainTrophyCnt"] = (long)account.trophies;
		return reply;
	}

	/// <summary>HTTP_GiveEventCar: carSeq l. An event car (one the game may show), free, once.</summary>
	private JsonObject _GiveEventCar(Request request)
	{
		Account account = request.account;
		int carNo = request.GetInt("carNo");
		if (Settings.openCars.Contains(carNo) == false)
		{
			return _Fail(ErrorNotFound);
		}
		if (account.FindCarByNo(carNo) != null)
		{
			return _Fail(ErrorAlreadyDone);
		}
		JsonObject reply = _Ok();
		reply["carSeq"] = _GiveCar(account, carNo).carSeq;
		return reply;
	}

	/// <summary>HTTP_Event: remainGoldAmt l. The review reward, prices.reviewGold, once.</summary>
	private JsonObject _ReviewComplete(Request request)
	{
		Account account = request.account;
		if (account.reviewRewarded)
		{
			return _Fail(ErrorAlreadyDone);
		}
		account.reviewRewarded = true;
		account.gold += Settings.prices.reviewGold;
		JsonObject reply = _Ok();
		reply["remainGoldAmt"] = account.gold;
		return reply;
	}

	/// <summary>
	/// NetRecive.EventFriendInfo (no caller): carNo i (index + 1), carName s, score i, pictureUrl s,
	/// status s ("FAIL", "OPEN", "WAIT"): the first dummy user, waiting.
	/// </summary>
	private JsonObject _TurboCharterInfo(Request request)
	{
		if (Settings.dummyUsers.Count == 0)
		{
			return _Fail(ErrorNotFound);
		}
		DummyUser user = Settings.dummyUsers[0];
		JsonObject reply = _Ok();
		reply["carNo"] = user.carNo;
		reply["carName"] = user.carName;
		reply["score"] = user.score;
		reply["pictureUrl"] = user.pictureUrl;
		reply["status"] = "WAIT";
		return reply;
	}

	protected void _AddPresent(Account account, long fromAccountSeq, string presentType, long quantity)
	{
		Present present = new Present();
		present.presentSeq = m_Store.NextPresentSeq();
		present.accountSeq = fromAccountSeq;
		present.presentType = presentType;
		present.presentQty = quantity;
		present.recvDate = _Now();
		account.presents.Add(present);
	}

	/// <summary>Adds the present to its currency, removes it and returns the new total.</summary>
	protected long _TakePresent(Account account, Present present)
	{
		account.presents.Remove(present);
		if (present.presentType == "002")
		{
			account.trophies += (int)present.presentQty;
			return account.trophies;
		}
		if (present.presentType == "003")
		{
			account.gold += present.presentQty;
			return account.gold;
		}
		_RefreshTires(account);
		account.tires += (int)present.presentQty;
		_RefreshTires(account);
		return account.tires;
	}
}
