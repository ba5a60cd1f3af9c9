/*
 * Each test changes the server's account records or price settings first, signs in through the
 * title scene so the login loads those values, then builds the Lobby's garage objects with
 * GarageScene, opens the panel and drives it by presses and popup buttons. Replies come back over
 * many frames, so every step that waits on the server goes through RunUntil before asserting. The
 * checks compare the client's car data, the panel's labels and the request bodies the server
 * recorded. The base constructor resets the engine, the singletons, the accounts and the recorded
 * requests, so changes made in one test never reach the next.
 */
extern alias server;
using UnityEngine;
using Xunit;

/// <summary>
/// The garage: the car and skill tables with the server's car state, the garage panel's lists,
/// buying, unlocking, gotya, tuning, class-up, trading, skills and the race start.
/// </summary>
public class GarageTests : GameTest
{
	public GarageTests(ServerFixture fixture) : base(fixture)
	{
	}

	// Signs in through the title as the player does; the login loads the tables and the cars.
	static void _SignIn()
	{
		// The login button is pressed only once it is showing; the level change to Lobby marks the
		// end of the login's requests.
		Title title = TitleScene.Build();
		RunUntil(() => title.m_SocialLoginButton.gameObject.activeInHierarchy);
		EngineHost.Press(title.m_SocialLoginButton.gameObject);
		RunUntil(() => EngineHost.loadedLevel == "Lobby");
	}

	[Fact]
	public void LoginLoadsTheTablesAndTheServerCarState()
	{
		_SignIn();

		// Indexes 0, 10 and 12 are the table rows the asserts below name AVEO, Falcon and Cyclone.
		CarDynamicData aveo = CarInfoManager.instance.GetCarDataByIndex(0);
		CarDynamicData falcon = CarInfoManager.instance.GetCarDataByIndex(10);
		CarDynamicData cyclone = CarInfoManager.instance.GetCarDataByIndex(12);
		Assert.Equal("AVEO", aveo.carName);
		Assert.True(aveo.isHaveCar);
		Assert.Equal(1, aveo.accelLevel);
		Assert.Equal(CRSystem.eCarClassType.B, falcon.userCarClassType);
		Assert.Equal(2L, falcon.carSeq);
		Assert.False(cyclone.isHaveCar);
		Assert.True(cyclone.isGotyaEvent);
		Assert.Equal("AVEO", CRSystem.instance.carName);
		// The buy cost comes from the skill table the login loads, not from the server's car
		// state.
		Assert.Equal(6000, Skill.SkillDataBase.instance.GetSkillDataByIndex(4).buyCost);
		// The skill list is fetched once per login, so a second request would show a repeated
		// load.
		Assert.Single(m_Server.RequestsTo("/skill/get/list"));
		Assert.Equal(1, aveo.skillData.GetInventorySkillData(2).level);
		Assert.Equal(1, aveo.skillData.GetAddtionEquipSkillCount());
	}

	/// <summary>
	/// The path may hold slashes, as in "UpgradeBoard/TuneAccel", to reach a child below the
	/// panel's direct children.
	/// </summary>
	static GameObject _Child(MyCarHouseMain garage, string path)
	{
		return garage.transform.Find(path).gameObject;
	}

	/// <summary>
	/// Labels are read through the panel's LocalizePool by name, so amounts are compared as the
	/// formatted text the player sees.
	/// </summary>
	static string _Label(MyCarHouseMain garage, string name)
	{
		return garage.GetComponent<LocalizePool>().GetLabel(name).text;
	}

	[Fact]
	public void TheGarageListsTheCarsAndTheArrowSelectsTheRideCar()
	{
		_SignIn();
		MyCarHouseMain garage = GarageScene.Build();

		GarageScene.Open(garage);
		// The first entry of the day shows the garage tutorial.
		RunUntil(() => MyCarHouseTutorialPop.ms_Instance != null);
		EngineHost.Press(MyCarHouseTutorialPop.ms_Instance.transform.Find("Exit").gameObject);
		// The tutorial is gone right after the press, with no frame run in between.
		Assert.Null(MyCarHouseTutorialPop.ms_Instance);
		Assert.Equal("AVEO", garage.viewPortCar.currentCarName);
		Assert.True(garage.viewPortCar.HasCar("Falcon"));
		Assert.False(garage.viewPortCar.HasCar("Mustang"));

		// The car name label changes over later frames, so the test waits on it before checking
		// the view port.
		EngineHost.Press(_Child(garage, "RightArrow"));
		RunUntil(() => _Label(garage, "CarName_Label") == "Falcon");
		Assert.Equal("Falcon", garage.viewPortCar.currentCarName);

		// The not-owned tab swaps the list: Mustang appears and AVEO, an owned car, leaves it.
		EngineHost.Press(_Child(garage, "TabDontHave"));
		Assert.True(garage.viewPortCar.HasCar("Mustang"));
		Assert.False(garage.viewPortCar.HasCar("AVEO"));

		// Hiding the panel keeps the car last shown as the ride car, so Falcon replaces AVEO.
		garage.gameObject.SendMessage("Visible", false);
		Assert.Equal("Falcon", CRSystem.instance.carName);
	}

