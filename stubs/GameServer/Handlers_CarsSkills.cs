// Stand-in for the game server: car and skill paths (net.md table rows 17-29, 35-38). Prices
// come from Settings.prices; the wire numbers are carNo/characterNo = index + 1 and the tuning
// levels + 1, as in Accounts.cs.
using System;
using System.Text.Json.Nodes;

public partial class GameServer
{
	/// <summary>The classes from the lowest up; a class-up moves one step right.</summary>
	private const string ms_ClassOrder = "CBASR";

	private void _RegisterCarsSkills()
	{
		_Route("/user/car/list", "carReq", _CarList);
		_Route("/user/car/select", "carReq", _SelectCar);
		_Route("/user/car/upgrade", "carReq", _UpgradeCar);
		_Route("/user/car/tune", "carReq", _TuneCar);
		_Route("/service/resource/carlist", "resourceReq", _CarOpenSpec);
		// HTTP_TradeBuyValueList does not read the token, so it is not renewed here.
		_Route("/user/car/compensate", "carReq", _TradeValueList, eRoute.KeepToken);
		_Route("/shop/car/compensate", "shopReq", _TradeCar);
		_Route("/shop/car/buy", "shopReq", _BuyCar);
		_Route("/shop/car/unlock", "shopReq", _UnlockCar);
		_Route("/shop/car/unlockbuy", "shopReq", _UnlockBuyCar);
		_Route("/shop/car/gacha", "shopReq", _CarGacha);
		_Route("/shop/car/buyClass", "shopReq", _BuyCarClass);
		_Route("/skill/get/list", "skillReq", _SkillList);
		_Route("/skill/buy", "skillReq", _BuySkill);
		_Route("/skill/equip", "skillReq", _EquipSkill);
		_Route("/skill/upgrade", "skillReq", _UpgradeSkill);
	}

	/// <summary>HTTP_GetCarList: cars[{carSeq l, carNo (index + 1), carClass, carAccel, carSpeed, carFuleCost (level + 1), isSelected}].</summary>
	private JsonObject _CarList(Request request)
	{
		JsonObject reply = _Ok();
		reply["cars"] = _ToArray(request.account.cars);
		return reply;
	}

	/// <summary>NetRecive.CarOpenSpec: cars[{carNo (index + 1)}], the cars the game may show.</summary>
	private JsonObject _CarOpenSpec(Request request)
	{
		JsonArray cars = new JsonArray();
		foreach (int carNo in Settings.openCars)
		{
			JsonObject car = new JsonObject();
			car["carNo"] = carNo;
			cars.Add(car);
		}
		JsonObject reply = _Ok();
		reply["cars"] = cars;
		return reply;
	}

	/// <summary>
	/// HTTP_TradeBuyValueList: compensateCars[{carClass, carClassTrophy, carAccel, carAccelTrophy,
	/// carSpeed, carSpeedTrophy, carSkill, carSkillTrophy, carFuleCost, carFuleCostTrophy}].
	/// </summary>
	private JsonObject _TradeValueList(Request request)
	{
		JsonObject reply = _Ok();
		reply["compensateCars"] = _ToArray(Settings.tradeValues);
		return reply;
	}

	/// <summary>NetRecive.CarSkillList: skillList[{skillNo, carNo (index + 1), skillLevel, equipFlag "Y"/"N", skillType}].</summary>
	private JsonObject _SkillList(Request request)
	{
		JsonObject reply = _Ok();
		reply["skillList"] = _ToArray(request.account.skills);
		return reply;
	}

	/// <summary>HTTP_SelectCar (no caller): std. The car of carSeq (else of carNo) becomes the selected one.</summary>
	private JsonObject _SelectCar(Request request)
	{
		Car car = request.account.FindCarBySeq(request.GetLong("carSeq")) ?? request.account.FindCarByNo(request.GetInt("carNo"));
		if (car == null)
		{
			return _Fail(ErrorNotFound);
		}
		_Select(request.account, car);
		return _Ok();
	}

