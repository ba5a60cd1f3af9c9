// Stand-in for the game server: race and versus paths (net.md table rows 43, 44, 52-56).
using System;
using System.Text.Json.Nodes;

public partial class GameServer
{
	/// <summary>Items spent at the start of a race: BestOil, FrontSensor, ToolBox, OneShot and the toolbox items.</summary>
	private static readonly int[] ms_StartItems = { 1, 3, 4, 5, 8, 9, 10, 11, 12 };

	/// <summary>
	/// /play/game/finish: the record counters of /user/info/get kept as the best of each race
	/// (request key, record key) ...
	/// </summary>
	private static readonly string[,] ms_BestRecords =
	{
		{ "score", "maxScore" }, { "distance", "maxDistance" }, { "combo", "maxCombo" },
		{ "gold", "maxGold" }, { "speed", "maxSpeed" }, { "point", "maxPoint" },
	};

	/// <summary>... and those that add up.</summary>
	private static readonly string[,] ms_TotalRecords =
	{
		{ "gold", "goldAmt" }, { "crashCnt", "crashCount" }, { "jumpCnt", "jumpCount" },
		{ "distance", "totalDistance" }, { "combo", "totalCombo" },
		{ "maxSpeedCrashCnt", "maxSpeedCrashCount" }, { "carDestroyCnt", "totalCarDestroyCount" },
	};

	private void _RegisterPlay()
	{
		_Route("/play/game/start", "gameStartReq", _GameStart);
		_Route("/play/game/finish", "gameFinishReq", _GameFinish);
		_Route("/play/item/use", "useItemReq", _UseItem);
		_Route("/play/item/buyuse", "useItemReq", _BuyUseItem);
		_Route("/play/versus/list", "versusReq", _VersusList);
		_Route("/play/versus/giveup", "versusReq", _VersusGiveUp);
		_Route("/play/versus/reward", "versusReq", _VersusReward);
	}

	/// <summary>
	/// HTTP_GameStart: raceValue l, missions i[], items[{itemCode i, itemCount i, autoUse b, used b}]
	/// (every item held, as the client rebuilds its counts from this list). A race costs a tire;
	/// the start items are spent (autoUse and used true, the count after). The car raced becomes
	/// the selected one.
	/// </summary>
	private JsonObject _GameStart(Request request)
	{
		Account account = request.account;
		Car car = account.FindCarBySeq(request.GetLong("carSeq"));
		if (car == null)
		{
			return _Fail(ErrorNotFound);
		}
		_RefreshTires(account);
		if (account.tires <= 0)
		{
			return _Fail(ErrorNotEnough);
		}
		account.tires--;
		_RefreshTires(account);
		_Select(account, car);
		account.raceValue = _NextSerial();

		JsonArray items = new JsonArray();
		foreach (Item item in account.items)
		{
			if (item.itemCount <= 0)
			{
				continue;
			}
			bool isStartItem = Array.IndexOf(ms_StartItems, item.itemCode) >= 0;
			if (isStartItem)
			{
				item.itemCount--;
			}
			JsonObject row = new JsonObject();
			row["itemCode"] = item.itemCode;
			row["itemCount"] = item.itemCount;
			row["autoUse"] = isStartItem;
			row["used"] = isStartItem;
			items.Add(row);
		}
		JsonObject reply = _Ok();
		reply["raceValue"] = account.raceValue;
		reply["missions"] = new JsonArray();
		reply["items"] = items;
		return reply;
	}