	[Fact]
	public void BuyingWithGoldAndUnlockingWithTrophiesAddOwnedCars()
	{
		// The test signs in as account 1002 instead of the default, with enough gold for Falcon
		// and trophies for Mustang.
		server::GameServer.Account joon = m_Server.FindAccount(1002);
		joon.gold = 30000;
		joon.trophies = 100;
		AndroidPlugins.signInUserId = joon.userId;
		_SignIn();
		MyCarHouseMain garage = GarageScene.Build();
		GarageScene.Open(garage);

		EngineHost.Press(_Child(garage, "TabDontHave"));
		EngineHost.Press(_Child(garage, "LeftArrow"));
		RunUntil(() => _Label(garage, "CarName_Label") == "Falcon");
		Assert.Equal("20000", _Label(garage, "BuyCost_Label"));
		EngineHost.Press(_Child(garage, "Buy"));
		PressPopup(PopUp.eButtonType.Ok);
		RunUntil(() => CarInfoManager.instance.GetCarDataByName("Falcon").isHaveCar);

		Assert.Equal(11, m_Server.RequestsTo("/shop/car/buy")[0].body["shopReq"]["carNo"].GetValue<int>());
		// 30000 gold less Falcon's 20000 leaves 10000, both in CRSystem and on the money board.
		Assert.Equal(10000, CRSystem.instance.myMoney);
		Assert.Equal("10000", garage.moneyInfo.label[0].text);
		// After the purchase the list is back on owned cars, so AVEO is listed again with Falcon
		// shown.
		Assert.True(garage.viewPortCar.HasCar("AVEO"));
		Assert.Equal("Falcon", garage.viewPortCar.currentCarName);

		EngineHost.Press(_Child(garage, "TabDontHave"));
		EngineHost.Press(_Child(garage, "RightArrow"));
		RunUntil(() => _Label(garage, "CarName_Label") == "Mustang");
		Assert.Equal("80", _Label(garage, "BuyCost_Label"));
		EngineHost.Press(_Child(garage, "Buy"));
		PressPopup(PopUp.eButtonType.Ok);
		RunUntil(() => CarInfoManager.instance.GetCarDataByName("Mustang").isHaveCar);

		Assert.Equal(21, m_Server.RequestsTo("/shop/car/unlockbuy")[0].body["shopReq"]["carNo"].GetValue<int>());
		// 100 trophies less the 80 to unlock Mustang leaves 20.
		Assert.Equal(20, CRSystem.instance.myTrophy);
		Assert.Equal("Mustang", garage.viewPortCar.currentCarName);
	}

