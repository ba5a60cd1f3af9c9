using UnityEngine;
using Xunit;

/// <summary>
/// The shop, the drivers and trophies, from the lobby after the title's sign-in (issue 7).
/// </summary>
public class ShopTests : GameTest
{
	public ShopTests(ServerFixture fixture) : base(fixture)
	{
	}

	static GameObject _Find(Component root, string path)
	{
		return root.transform.Find(path).gameObject;
	}

	static string _Label(Component root, string path)
	{
		return root.transform.Find(path).GetComponent<UILabel>().text;
	}

	// The shop opens with its once-a-day tutorial; the player closes it and the item counts arrive.
	ShopMain _OpenShop(ShopScene scene)
	{
		int lists = m_Server.RequestsTo("/shop/item/list").Count;
		ShopMain shop = scene.OpenShop();
		RunUntil(() => ShopTutorialPop.ms_Instance != null);
		EngineHost.Press(_Find(ShopTutorialPop.ms_Instance, "Exit"));
		RunUntil(() => m_Server.RequestsTo("/shop/item/list").Count == lists + 1 && Loading.currentLoading == null);
		return shop;
	}

	[Fact]
	public void BuyAnItemAndRerollTheToolBox()
	{
		ShopScene scene = ShopScene.SignInAndBuild();
		ShopMain shop = _OpenShop(scene);
		Assert.Equal("1", _Label(shop, "Items/Nos/NOSHave_Label"));

		EngineHost.Press(_Find(shop, "Items/Turbo"));
		EngineHost.Press(_Find(shop, "Buy"));
		RunUntil(() => CRSystem.instance.myMoney == 12000 - 300);
		Assert.Equal(7, (int)m_Server.RequestsTo("/shop/item/buy")[0].body["shopReq"]["itemCode"]);
		Assert.Equal("1", _Label(shop, "Items/Turbo/TurboHave_Label"));
		Assert.Equal("11700", scene.moneyInfo.label[0].text);

		// A new toolbox holds an item the server draws; the shop offers to re-roll it at once.
		EngineHost.Press(_Find(shop, "Items/Box"));
		EngineHost.Press(_Find(shop, "Buy"));
		RunUntil(() => PopUp.GetCurrentPopUp() != null && PopUp.GetCurrentPopUp().mOkMethod == "ReBuyToolBoxOk");
		Assert.Equal(4, (int)m_Server.RequestsTo("/shop/item/buy")[1].body["shopReq"]["itemCode"]);
		int drawn = _HeldToolBoxItem();
		Assert.Equal(11700 - 600, CRSystem.instance.myMoney);
		Assert.Equal("1", _Label(shop, "Items/Box/BoxHave_Label"));

		PressPopup(PopUp.eButtonType.Ok);
		RunUntil(() => CRSystem.instance.myMoney == 11100 - 300);
		Assert.Equal(drawn, (int)m_Server.RequestsTo("/shop/item/rebuy")[0].body["shopReq"]["itemCode"]);
		int rerolled = _HeldToolBoxItem();
		Assert.NotEqual(drawn, rerolled);
		Assert.Equal(Localization.instance.Get(((CRSystem.eItemCode)rerolled).ToString()), scene.viewPortCar.label[2].text);

		// A toolbox item held from before (the friend's, with no toolbox row) is re-rolled alike.
		scene = _SignInAgain("10000003");
		shop = _OpenShop(scene);
		EngineHost.Press(_Find(shop, "Items/Box"));
		EngineHost.Press(_Find(shop, "Buy"));
		PressPopup(PopUp.eButtonType.Ok);
		RunUntil(() => m_Server.RequestsTo("/shop/item/rebuy").Count == 2 && Loading.currentLoading == null);
		Assert.Equal(8, (int)m_Server.RequestsTo("/shop/item/rebuy")[1].body["shopReq"]["itemCode"]);
		Assert.Equal(45000 - 300, CRSystem.instance.myMoney);
		Assert.NotEqual(8, _HeldToolBoxItem());
	}

	// The game starts again and the player signs in.
	static ShopScene _SignInAgain(string userId)
	{
		_Restart();
		AndroidPlugins.signInUserId = userId;
		return ShopScene.SignInAndBuild();
	}