	/// <summary>
	/// NetRecive.CarUpgrade: missions i[], remainGoldAmt l, skillNo i (the car's origin skill once
	/// it is class S or R, else 0). One class up for the class's upgradeGold; tuning starts again.
	/// </summary>
	private JsonObject _UpgradeCar(Request request)
	{
		Account account = request.account;
		Car car = account.FindCarBySeq(request.GetLong("carSeq"));
		if (car == null)
		{
			return _Fail(ErrorNotFound);
		}
		ClassPrice next = _NextClass(car.carClass);
		if (next == null)
		{
			return _Fail(ErrorAlreadyDone);
		}
		JsonObject refusal = _Pay(account, next.upgradeGold, 0);
		if (refusal != null)
		{
			return refusal;
		}
		JsonObject reply = _Ok();
		reply["missions"] = new JsonArray();
		reply["remainGoldAmt"] = account.gold;
		reply["skillNo"] = _ClassUp(account, car);
		return reply;
	}

	/// <summary>
	/// HTTP_TuneCar: missions i[], remainGoldAmt l, carAccel i, carSpeed i, carFuleCost i (the
	/// levels as stored, + 1; the client reads none of the three). tuneType 1 accel, 2 speed, 3 fuel.
	/// </summary>
	private JsonObject _TuneCar(Request request)
	{
		Account account = request.account;
		Car car = account.FindCarBySeq(request.GetLong("carSeq"));
		ClassPrice price = car != null ? Settings.prices.classes.Find(x => x.carClass == car.carClass) : null;
		int tuneType = request.GetInt("tuneType");
		if (car == null || price == null)
		{
			return _Fail(ErrorNotFound);
		}
		if (tuneType < 1 || tuneType > 3)
		{
			return _Fail(ErrorBadRequest);
		}
		int level = tuneType == 1 ? car.carAccel : tuneType == 2 ? car.carSpeed : car.carFuleCost;
		if (level > price.tuneGold.Count)
		{
			return _Fail(ErrorAlreadyDone);
		}
		JsonObject refusal = _Pay(account, price.tuneGold[level - 1], 0);
		if (refusal != null)
		{
			return refusal;
		}
		if (tuneType == 1)
		{
			car.carAccel++;
		}
		else if (tuneType == 2)
		{
			car.carSpeed++;
		}
		else
		{
			car.carFuleCost++;
		}
		JsonObject reply = _Ok();
		reply["missions"] = new JsonArray();
		reply["remainGoldAmt"] = account.gold;
		reply["carAccel"] = car.carAccel;
		reply["carSpeed"] = car.carSpeed;
		reply["carFuleCost"] = car.carFuleCost;
		return reply;
	}

	/// <summary>
	/// HTTP_TradeBuy: missions i[], remainTrophyCnt l, carSeq l. The junk car (junkCarSeq) goes,
	/// with its skills; carNo comes in class compensateClass (the client sends "S" or "R") for the
	/// class's tradeTrophy less the junk car's trade-in value, worked out as
	/// TradeCarValueDB.GetDiscountTrophy does from Settings.tradeValues.
	/// </summary>
	private JsonObject _TradeCar(Request request)
	{
		Account account = request.account;
		Car junk = account.FindCarBySeq(request.GetLong("junkCarSeq"));
		int carNo = request.GetInt("carNo");
		string carClass = request.GetString("compensateClass");
		ClassPrice price = Settings.prices.classes.Find(x => x.carClass == carClass && x.tradeTrophy > 0);
		if (junk == null || price == null)
		{
			return _Fail(junk == null ? ErrorNotFound : ErrorBadRequest);
		}
		if (account.FindCarByNo(carNo) != null)
		{
			return _Fail(ErrorAlreadyDone);
		}
		int value = 0;
		foreach (TradeValue row in Settings.tradeValues)
		{
			if (row.carClass != junk.carClass)
			{
				continue;
			}
			value += (row.carAccel == junk.carAccel ? row.carAccelTrophy : 0) + (row.carSpeed == junk.carSpeed ? row.carSpeedTrophy : 0)
				+ (row.carFuleCost == junk.carFuleCost ? row.carFuleCostTrophy : 0)
				+ account.skills.FindAll(x => x.carNo == junk.carNo && x.skillLevel == row.carSkill).Count * row.carSkillTrophy;
		}
		TradeValue classRow = Settings.tradeValues.Find(x => x.carClass == junk.carClass);
		value += classRow != null ? classRow.carClassTrophy : 0;
		JsonObject refusal = _Pay(account, 0, Math.Max(0, price.tradeTrophy - value));
		if (refusal != null)
		{
			return refusal;
		}
		account.cars.Remove(junk);
		account.skills.RemoveAll(x => x.carNo == junk.carNo);
		Car car = _GiveCar(account, carNo);
		car.carClass = carClass;
		_AddOriginSkill(account, car);
		if (junk.isSelected)
		{
			_Select(account, car);
		}
		return _CarReply(account, car, true);
	}