	[Fact]
	public void GotyaGivesTheEventCarAtARandomClassAndRetryRollsAgain()
	{
		m_Server.FindAccount(1001).trophies = 100;
		// A single-entry class list makes the gotya roll land on B; swapping the entry to A later
		// fixes the retry's result.
		m_Server.Settings.prices.gotyaClasses = new System.Collections.Generic.List<string> { "B" };
		_SignIn();
		MyCarHouseMain garage = GarageScene.Build();
		GarageScene.Open(garage);
		EngineHost.Press(_Child(garage, "TabDontHave"));
		EngineHost.Press(_Child(garage, "LeftArrow"));
		RunUntil(() => _Label(garage, "CarName_Label") == "Cyclone");

		EngineHost.Press(_Child(garage, "GotYa"));
		RunUntil(() => GotYaResult.get != null);
		CarDynamicData cyclone = CarInfoManager.instance.GetCarDataByName("Cyclone");
		Assert.True(cyclone.isHaveCar);
		Assert.Equal(CRSystem.eCarClassType.B, cyclone.userCarClassType);
		Assert.Equal("B class", GotYaResult.get.m_lbCarClass.text);
		// 100 trophies less 60 for the roll leaves 40; the retry then costs 30, leaving 10.
		Assert.Equal(40, CRSystem.instance.myTrophy);
		Assert.Equal("30", GotYaResult.get.m_lbRetryButtonCost.text);

		m_Server.Settings.prices.gotyaClasses[0] = "A";
		EngineHost.Press(GotYaResult.get.transform.Find("Retry").gameObject);
		RunUntil(() => cyclone.userCarClassType == CRSystem.eCarClassType.A);
		Assert.True(m_Server.RequestsTo("/shop/car/gacha")[1].body["shopReq"]["retry"].GetValue<bool>());
		Assert.Equal("A class", GotYaResult.get.m_lbCarClass.text);
		Assert.Equal(10, CRSystem.instance.myTrophy);

		// Closing asks for confirmation first, and the garage then shows the new car as the
		// current one.
		EngineHost.Press(GotYaResult.get.transform.Find("Close").gameObject);
		PressPopup(PopUp.eButtonType.Ok);
		Assert.Null(GotYaResult.get);
		Assert.Equal("Cyclone", garage.viewPortCar.currentCarName);
		Assert.True(garage.viewPortCar.HasCar("AVEO"));
	}

	[Fact]
	public void TuningRaisesAPartLevelForGold()
	{
		_SignIn();
		MyCarHouseMain garage = GarageScene.Build();
		GarageScene.Open(garage);

		// With a class B car under level cap, Upgrade opens the tuning board; the accel cost rises
		// from 1000 to 1500 with the level.
		EngineHost.Press(_Child(garage, "Upgrade"));
		Assert.Equal("1000", _Label(garage, "AccelTuneCost_Label"));
		EngineHost.Press(_Child(garage, "UpgradeBoard/TuneAccel"));
		CarDynamicData aveo = CarInfoManager.instance.GetCarDataByName("AVEO");
		RunUntil(() => aveo.accelLevel == 2);

		Assert.Equal(1, m_Server.RequestsTo("/user/car/tune")[0].body["carReq"]["tuneType"].GetValue<int>());
		// 12000 gold less the 1000 tuning cost leaves 11000.
		Assert.Equal(11000, CRSystem.instance.myMoney);
		Assert.Equal("1500", _Label(garage, "AccelTuneCost_Label"));
		Assert.Equal(3, m_Server.FindAccount(1001).cars[0].carAccel);

		EngineHost.Press(_Child(garage, "UpgradeBoard/TuneExit"));
		RunUntil(() => _Child(garage, "LeftArrow").activeSelf);
	}

	[Fact]
	public void ClassUpRaisesAFullyTunedCarsClassForGoldAndTheEventSaleBuysClassS()
	{
		server::GameServer.Car falconRecord = m_Server.FindAccount(1001).cars[1];
		// With all three parts at 4, Falcon counts as fully tuned, so Upgrade offers the class-up
		// for 10000 gold instead of tuning.
		falconRecord.carAccel = falconRecord.carSpeed = falconRecord.carFuleCost = 4;
		m_Server.FindAccount(1001).trophies = 120;
		_SignIn();
		MyCarHouseMain garage = GarageScene.Build();
		GarageScene.Open(garage);
		EngineHost.Press(_Child(garage, "RightArrow"));
		RunUntil(() => _Label(garage, "CarName_Label") == "Falcon");
		Assert.Equal("10000", _Label(garage, "ClassUpgradeCount_Label"));

		EngineHost.Press(_Child(garage, "Upgrade"));
		PressPopup(PopUp.eButtonType.Ok);
		CarDynamicData falcon = CarInfoManager.instance.GetCarDataByName("Falcon");
		RunUntil(() => falcon.userCarClassType == CRSystem.eCarClassType.A);

		Assert.Equal(2L, m_Server.RequestsTo("/user/car/upgrade")[0].body["carReq"]["carSeq"].GetValue<long>());
		// Class-up sets the part levels back to 0 and leaves 12000 - 10000 = 2000 gold.
		Assert.Equal(0, falcon.accelLevel);
		Assert.Equal(2000, CRSystem.instance.myMoney);
		Assert.Equal("Tuning", _Label(garage, "Upgrade_Label"));
		Assert.Equal("A", m_Server.FindAccount(1001).cars[1].carClass);

		// The event sale's class package buys class S for trophies.
		EngineHost.Press(_Child(garage, "EventCar"));
		// One frame lets the event sale popup come up before the test looks for it.
		EngineHost.Frame();
		// Package10 on the first page is the class package; its price takes the 120 trophies down
		// to 20.
		EngineHost.Press(((EventSale)Object.FindObjectOfType(typeof(EventSale))).transform.Find("Page_0/Package10").gameObject);
		PressPopup(PopUp.eButtonType.Ok);
		RunUntil(() => falcon.userCarClassType == CRSystem.eCarClassType.S);
		Assert.Equal("S", m_Server.RequestsTo("/shop/car/buyClass")[0].body["shopReq"]["carClass"].GetValue<string>());
		Assert.Equal(20, CRSystem.instance.myTrophy);
		Assert.Equal("S", m_Server.FindAccount(1001).cars[1].carClass);
	}

