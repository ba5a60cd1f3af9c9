// Stand-in for the game server: the ladder (global ranking) and its roulette (net.md table rows
// 71-77). Classes are numbered 1 (Legend_S) to 20 (Iron) on the wire; a group is the accounts of
// one class with the same ladderGroupNo; the ladder score is this week's drive + hurdle best.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json.Nodes;

public partial class GameServer
{
	private const int ms_LadderClassCount = 20;

	/// <summary>The fixed key and IV of src/NetRecive/GlobalRankingList.cs for the group's nickName and pictureUrl.</summary>
	private static readonly Aes ms_LadderAes = new Aes("AES_KEY_PLACEHOLDER", "AES_IV_PLACEHOLDER");

	private void _RegisterLadder()
	{
		_Route("/ladder/get/myInfo", "ladderReq", _LadderMyInfo);
		_Route("/ladder/get/myGroup", "ladderReq", _LadderMyGroup);
		_Route("/ladder/reward/resource/get", "ladderReq", _LadderClassList);
		_Route("/ladder/reward", "ladderReq", _LadderReward);
		// NetQuery.GlobalRankingGotyaInfo turns the token off for this reply.
		_Route("/ladder/roulette/resource", "ladderReq", _RouletteResource, eRoute.KeepToken);
		_Route("/ladder/roulette/result/get", "ladderResultReq", _RouletteSpin);
		_Route("/ladder/roulette/winner/info", "ladderAgreeReq", _RouletteWinners);
	}

	/// <summary>
	/// NetRecive.GlobalRankingCommon: ladderRoundNumber i (the week of the year), myLadderRate s
	/// (the place in the group in percent, "-1" outside one), ladderClassNo i, ladderGroupNo i,
	/// myPoint i, lastWeekMyLadderRate s, lastWeekLadderClassNo i, lastWeekLadderGroupNo i.
	/// </summary>
	private JsonObject _LadderMyInfo(Request request)
	{
		Account account = request.account;
		string rate = _LadderRate(account);
		JsonObject reply = _Ok();
		reply["ladderRoundNumber"] = ISOWeek.GetWeekOfYear(DateTime.UtcNow);
		reply["myLadderRate"] = rate;
		reply["ladderClassNo"] = account.ladderClassNo;
		reply["ladderGroupNo"] = account.ladderGroupNo;
		reply["myPoint"] = account.ladderPoint;
		reply["lastWeekMyLadderRate"] = rate;
		reply["lastWeekLadderClassNo"] = _LastWeekLadderClass(account);
		reply["lastWeekLadderGroupNo"] = account.ladderGroupNo;
		return reply;
	}

	/// <summary>
	/// NetRecive.GlobalRankingList: groupList[{channelUserId s (the userId), nickName s, pictureUrl s
	/// (both encrypted with the fixed key), carNo i (index + 1), carClass s, score i, useSkillList s
	/// ("2,3": the selected car's equipped skills), isProfileDisplayAgreement b}] of the group
	/// ladderClassNo/ladderGroupNo.
	/// </summary>
	private JsonObject _LadderMyGroup(Request request)
	{
		JsonArray groupList = new JsonArray();
		foreach (Account member in _LadderGroup(request.GetInt("ladderClassNo"), request.GetInt("ladderGroupNo")))
		{
			Car car = member.SelectedCar();
			List<string> skills = new List<string>();
			foreach (Skill skill in member.skills)
			{
				if (car != null && skill.carNo == car.carNo && skill.equipFlag == "Y")
				{
					skills.Add(skill.skillNo.ToString());
				}
			}
			JsonObject row = new JsonObject();
			row["channelUserId"] = member.userId;
			row["nickName"] = ms_LadderAes.Encrypt(member.nickname);
			row["pictureUrl"] = ms_LadderAes.Encrypt(member.pictureUrl);
			row["carNo"] = car != null ? car.carNo : 1;
			row["carClass"] = car != null ? car.carClass : "C";
			row["score"] = _LadderScore(member);
			row["useSkillList"] = string.Join(",", skills);
			row["isProfileDisplayAgreement"] = member.profileAgree;
			groupList.Add(row);
		}
		JsonObject reply = _Ok();
		reply["groupList"] = groupList;
		return reply;
	}

	/// <summary>
	/// NetRecive.GlobalRankingInfo: classList[{ladderClassNo i, standType s, startValue d,
	/// endValue d, upgradeRange i, downGradeRange i, rewardTypeName s, rewardQuantity i}]: class n
	/// holds places (n - 1) * 5 to n * 5 percent and rewards _LadderRewardPoints(n) points.
	/// </summary>
	private JsonObject _LadderClassList(Request request)
	{
		JsonArray classList = new JsonArray();
		for (int classNo = 1; classNo <= ms_LadderClassCount; ++classNo)
		{
			JsonObject row = new JsonObject();
			row["ladderClassNo"] = classNo;
			row["standType"] = "%";
			row["startValue"] = (classNo - 1) * 5.0;
			row["endValue"] = classNo * 5.0;
			row["upgradeRange"] = classNo == 1 ? 0 : 3;
			row["downGradeRange"] = classNo == ms_LadderClassCount ? 0 : 3;
			row["rewardTypeName"] = "Point";
			row["rewardQuantity"] = _LadderRewardPoints(classNo);
			classList.Add(row);
		}
		JsonObject reply = _Ok();
		reply["classList"] = classList;
		return reply;
	}