	/// <summary>HTTP_BuyCar: missions i[], remainGoldAmt l, carSeq l. The car's gold price.</summary>
	private JsonObject _BuyCar(Request request)
	{
		return _BuyCarFor(request, false);
	}

	/// <summary>HTTP_UnlockBuy: missions i[], remainTrophyCnt l, carSeq l. The car's trophy price.</summary>
	private JsonObject _UnlockBuyCar(Request request)
	{
		return _BuyCarFor(request, true);
	}

	private JsonObject _BuyCarFor(Request request, bool isTrophy)
	{
		Account account = request.account;
		int carNo = request.GetInt("carNo");
		CarPrice price = Settings.prices.cars.Find(x => x.carNo == carNo);
		if (price == null)
		{
			return _Fail(ErrorNotFound);
		}
		if (account.FindCarByNo(carNo) != null)
		{
			return _Fail(ErrorAlreadyDone);
		}
		JsonObject refusal = _Pay(account, isTrophy ? 0 : price.gold, isTrophy ? price.trophy : 0);
		if (refusal != null)
		{
			return refusal;
		}
		return _CarReply(account, _GiveCar(account, carNo), isTrophy);
	}

	/// <summary>
	/// /shop/car/unlock (no caller; HTTP_UnlockClass would read missions and remainGoldAmt). The
	/// stand-in keeps no missions, so nothing changes.
	/// </summary>
	private JsonObject _UnlockCar(Request request)
	{
		JsonObject reply = _Ok();
		reply["missions"] = new JsonArray();
		reply["remainGoldAmt"] = request.account.gold;
		return reply;
	}

	/// <summary>
	/// HTTP_GotYa: missions i[], remainTrophyCnt l, carSeq l, carClass s, itemNo i (0: none),
	/// goldAmt l (0: none). The car comes in a class drawn from prices.gotyaClasses; retry draws
	/// again for an owned car (refused at class S, as the client does).
	/// </summary>
	private JsonObject _CarGacha(Request request)
	{
		Account account = request.account;
		int carNo = request.GetInt("carNo");
		bool retry = request.GetBool("retry");
		CarPrice price = Settings.prices.cars.Find(x => x.carNo == carNo);
		Car car = account.FindCarByNo(carNo);
		if (price == null || Settings.prices.gotyaClasses.Count == 0 || (retry && car == null))
		{
			return _Fail(ErrorNotFound);
		}
		if (retry == false && car != null)
		{
			return _Fail(ErrorAlreadyDone);
		}
		if (retry && car.carClass == "S")
		{
			return _Fail(ErrorGotyaRetryMaxClass);
		}
		JsonObject refusal = _Pay(account, 0, retry ? price.gotyaRetry : price.gotya);
		if (refusal != null)
		{
			return refusal;
		}
		car = car ?? _GiveCar(account, carNo);
		car.carClass = Settings.prices.gotyaClasses[Random.Shared.Next(Settings.prices.gotyaClasses.Count)];
		_AddOriginSkill(account, car);
		JsonObject reply = _CarReply(account, car, true);
		reply["carClass"] = car.carClass;
		reply["itemNo"] = 0;
		reply["goldAmt"] = 0L;
		return reply;
	}