	[Fact]
	public void TradingInACarBuysAnotherAtClassSForTheRestOfTheTrophies()
	{
		m_Server.Settings.isRewardStart = true;
		m_Server.FindAccount(1001).trophies = 200;
		// A level 1 skill on car 11 adds its point to the trade-in value the label below shows.
		m_Server.FindAccount(1001).skills.Add(new server::GameServer.Skill { skillNo = 3, carNo = 11 });
		_SignIn();
		MyCarHouseMain garage = GarageScene.Build();
		GarageScene.Open(garage);

		EngineHost.Press(_Child(garage, "TradeCar"));
		TradeCarPop trade = (TradeCarPop)Object.FindObjectOfType(typeof(TradeCarPop));
		Assert.Equal("Falcon", trade.carNameLabel_Sell.text);
		Assert.Equal("McLaren", trade.carNameLabel_Buy.text);
		// Class S is 120 trophies, less the trade-in value of a class B car at speed level 2 with a
		// skill at level 1: 2 + 1 + 1.
		Assert.Equal("116", trade.tradeSaleTrophyLabel.text);
		EngineHost.Press(trade.transform.Find("BuyTradeCar").gameObject);
		PressPopup(PopUp.eButtonType.Ok);
		CarDynamicData mclaren = CarInfoManager.instance.GetCarDataByName("McLaren");
		RunUntil(() => mclaren.isHaveCar);

		System.Text.Json.Nodes.JsonNode body = m_Server.RequestsTo("/shop/car/compensate")[0].body["shopReq"];
		Assert.Equal(23, body["carNo"].GetValue<int>());
		Assert.Equal(2L, body["junkCarSeq"].GetValue<long>());
		Assert.Equal("S", body["compensateClass"].GetValue<string>());
		Assert.Equal(CRSystem.eCarClassType.S, mclaren.userCarClassType);
		Assert.False(CarInfoManager.instance.GetCarDataByName("Falcon").isHaveCar);
		// 200 trophies less the 116 paid leaves 84.
		Assert.Equal(84, CRSystem.instance.myTrophy);
		Assert.Equal("McLaren", garage.viewPortCar.currentCarName);
		Assert.False(garage.viewPortCar.HasCar("Falcon"));
		// The trade log keeps the car traded in and the car bought apart.
		RunUntil(() => _GameLogs(5).Count == 1);
		System.Text.Json.Nodes.JsonNode tradeLog = _GameLogs(5)[0]["I_LogDes"];
		Assert.Equal(11, (int)tradeLog["CarNo"]);
		Assert.Equal(23, (int)tradeLog["BuyCarNo"]);
	}

	[Fact]
	public void StartingARaceStoresTheRaceValuesAndLoadsTheGame()
	{
		_SignIn();
		MyCarHouseMain garage = GarageScene.Build();
		GarageScene.Open(garage);
		EngineHost.Press(_Child(garage, "RightArrow"));
		RunUntil(() => _Label(garage, "CarName_Label") == "Falcon");

		// Mina's tires were spent on another phone: the server refuses, and the start button takes
		// taps again.
		server::GameServer.Account mina = m_Server.FindAccount(1001);
		mina.tires = 0;
		EngineHost.Press(_Child(garage, "GameStart"));
		DriveModeInfo driveMode = (DriveModeInfo)Object.FindObjectOfType(typeof(DriveModeInfo));
		EngineHost.Press(driveMode.transform.Find("DriveMode").gameObject);
		PressPopup(PopUp.eButtonType.Done);
		// After the refusal and Done, the start button's collider is on again, so it takes taps.
		Assert.True(garage.gameStartButton.collider.enabled);

		mina.tires = 5;
		EngineHost.Press(_Child(garage, "GameStart"));
		driveMode = (DriveModeInfo)Object.FindObjectOfType(typeof(DriveModeInfo));
		EngineHost.Press(driveMode.transform.Find("DriveMode").gameObject);
		RunUntil(() => EngineHost.loadedLevel == "Game");

		Assert.Equal(2L, m_Server.RequestsTo("/play/game/start")[0].body["gameStartReq"]["carSeq"].GetValue<long>());
		Assert.Equal(mina.raceValue, CRSystem.instance.raceValue);
		// Five tires on the server become four on the client: the start spends one.
		Assert.Equal(4, CRSystem.instance.tireCount);
		Assert.Equal("Falcon", CRSystem.instance.carName);
		Assert.Equal(CRSystem.ePlayLevel.Normal, CRSystem.instance.playLevel);
		Assert.Equal(CRSystem.eMode.Game, CRSystem.instance.mode);
	}