	/// <summary>
	/// NetRecive.GlobalRankingResult: rewardQuantity i. Last week's class reward, once, in ladder
	/// points; the reply carries the new point total, since the client puts rewardQuantity in
	/// place of its points (UIGlobalRankingResultPopup._UpdatePoint). SVC_8013 outside a group.
	/// </summary>
	private JsonObject _LadderReward(Request request)
	{
		Account account = request.account;
		if (account.ladderGroupNo <= 0)
		{
			return _Fail(ErrorRankNoReward);
		}
		if (account.ladderRewarded)
		{
			return _Fail(ErrorRankAlreadyRewarded);
		}
		account.ladderRewarded = true;
		account.ladderPoint += _LadderRewardPoints(_LastWeekLadderClass(account));
		JsonObject reply = _Ok();
		reply["rewardQuantity"] = account.ladderPoint;
		return reply;
	}

	/// <summary>
	/// NetRecive.GlobalRankingGotyaInfo: productTypeList[{rouletteType i, deductPoint i}],
	/// productList[{productNo i, productName s, rouletteType i, productType i, imgUrl s,
	/// remainProductCount i}], from Settings.roulette; no token.
	/// </summary>
	private JsonObject _RouletteResource(Request request)
	{
		JsonObject reply = _Ok();
		reply["productTypeList"] = _ToArray(Settings.roulette.types);
		reply["productList"] = _ToArray(Settings.roulette.products);
		return reply;
	}

	/// <summary>
	/// NetRecive.GlobalRankingRouletteResult: deductPoint i, remainPoint i, remainGoldAmount l,
	/// remainTrophyCount l, getGold l, getTrophy l, rouletteResultSeq l, productNo i, productType i.
	/// One spin of rouletteType for its deductPoint ladder points (SVC_8017 when short) wins one
	/// product still in stock: gold (2) or trophies (3) are given, goods (1) are kept for
	/// /ladder/roulette/winner/info.
	/// </summary>
	private JsonObject _RouletteSpin(Request request)
	{
		Account account = request.account;
		int rouletteType = request.GetInt("rouletteType");
		RouletteType type = Settings.roulette.types.Find(x => x.rouletteType == rouletteType);
		List<RouletteProduct> stock = Settings.roulette.products.FindAll(x => x.rouletteType == rouletteType && x.remainProductCount > 0);
		if (type == null || stock.Count == 0)
		{
			return _Fail(ErrorNotFound);
		}
		if (account.ladderPoint < type.deductPoint)
		{
			return _Fail(ErrorNotEnoughPoint);
		}
		account.ladderPoint -= type.deductPoint;
		RouletteProduct product = stock[Random.Shared.Next(stock.Count)];
		product.remainProductCount--;
		long getGold = product.productType == 2 ? product.quantity : 0;
		long getTrophy = product.productType == 3 ? product.quantity : 0;
		account.gold += getGold;
		account.trophies += (int)getTrophy;
		long seq = _NextSerial();
		if (product.productType == 1)
		{
			RoulettePrize prize = new RoulettePrize();
			prize.rouletteResultSeq = seq;
			prize.productNo = product.productNo;
			prize.productName = product.productName;
			prize.imgUrl = product.imgUrl;
			prize.productType = product.productType;
			prize.productGetDate = _Now();
			account.roulettePrizes.Add(prize);
		}
		JsonObject reply = _Ok();
		reply["deductPoint"] = type.deductPoint;
		reply["remainPoint"] = account.ladderPoint;
		reply["remainGoldAmount"] = account.gold;
		reply["remainTrophyCount"] = (long)account.trophies;
		reply["getGold"] = getGold;
		reply["getTrophy"] = getTrophy;
		reply["rouletteResultSeq"] = seq;
		reply["productNo"] = product.productNo;
		reply["productType"] = product.productType;
		return reply;
	}

	/// <summary>
	/// NetRecive.GlobalRankingProductList: productList[{imgUrl s, productName s, productGetDate s,
	/// isAgree b, productType i, rouletteResultSeq l}], the goods won; SVC_8018 when there are none.
	/// </summary>
	private JsonObject _RouletteWinners(Request request)
	{
		if (request.account.roulettePrizes.Count == 0)
		{
			return _Fail(ErrorNoPrize);
		}
		JsonObject reply = _Ok();
		reply["productList"] = _ToArray(request.account.roulettePrizes);
		return reply;
	}

	/// <summary>The accounts of a ladder group, best score first.</summary>
	private List<Account> _LadderGroup(int classNo, int groupNo)
	{
		List<Account> members = m_Store.accounts.FindAll(x => groupNo > 0 && x.ladderGroupNo == groupNo && x.ladderClassNo == classNo);
		members.Sort((x, y) => _LadderScore(y).CompareTo(_LadderScore(x)));
		return members;
	}

	/// <summary>The account's place in its group in percent ("25.0": first of four), or "-1" outside a group.</summary>
	private string _LadderRate(Account account)
	{
		List<Account> members = _LadderGroup(account.ladderClassNo, account.ladderGroupNo);
		int place = members.IndexOf(account);
		if (place < 0)
		{
			return "-1";
		}
		return ((place + 1) * 100.0 / members.Count).ToString("0.0", CultureInfo.InvariantCulture);
	}

	private static int _LadderScore(Account account)
	{
		return account.thisWeek.drive + account.thisWeek.hurdle;
	}

	private static int _LastWeekLadderClass(Account account)
	{
		return account.lastWeekLadderClassNo > 0 ? account.lastWeekLadderClassNo : account.ladderClassNo;
	}

	/// <summary>Class 1 rewards 200 points, each class below 10 fewer.</summary>
	private static int _LadderRewardPoints(int classNo)
	{
		return (ms_LadderClassCount + 1 - classNo) * 10;
	}
}