	/// <summary>
	/// HTTP_BuyClass: missions i[], remainTrophyCnt l, carSeq l. The car (given if not owned) is
	/// put in carClass (the client sends "S") for that class's buyTrophy.
	/// </summary>
	private JsonObject _BuyCarClass(Request request)
	{
		Account account = request.account;
		int carNo = request.GetInt("carNo");
		string carClass = request.GetString("carClass");
		ClassPrice price = Settings.prices.classes.Find(x => x.carClass == carClass && x.buyTrophy > 0);
		Car car = account.FindCarByNo(carNo);
		if (price == null || Settings.prices.cars.Exists(x => x.carNo == carNo) == false)
		{
			return _Fail(ErrorNotFound);
		}
		if (car != null && ms_ClassOrder.IndexOf(car.carClass) >= ms_ClassOrder.IndexOf(carClass))
		{
			return _Fail(ErrorAlreadyDone);
		}
		JsonObject refusal = _Pay(account, 0, price.buyTrophy);
		if (refusal != null)
		{
			return refusal;
		}
		car = car ?? _GiveCar(account, carNo);
		car.carClass = carClass;
		_AddOriginSkill(account, car);
		return _CarReply(account, car, true);
	}

	/// <summary>
	/// NetRecive.SkillBuy: remainGoldAmount l when the skill costs gold, remainTrophyCount l when it
	/// costs trophies (the client tests which is present). An added skill (skillType 2) at level 1,
	/// not equipped.
	/// </summary>
	private JsonObject _BuySkill(Request request)
	{
		Account account = request.account;
		int skillNo = request.GetInt("skillNo");
		int carNo = request.GetInt("carNo");
		SkillPrice price = Settings.prices.skills.Find(x => x.skillNo == skillNo && x.skillType == 2);
		if (price == null || account.FindCarByNo(carNo) == null)
		{
			return _Fail(ErrorNotFound);
		}
		if (account.FindSkill(skillNo, carNo, 2) != null)
		{
			return _Fail(ErrorAlreadyDone);
		}
		JsonObject refusal = _Pay(account, price.gold, price.trophy);
		if (refusal != null)
		{
			return refusal;
		}
		Skill skill = new Skill();
		skill.skillNo = skillNo;
		skill.carNo = carNo;
		account.skills.Add(skill);
		JsonObject reply = _Ok();
		if (price.trophy > 0)
		{
			reply["remainTrophyCount"] = (long)account.trophies;
		}
		if (price.gold > 0 || price.trophy == 0)
		{
			reply["remainGoldAmount"] = account.gold;
		}
		return reply;
	}

	/// <summary>NetRecive.SkillEquip: std. equipFlag "Y"/"N" on an owned added skill, at most maxEquippedSkills equipped.</summary>
	private JsonObject _EquipSkill(Request request)
	{
		Account account = request.account;
		int carNo = request.GetInt("carNo");
		Skill skill = account.FindSkill(request.GetInt("skillNo"), carNo, 2);
		if (skill == null)
		{
			return _Fail(ErrorNotFound);
		}
		bool equip = request.GetString("equipFlag") == "Y";
		int equipped = account.skills.FindAll(x => x.carNo == carNo && x.skillType == 2 && x.equipFlag == "Y").Count;
		if (equip && skill.equipFlag != "Y" && equipped >= Settings.prices.maxEquippedSkills)
		{
			return _Fail(ErrorNotEnough);
		}
		skill.equipFlag = equip ? "Y" : "N";
		return _Ok();
	}