	/// <summary>
	/// Matches on the skill name label, which carries the level once the skill is owned, as "Item
	/// Time Lv.1"; gives null when no unit matches.
	/// </summary>
	static XClassSkillUnit _SkillUnit(string name)
	{
		foreach (XClassSkillUnit unit in XClassPop.instance.GetComponentsInChildren<XClassSkillUnit>())
		{
			if (unit.m_InvenLabels[(int)XClassSkillUnit.eInvenLabel.SkillName].text == name)
			{
				return unit;
			}
		}
		return null;
	}

	[Fact]
	public void TheRClassSkillPopupBuysEquipsUnequipsAndUpgradesSkills()
	{
		server::GameServer.Account mina = m_Server.FindAccount(1001);
		// Class R turns Upgrade into the skill popup; the equipped Gold Bonus skill fills the one
		// extra equip slot.
		mina.cars[0].carClass = "R";
		mina.skills.Add(new server::GameServer.Skill { skillNo = 1, carNo = 1, skillLevel = 1, equipFlag = "Y", skillType = 1 });
		_SignIn();
		MyCarHouseMain garage = GarageScene.Build();
		GarageScene.Open(garage);
		CarSkillData skills = CarInfoManager.instance.GetCarDataByName("AVEO").skillData;

		EngineHost.Press(_Child(garage, "Upgrade"));
		Assert.NotNull(_SkillUnit("Gold Bonus Lv.1"));
		EngineHost.Press(_SkillUnit("Item Time").gameObject);
		Assert.Equal("Not learned", ((Rclass_DescPop)Object.FindObjectOfType(typeof(Rclass_DescPop))).m_DescLabels[2].text);

		EngineHost.Press(_SkillUnit("Item Time").transform.Find("BtnBuy").gameObject);
		PressPopup(PopUp.eButtonType.Ok);
		RunUntil(() => skills.GetInventorySkillData(3) != null);
		Assert.Equal(20, CRSystem.instance.myTrophy);
		XClassSkillUnit bought = _SkillUnit("Item Time Lv.1");

		// A double click on an equipped skill asks for confirmation and unequips it; on the bought
		// skill it equips without a popup, giving requests N then Y.
		_SkillUnit("Gold Bonus Lv.1").gameObject.SendMessage("OnDoubleClick");
		PressPopup(PopUp.eButtonType.Ok);
		RunUntil(() => skills.GetAddtionEquipSkillCount() == 0);
		bought.gameObject.SendMessage("OnDoubleClick");
		RunUntil(() => skills.GetAddtionEquipSkillCount() == 1);
		Assert.True(skills.GetInventorySkillData(3).isEquipSkill);
		System.Collections.Generic.List<server::GameServer.ReceivedRequest> equips = m_Server.RequestsTo("/skill/equip");
		Assert.Equal("N", equips[0].body["skillReq"]["equipFlag"].GetValue<string>());
		Assert.Equal("Y", equips[1].body["skillReq"]["equipFlag"].GetValue<string>());

		EngineHost.Press(bought.transform.Find("BtnUpgrade").gameObject);
		PressPopup(PopUp.eButtonType.Ok);
		RunUntil(() => skills.GetInventorySkillData(3).level == 2);
		// The upgrade to level 2 costs 1500 of the 12000 gold.
		Assert.Equal(12000 - 1500, CRSystem.instance.myMoney);
		Assert.Equal(2, mina.skills.Find(x => x.skillNo == 3).skillLevel);
	}
}