	[Fact]
	public void ExchangeTrophiesForGoldAndForTires()
	{
		ShopScene scene = ShopScene.SignInAndBuild();
		ShopMain shop = _OpenShop(scene);

		EngineHost.Press(_Find(shop, "Items/Gold"));
		EngineHost.Press(_Find(GoldMain.getThis, "BuyGold_2"));
		PressPopup(PopUp.eButtonType.Ok);
		RunUntil(() => GoldMain.getThis == null);
		Assert.Equal(4, (int)m_Server.RequestsTo("/shop/gold/exchange")[0].body["shopReq"]["exchangeNo"]);
		Assert.Equal(12000 + 6000, CRSystem.instance.myMoney);
		Assert.Equal(30 - 10, CRSystem.instance.myTrophy);
		Assert.Equal("18000", scene.moneyInfo.label[0].text);
		Assert.Equal("BuyCompleteGold", PopUp.GetCurrentPopUp().key);
		PressPopup(PopUp.eButtonType.Done);

		// The car view's tire button opens the tire shop.
		EngineHost.Press(_Find(scene.viewPortCar, "BuyTire"));
		EngineHost.Press(_Find(GameObject.FindGameObjectWithTag("Popup").GetComponentInChildren<ShopTire>(), "BuyTire_1"));
		PressPopup(PopUp.eButtonType.Ok);
		RunUntil(() => PopUp.GetCurrentPopUp() != null && PopUp.GetCurrentPopUp().key == "BuyCompleteTire");
		Assert.Equal(1, (int)m_Server.RequestsTo("/shop/tire/exchange")[0].body["shopReq"]["exchangeNo"]);
		Assert.Equal(5 + 5, CRSystem.instance.tireCount);
		Assert.Equal(20 - 5, CRSystem.instance.myTrophy);
		Assert.Equal("10", scene.viewPortCar.gameStartButton.GetComponent<ViewPortCarGameReadyButton>().m_TireCountLabel.text);
	}

	// The store refuses (unpaid): nothing is granted, the failure shows, the overlay goes and the
	// shop stays open and usable. Own purchase from the shop's trophy tab, then a gift to a friend
	// (the friend's rank row opens the trophy shop for that account).
	[Fact]
	public void BuyingTrophiesUnpaidGrantsNothingForOneselfOrAsAGift()
	{
		ShopScene scene = ShopScene.SignInAndBuild();
		ShopMain shop = _OpenShop(scene);
		int userInfos = m_Server.RequestsTo("/user/info/get").Count;

		EngineHost.Press(_Find(shop, "Items/Trophy"));
		Assert.Equal(" x 10", _Label(ShopTrophy.getThis, "Trophy0/Count_Label"));
		Assert.Equal("¥4", _Label(ShopTrophy.getThis, "Trophy0/Price_Label"));
		EngineHost.Press(_Find(ShopTrophy.getThis, "Trophy0"));
		PressPopup(PopUp.eButtonType.Ok);
		RunUntil(() => PopUp.GetCurrentPopUp() != null && PopUp.GetCurrentPopUp().key == "BilingPlatform_ER_1003" && PopUp.GetCurrentPopUp().mOkMethod == "Done");
		Assert.Equal("chacha_CN_001", AndroidPlugins.Last("purchaseIAP").args[2]);
		Assert.Null(Loading.currentLoading);
		PressPopup(PopUp.eButtonType.Done);
		RunUntil(() => ShopTrophy.getThis == null);
		Assert.Equal(30, CRSystem.instance.myTrophy);

		ShopTrophy.Create(1002);
		EngineHost.Press(_Find(ShopTrophy.getThis, "Trophy1"));
		PressPopup(PopUp.eButtonType.Ok);
		RunUntil(() => PopUp.GetCurrentPopUp() != null && PopUp.GetCurrentPopUp().key == "BilingPlatform_ER_1003" && PopUp.GetCurrentPopUp().mOkMethod == "Done");
		AndroidPlugins.Call gift = AndroidPlugins.Last("sendPresentIAP");
		Assert.Equal("chacha_CN_002", gift.args[2]);
		Assert.Equal(1002L, System.Convert.ToInt64(gift.args[3]));
		Assert.Null(Loading.currentLoading);
		PressPopup(PopUp.eButtonType.Done);
		RunUntil(() => ShopTrophy.getThis == null);
		Assert.Equal(30, CRSystem.instance.myTrophy);
		Assert.Equal(30, m_Server.FindAccount(1001).trophies);
		Assert.Equal(5, m_Server.FindAccount(1002).trophies);
		Assert.Equal(userInfos, m_Server.RequestsTo("/user/info/get").Count);

		EngineHost.Press(_Find(shop, "Items/Gold"));
		Assert.NotNull(GoldMain.getThis);
	}