	/// <summary>
	/// HTTP_GameFinish: missions i[], remainGoldAmt l, remainTireCnt l, matchNo l. The race's gold
	/// is added, the records and this week's best of gameMode ("001" drive, "002" hurdle) kept.
	/// With a versusAccountSeq, matchNo 0 opens a challenge (the reply's matchNo) and a matchNo
	/// answers one.
	/// </summary>
	private JsonObject _GameFinish(Request request)
	{
		Account account = request.account;
		if (request.GetLong("raceValue") != account.raceValue)
		{
			_Log("/play/game/finish: raceValue " + request.GetLong("raceValue") + " is not the last race's " + account.raceValue);
		}
		long matchNo = request.GetLong("matchNo");
		long versusAccountSeq = request.GetLong("versusAccountSeq");
		Match match = null;
		if (versusAccountSeq != 0 && matchNo != 0)
		{
			match = m_Store.FindMatch(matchNo);
			if (match == null || match.versusAccountSeq != account.accountSeq || match.state != "waiting")
			{
				return _Fail(ErrorNotFound);
			}
		}
		else if (versusAccountSeq != 0)
		{
			if (m_Store.FindBySeq(versusAccountSeq) == null)
			{
				return _Fail(ErrorNotFound);
			}
			match = new Match();
			match.matchNo = m_Store.NextMatchNo();
			match.gameMode = request.GetString("gameMode");
			match.accountSeq = account.accountSeq;
			match.versusAccountSeq = versusAccountSeq;
			m_Store.matches.Add(match);
		}
		if (match != null)
		{
			Run run = new Run();
			run.score = request.GetLong("score");
			run.gold = request.GetLong("gold");
			run.chacha = request.GetLong("chacha");
			run.carDestroy = request.GetLong("carDestroyCnt");
			run.distance = request.GetLong("distance");
			if (match.accountSeq == account.accountSeq)
			{
				match.run = run;
			}
			else
			{
				match.versusRun = run;
				match.state = "done";
			}
			match.updateDate = _Now();
		}

		account.gold += request.GetLong("gold");
		for (int i = 0; i < ms_BestRecords.GetLength(0); ++i)
		{
			long value;
			account.records.TryGetValue(ms_BestRecords[i, 1], out value);
			account.records[ms_BestRecords[i, 1]] = Math.Max(value, request.GetLong(ms_BestRecords[i, 0]));
		}
		for (int i = 0; i < ms_TotalRecords.GetLength(0); ++i)
		{
			long value;
			account.records.TryGetValue(ms_TotalRecords[i, 1], out value);
			account.records[ms_TotalRecords[i, 1]] = value + request.GetLong(ms_TotalRecords[i, 0]);
		}
		_AddRecord(account, "playCount");
		int score = (int)Math.Min(int.MaxValue, request.GetLong("score"));
		if (request.GetString("gameMode") == "002")
		{
			account.thisWeek.hurdle = Math.Max(account.thisWeek.hurdle, score);
		}
		else
		{
			account.thisWeek.drive = Math.Max(account.thisWeek.drive, score);
		}
		account.rivalWinCount += request.GetInt("rivalWinCount");

		_RefreshTires(account);
		JsonObject reply = _Ok();
		reply["missions"] = new JsonArray();
		reply["remainGoldAmt"] = account.gold;
		reply["remainTireCnt"] = (long)account.tires;
		reply["matchNo"] = match != null ? match.matchNo : 0L;
		return reply;
	}

	/// <summary>HTTP_UseItem: itemCode i, itemCount i (left), missions i[]. One held item is used.</summary>
	private JsonObject _UseItem(Request request)
	{
		Account account = request.account;
		int itemCode = request.GetInt("itemCode");
		if (account.ItemCount(itemCode) <= 0)
		{
			return _Fail(ErrorNotEnough);
		}
		account.SetItemCount(itemCode, account.ItemCount(itemCode) - 1);
		_AddRecord(account, "item" + itemCode + "Use");
		JsonObject reply = _Ok();
		reply["itemCode"] = itemCode;
		reply["itemCount"] = account.ItemCount(itemCode);
		reply["missions"] = new JsonArray();
		return reply;
	}

	/// <summary>HTTP_BuyUseItem: missions i[]. The item is bought at its shop price and used at once.</summary>
	private JsonObject _BuyUseItem(Request request)
	{
		Account account = request.account;
		int itemCode = request.GetInt("itemCode");
		ItemPrice price = Settings.prices.items.Find(x => x.itemCode == itemCode);
		if (price == null)
		{
			return _Fail(ErrorNotFound);
		}
		JsonObject refusal = _Pay(account, price.gold, 0);
		if (refusal != null)
		{
			return refusal;
		}
		_AddRecord(account, "item" + itemCode + "Use");
		JsonObject reply = _Ok();
		reply["missions"] = new JsonArray();
		return reply;
	}