	/// <summary>
	/// NetRecive.SkillUpgrade: skillLevel i, the new level. skillType "001" origin, "002" added;
	/// the gold is the skill's upgradeGold for the new level.
	/// </summary>
	private JsonObject _UpgradeSkill(Request request)
	{
		Account account = request.account;
		Skill skill = account.FindSkill(request.GetInt("skillNo"), request.GetInt("carNo"), request.GetInt("skillType"));
		SkillPrice price = skill != null ? Settings.prices.skills.Find(x => x.skillNo == skill.skillNo) : null;
		if (price == null)
		{
			return _Fail(ErrorNotFound);
		}
		if (skill.skillLevel >= price.maxLevel)
		{
			return _Fail(ErrorAlreadyDone);
		}
		JsonObject refusal = _Pay(account, skill.skillLevel - 1 < price.upgradeGold.Count ? price.upgradeGold[skill.skillLevel - 1] : 0, 0);
		if (refusal != null)
		{
			return refusal;
		}
		skill.skillLevel++;
		JsonObject reply = _Ok();
		reply["skillLevel"] = skill.skillLevel;
		return reply;
	}

	/// <summary>missions i[], remainGoldAmt or remainTrophyCnt l, carSeq l: the reply of the car purchases.</summary>
	private static JsonObject _CarReply(Account account, Car car, bool isTrophy)
	{
		JsonObject reply = _Ok();
		reply["missions"] = new JsonArray();
		if (isTrophy)
		{
			reply["remainTrophyCnt"] = (long)account.trophies;
		}
		else
		{
			reply["remainGoldAmt"] = account.gold;
		}
		reply["carSeq"] = car.carSeq;
		return reply;
	}

	private static void _Select(Account account, Car selected)
	{
		foreach (Car car in account.cars)
		{
			car.isSelected = car == selected;
		}
	}

	/// <summary>The price row of the class above, or null at the top (or with no row).</summary>
	private ClassPrice _NextClass(string carClass)
	{
		int index = ms_ClassOrder.IndexOf(carClass);
		if (index < 0 || index + 1 >= ms_ClassOrder.Length)
		{
			return null;
		}
		string next = ms_ClassOrder[index + 1].ToString();
		return Settings.prices.classes.Find(x => x.carClass == next);
	}

	/// <summary>One class up with the tuning back to the start, as the client's ClassUp; returns _AddOriginSkill's number.</summary>
	protected int _ClassUp(Account account, Car car)
	{
		car.carClass = ms_ClassOrder[ms_ClassOrder.IndexOf(car.carClass) + 1].ToString();
		car.carAccel = 1;
		car.carSpeed = 1;
		car.carFuleCost = 1;
		return _AddOriginSkill(account, car);
	}

	/// <summary>
	/// From class S up a car has its origin skill (skillType 1, equipped); adds it if missing and
	/// returns its number, else 0.
	/// </summary>
	protected int _AddOriginSkill(Account account, Car car)
	{
		CarPrice price = Settings.prices.cars.Find(x => x.carNo == car.carNo);
		if (price == null || price.originSkillNo <= 0 || ms_ClassOrder.IndexOf(car.carClass) < ms_ClassOrder.IndexOf('S'))
		{
			return 0;
		}
		if (account.FindSkill(price.originSkillNo, car.carNo, 1) == null)
		{
			Skill skill = new Skill();
			skill.skillNo = price.originSkillNo;
			skill.carNo = car.carNo;
			skill.equipFlag = "Y";
			skill.skillType = 1;
			account.skills.Add(skill);
		}
		return price.originSkillNo;
	}

	/// <summary>Adds a car the account does not have yet (class C, untuned) and returns it.</summary>
	protected Car _GiveCar(Account account, int carNo)
	{
		Car car = new Car();
		car.carSeq = m_Store.NextCarSeq();
		car.carNo = carNo;
		account.cars.Add(car);
		return car;
	}
}