	// The garage's event sale: a tire package for gold, a gotya car for trophies, a class-up the
	// trophies no longer cover (the server refuses, the trophy shop is offered). The lobby's
	// first-buy and rebuy offers go to the store, which answers unpaid: nothing is granted. Played
	// by the friend who holds enough trophies for the gotya.
	[Fact]
	public void EventSaleOffersAndTheFirstBuyAndRebuyOffers()
	{
		AndroidPlugins.signInUserId = "10000003";
		ShopScene scene = ShopScene.SignInAndBuild();
		MyCarHouseMain garage = scene.BuildGarage();
		GameObject popupRoot = GameObject.FindGameObjectWithTag("Popup");

		EventSale sale = _OpenEventSale(garage);
		EngineHost.Press(_Find(sale, "RightArrow"));
		EngineHost.Press(_Find(sale, "Page_1/Package7"));
		PressPopup(PopUp.eButtonType.Ok);
		_WaitForReply("/shop/package/buy");
		Assert.Equal(7, (int)m_Server.RequestsTo("/shop/package/buy")[0].body["shopReq"]["packageNo"]);
		Assert.Equal(45000 - 5000, CRSystem.instance.myMoney);
		Assert.Equal("40000", scene.moneyInfo.label[0].text);
		Assert.Equal("BuyComplete", PopUp.GetCurrentPopUp().key);
		RunUntil(() => sale == null);
		PressPopup(PopUp.eButtonType.Done);

		sale = _OpenEventSale(garage);
		EngineHost.Press(_Find(sale, "LeftArrow"));
		EngineHost.Press(_Find(sale, "Page_2/GotYaCyclone"));
		PressPopup(PopUp.eButtonType.Ok);
		_WaitForReply("/shop/car/gacha");
		System.Text.Json.Nodes.JsonNode gotya = m_Server.RequestsTo("/shop/car/gacha")[0].body["shopReq"];
		Assert.Equal(13, (int)gotya["carNo"]);
		Assert.False((bool)gotya["retry"]);
		Assert.Equal(80 - 60, CRSystem.instance.myTrophy);
		Assert.True(CarInfoManager.instance.GetCarDataByName("Cyclone").isHaveCar);
		Assert.Equal(m_Server.FindAccount(1003).FindCarByNo(13).carClass + " class", GotYaResult.get.m_lbCarClass.text);

		sale = _OpenEventSale(garage);
		EngineHost.Press(_Find(sale, "LeftArrow"));
		EngineHost.Press(_Find(sale, "Page_2/Package9"));
		PressPopup(PopUp.eButtonType.Ok);
		RunUntil(() => PopUp.GetCurrentPopUp() != null && PopUp.GetCurrentPopUp().key == "TrophyEmpty");
		System.Text.Json.Nodes.JsonNode classUp = m_Server.RequestsTo("/shop/car/buyClass")[0].body["shopReq"];
		Assert.Equal(23, (int)classUp["carNo"]);
		Assert.Equal("S", (string)classUp["carClass"]);
		PressPopup(PopUp.eButtonType.Ok);
		Assert.NotNull(ShopTrophy.getThis);
		Assert.True(sale == null);
		EngineHost.Press(_Find(ShopTrophy.getThis, "Exit"));

		// The lobby's notify stage opens the offers this way.
		NoneBuyUser.Create(null);
		EngineHost.Press(_Find(popupRoot.GetComponentInChildren<NoneBuyUser>(), "Buy"));
		RunUntil(() => PopUp.GetCurrentPopUp() != null && PopUp.GetCurrentPopUp().mOkMethod == "Done");
		Assert.Equal("chacha_CN_008", AndroidPlugins.Last("purchaseIAP").args[2]);
		Assert.Equal("BilingPlatform_ER_1003", PopUp.GetCurrentPopUp().key);
		PressPopup(PopUp.eButtonType.Done);
		RunUntil(() => popupRoot.GetComponentInChildren<NoneBuyUser>() == null);

		BuyUserRebuy.Create(null);
		EngineHost.Press(_Find(popupRoot.GetComponentInChildren<BuyUserRebuy>(), "Buy"));
		RunUntil(() => PopUp.GetCurrentPopUp() != null && PopUp.GetCurrentPopUp().mOkMethod == "Done");
		Assert.Equal("chacha_CN_009", AndroidPlugins.Last("purchaseIAP").args[2]);
		PressPopup(PopUp.eButtonType.Done);
		RunUntil(() => popupRoot.GetComponentInChildren<BuyUserRebuy>() == null);
		Assert.Null(Loading.currentLoading);
		Assert.Equal(20, CRSystem.instance.myTrophy);
		Assert.Equal(20, m_Server.FindAccount(1003).trophies);
	}