	/// <summary>
	/// HTTP_GetVersusList: matches[{matchNo l, gameMode s, score l, gold l, chacha l, carDestroy l,
	/// distance l, versusAccountSeq l, versusScore l, versusGold l, versusChacha l,
	/// versusCarDestroy l, versusDistance l, matchResult s, updateDate s}] seen from this account:
	/// matchResult "001" waiting for the other side, "002" challenged, "003" the other side gave
	/// up, "004" gave up, "006" a result to see. A match leaves the list once its side is rewarded.
	/// </summary>
	private JsonObject _VersusList(Request request)
	{
		long me = request.account.accountSeq;
		JsonArray matches = new JsonArray();
		foreach (Match match in m_Store.matches)
		{
			bool isChallenger = match.accountSeq == me;
			if ((isChallenger == false && match.versusAccountSeq != me) || (isChallenger ? match.rewarded : match.versusRewarded))
			{
				continue;
			}
			Run mine = (isChallenger ? match.run : match.versusRun) ?? new Run();
			Run other = (isChallenger ? match.versusRun : match.run) ?? new Run();
			JsonObject row = new JsonObject();
			row["matchNo"] = match.matchNo;
			row["gameMode"] = match.gameMode;
			row["score"] = mine.score;
			row["gold"] = mine.gold;
			row["chacha"] = mine.chacha;
			row["carDestroy"] = mine.carDestroy;
			row["distance"] = mine.distance;
			row["versusAccountSeq"] = isChallenger ? match.versusAccountSeq : match.accountSeq;
			row["versusScore"] = other.score;
			row["versusGold"] = other.gold;
			row["versusChacha"] = other.chacha;
			row["versusCarDestroy"] = other.carDestroy;
			row["versusDistance"] = other.distance;
			row["matchResult"] = match.state == "done" ? "006" : match.state == "givenUp" ? (isChallenger ? "003" : "004") : (isChallenger ? "001" : "002");
			row["updateDate"] = match.updateDate;
			matches.Add(row);
		}
		JsonObject reply = _Ok();
		reply["matches"] = matches;
		return reply;
	}

	/// <summary>HTTP_VersusGiveUp (no caller): std. The challenged side gives up a waiting match.</summary>
	private JsonObject _VersusGiveUp(Request request)
	{
		Match match = m_Store.FindMatch(request.GetLong("matchNo"));
		if (match == null || match.versusAccountSeq != request.account.accountSeq || match.state != "waiting")
		{
			return _Fail(ErrorNotFound);
		}
		match.state = "givenUp";
		match.updateDate = _Now();
		return _Ok();
	}

	/// <summary>
	/// HTTP_VersusReward: rewardFactor s, rewardGold l, remainGoldAmt l. Once per side of a raced
	/// match; the winner, decided as the client's VersusResult.CheckResult does (score, chacha,
	/// gold, carDestroy, distance; a full tie loses), gets prices.versusWinGold at factor "1",
	/// the loser nothing at factor "0".
	/// </summary>
	private JsonObject _VersusReward(Request request)
	{
		Account account = request.account;
		Match match = m_Store.FindMatch(request.GetLong("matchNo"));
		if (match == null || match.state != "done" || (match.accountSeq != account.accountSeq && match.versusAccountSeq != account.accountSeq))
		{
			return _Fail(ErrorNotFound);
		}
		bool isChallenger = match.accountSeq == account.accountSeq;
		if (isChallenger ? match.rewarded : match.versusRewarded)
		{
			return _Fail(ErrorRankAlreadyRewarded);
		}
		Run mine = isChallenger ? match.run : match.versusRun;
		Run other = isChallenger ? match.versusRun : match.run;
		long[] mineValues = { mine.score, mine.chacha, mine.gold, mine.carDestroy, mine.distance };
		long[] otherValues = { other.score, other.chacha, other.gold, other.carDestroy, other.distance };
		bool isWin = false;
		for (int i = 0; i < mineValues.Length; ++i)
		{
			if (mineValues[i] != otherValues[i])
			{
				isWin = mineValues[i] > otherValues[i];
				break;
			}
		}
		if (isChallenger)
		{
			match.rewarded = true;
		}
		else
		{
			match.versusRewarded = true;
		}
		long rewardGold = isWin ? Settings.prices.versusWinGold : 0;
		account.gold += rewardGold;
		if (isWin)
		{
			account.rivalWinCount++;
		}
		JsonObject reply = _Ok();
		reply["rewardFactor"] = isWin ? "1" : "0";
		reply["rewardGold"] = rewardGold;
		reply["remainGoldAmt"] = account.gold;
		return reply;
	}

	private static void _AddRecord(Account account, string key)
	{
		long value;
		account.records.TryGetValue(key, out value);
		account.records[key] = value + 1;
	}
}