	// The garage's event-car button opens the sale; its pages show on its first frame.
	static EventSale _OpenEventSale(MyCarHouseMain garage)
	{
		EngineHost.Press(garage.eventCarBtn.gameObject);
		EventSale sale = GameObject.FindGameObjectWithTag("Popup").GetComponentInChildren<EventSale>();
		EngineHost.Frame();
		return sale;
	}

	// The Character tab lists the drivers the title loaded; the player picks an owned one, buys
	// another with trophies and looks at the lifetime record.
	[Fact]
	public void SelectAndBuyDriversAndViewTheRecord()
	{
		ShopScene scene = ShopScene.SignInAndBuild();
		DriverMain driverMain = scene.OpenDrivers();
		RunUntil(() => DriverTutorialPop.ms_Instance != null);
		EngineHost.Press(_Find(DriverTutorialPop.ms_Instance, "Exit"));
		DriverUnit unit = scene.viewPortRank.GetComponentInChildren<DriverUnit>();
		Assert.True(unit.driverCheck[0].isChecked);
		Assert.False(unit.costInfo[1].activeSelf);
		Assert.True(unit.costInfo[2].activeSelf);

		EngineHost.Press(unit.drivers[1]);
		_WaitForReply("/user/character/select");
		Assert.True(unit.driverCheck[1].isChecked);
		Assert.Equal(2, (int)m_Server.RequestsTo("/user/character/select")[0].body["characterReq"]["characterNo"]);
		Assert.False(unit.driverCheck[0].isChecked);
		Assert.Equal("PTDriverPc1", scene.mainMenu.driverIcon.spriteName);
		Assert.Equal(CRSystem.eDriverType.Driver_2, Player.instance.driverType);

		EngineHost.Press(unit.drivers[2]);
		PressPopup(PopUp.eButtonType.Ok);
		_WaitForReply("/shop/character/buy");
		Assert.True(unit.driverCheck[2].isChecked);
		Assert.Equal(3, (int)m_Server.RequestsTo("/shop/character/buy")[0].body["shopReq"]["characterNo"]);
		Assert.Equal(30 - 20, CRSystem.instance.myTrophy);
		Assert.False(unit.costInfo[2].activeSelf);
		Assert.True(m_Server.FindAccount(1001).FindCharacter(3) != null);

		EngineHost.Press(_Find(driverMain, "RecordBoard/ViewRecord"));
		MyRecord record = GameObject.FindGameObjectWithTag("Popup").GetComponentInChildren<MyRecord>();
		Assert.Equal("15200", _Label(record, "6_Value_Label"));
		Assert.Equal("12", _Label(record, "10_Value_Label"));
		EngineHost.Press(_Find(record, "Exit"));
		Assert.True(record == null);

		// The next sign-in keeps the bought driver.
		_SignInAgain(null);
		Assert.Equal(CRSystem.eDriverType.Driver_3, CRSystem.instance.GetSelectDriver());
	}

	void _WaitForReply(string path)
	{
		RunUntil(() => m_Server.RequestsTo(path).Count == 1 && Loading.currentLoading == null);
	}

	static int _HeldToolBoxItem()
	{
		for (int code = 8; code <= 12; ++code)
		{
			if (CRSystem.instance.itemInfo.GetItemCount((CRSystem.eItemCode)code) > 0)
			{
				return code;
			}
		}
		return -1;
	}
}
