using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

/// <summary>
/// Versus, grand prix, the global ranking (ladder), the event data, the come-back user, the game
/// log and NGUI's inventory example scripts, each from the lobby after the title's sign-in.
/// </summary>
public class ModesTests : GameTest
{
	public ModesTests(ServerFixture fixture) : base(fixture)
	{
	}

	[Fact]
	public void EventDataTakesTheLocalDefaultsAndTheServerSwitches()
	{
		m_Server.Settings.chanceFirstTrophy = 25;
		m_Server.Settings.features[0].isEnable = false;
		ModesScene.SignIn();

		EventDataBase events = EventDataBase.instance;
		Assert.Equal(10, events.carGotyaSaleDataBase.retryTrophyCost);
		Assert.Equal(25, events.carGotyaSaleDataBase.trophyCost);
		Assert.Equal(20, events.tireGiftDataBase.eventCarID);
		Assert.False(ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.SendTire));
		Assert.True(ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.SendPresent));
		Assert.Equal(9000, events.eventDummyUserDataBase.GetContainer()[0].driveData.score);

		// The review reward replaces the gold with the server's total.
		MainMenu menu = ModesScene.Menu(ModesScene.Lobby());
		menu.SendMessage("OpenReview");
		RunUntil(() => EngineHost.openedUrl != null);
		Assert.Single(m_Server.RequestsTo("/event/review/complete"));
		Assert.Equal(15000L, CRSystem.instance.myMoney);
		Assert.StartsWith("market://", EngineHost.openedUrl);

		// The turbo-charter query (no caller in the game) reads the server's first dummy.
		NetQuery.EventFriendInfo turbo = new NetQuery.EventFriendInfo();
		turbo.Build();
		NetDispatcherResult turboResult = new NetDispatcherResult();
		NetDispatcher.instance.StartCoroutine(NetDispatcher.instance.DispatchSync(turbo, turboResult, true));
		RunUntil(() => turboResult.GetReciveData<NetRecive.EventFriendInfo>() != null);
		Assert.Equal("Rival", turboResult.GetReciveData<NetRecive.EventFriendInfo>().carName);

		// A refused event car offers a retry, which the title (the sender) sends again.
		GameObject titlePanel = SceneObjects.Child(null, "TitlePanel");
		titlePanel.AddComponent<UIPanel>();
		GameObject titleObject = SceneObjects.Child(titlePanel, "Title");
		titleObject.SetActive(false);
		Title_cn title = titleObject.AddComponent<Title_cn>();
		title.m_TestIDInputModule = SceneObjects.Add<TestIDInput>(titleObject, "TestIDInput");
		title.version = SceneObjects.Add<UILabel>(titleObject, "Version");
		titleObject.SetActive(true);
		Generic_HTTP.GiveEventCar(titleObject, HTTP_Recv.instance.WaitForGiveEventCar, 23);
		PressPopup(PopUp.eButtonType.Ok);
		RunUntil(() => m_Server.RequestsTo("/event/car/give").Count == 2);
	}

	// Signs in and opens the ladder from the lobby's menu; the popups hang under the Popup object.
	static GameObject _OpenLadder()
	{
		ModesScene.SignIn();
		MainMenu menu = ModesScene.Menu(ModesScene.Lobby());
		GameObject popups = GameObject.FindGameObjectWithTag("Popup");
		menu.SendMessage("OnGlobalRankingPopup");
		RunUntil(() => popups.GetComponentsInChildren<UIGlobalRankUserUnit>().Length == 3);
		return popups;
	}

	[Fact]
	public void GameLogPostsItsRecordsToTheLogAddress()
	{
		ModesScene.SignIn();
		RunUntil(() => _GameLogs(1).Count == 1);

		string form = m_Server.RequestsTo("/log")[0].json;
		Assert.Contains("destination=fenreto.mobile.gameLog", form);
		Assert.Contains("gamecode=001", form);
		JsonNode login = _GameLogs(1)[0];
		Assert.Equal(1, (int)login["I_LogDetailId"]);
		Assert.Equal(1001L, (long)login["I_PCSeq"]);
		Assert.Equal(12000L, (long)login["I_LogDes"]["Gold"]);
	}

	[Fact]
	public void InventoryExampleEquipsItemsAndMovesThemBetweenSlots()
	{
		InvDatabase database = SceneObjects.Add<InvDatabase>(null, "ItemDatabase");
		InvBaseItem shield = new InvBaseItem { id16 = 0, name = "Shield", slot = InvBaseItem.Slot.Shield };
		InvBaseItem sword = new InvBaseItem { id16 = 1, name = "Sword", slot = InvBaseItem.Slot.Weapon };
		database.items.Add(shield);
		database.items.Add(sword);
		GameObject hero = SceneObjects.Child(null, "Hero");
		hero.AddComponent<EquipItems>().itemIDs = new int[] { 1 };
		EngineHost.Frame();
		InvEquipment equipment = hero.GetComponent<InvEquipment>();
		Assert.Equal("Sword", equipment.GetItem(InvBaseItem.Slot.Weapon).baseItem.name);
		Assert.Null(hero.GetComponent<EquipItems>());

		// A click on the random-item button equips the only item left in the database.
		database.items.Remove(sword);
		EquipRandomItem random = SceneObjects.Add<EquipRandomItem>(null, "RandomItem");
		random.equipment = equipment;
		EngineHost.Press(random.gameObject);
		InvGameItem equipped = equipment.GetItem(InvBaseItem.Slot.Shield);
		Assert.Equal("Shield", equipped.baseItem.name);

		// A click on the shield's slot picks the item up, one on a storage slot puts it there.
		UIEquipmentSlot shieldSlot = SceneObjects.Add<UIEquipmentSlot>(null, "ShieldSlot");
		shieldSlot.equipment = equipment;
		shieldSlot.slot = InvBaseItem.Slot.Shield;
		UIStorageSlot storageSlot = SceneObjects.Add<UIStorageSlot>(null, "StorageSlot");
		storageSlot.storage = storageSlot.gameObject.AddComponent<UIItemStorage>();
		storageSlot.slot = 2;
		EngineHost.Press(shieldSlot.gameObject);
		EngineHost.Press(storageSlot.gameObject);
		Assert.Null(equipment.GetItem(InvBaseItem.Slot.Shield));
		Assert.Same(equipped, storageSlot.storage.GetItem(2));

		// The attachment point carries a copy of the item's model.
		InvAttachmentPoint hand = SceneObjects.Add<InvAttachmentPoint>(hero, "Hand");
		GameObject model = hand.Attach(new GameObject("ShieldModel"));
		Assert.Same(hand.transform, model.transform.parent);
	}

	[Fact]
	public void GrandPrixShowsItsInfoAndRegistersABetterScore()
	{
		m_Server.Settings.grandPrix.status = "001";
		m_Server.Settings.grandPrix.grandprixTitle = "Spring Cup";
		ModesScene.SignIn();
		GameObject panel = ModesScene.Lobby();

		// The lobby's grand prix button, driven by the present buttons, and the garage's rate view.
		GameObject presents = SceneObjects.Child(panel, "PresentButton");
		presents.SetActive(false);
		PresentButton present = presents.AddComponent<PresentButton>();
		present.presentLabel1 = SceneObjects.Add<UILabel>(presents, "PresentLabel1");
		present.presentLabel2 = SceneObjects.Add<UILabel>(presents, "PresentLabel2");
		present.presentButton = SceneObjects.Child(presents, "Present");
		present.globalRankingButton = SceneObjects.Child(presents, "GlobalRanking");
		present.presentInfoBox = SceneObjects.Child(presents, "PresentInfoBox");
		present.granprixBtn = SceneObjects.Add<LobbyGrandPrixButton>(presents, "GrandPrix");
		present.granprixBtn.m_GrandPrixTitleLabel = SceneObjects.Add<UILabel>(present.granprixBtn.gameObject, "Title_Label");
		present.granprixBtn.m_StatusLabel = SceneObjects.Add<UILabel>(present.granprixBtn.gameObject, "Status_Label");
		presents.SetActive(true);
		present.UpdateVisibleUI();
		Assert.Equal("In progress", present.granprixBtn.m_StatusLabel.text);
		GrandPrixRateView rate = SceneObjects.Add<GrandPrixRateView>(panel, "GrandPrixRate");
		rate.myRateLabel = SceneObjects.Add<UILabel>(rate.gameObject, "MyRate_Label");
		rate.UpdateRateLabel();
		Assert.True(rate.gameObject.activeSelf);
		Assert.Equal(Localization.instance.Get("GrandPrixEventNullUser").Replace("{0}", "Spring Cup"), rate.myRateLabel.text);

		// The result screen's register button: a first entry with the event car.
		Player.instance.resultScore = 14000;
		// The race left its item list and camera switch (the game scene's "Camera_Checkbox") with the player.
		Player.instance.itemUseList = new System.Text.StringBuilder();
		typeof(Player).GetField("changeCamera", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
			.SetValue(Player.instance, SceneObjects.Add<ChangeCamera>(panel, "Camera_Checkbox"));
		GameObject addObject = SceneObjects.Child(panel, "GrandPrixAdd");
		addObject.SetActive(false);
		GrandPrixAdd add = addObject.AddComponent<GrandPrixAdd>();
		add.m_TitleLabel = SceneObjects.Add<UILabel>(addObject, "Title_Label");
		add.m_PRMessageLable = SceneObjects.Add<UILabel>(addObject, "PRMessage_Label");
		add.grandPrixAddButton = SceneObjects.Add<UIButton>(addObject, "AddButton");
		UIButtonMessage message = add.grandPrixAddButton.gameObject.AddComponent<UIButtonMessage>();
		message.target = addObject;
		message.functionName = "OnGrandPrixAdd";
		addObject.SetActive(true);
		EngineHost.Frame();
		EngineHost.Press(add.grandPrixAddButton.gameObject);
		PressPopup(PopUp.eButtonType.Ok);
		PopUp ask = PopUp.GetCurrentPopUp();
		RunUntil(() => PopUp.GetCurrentPopUp() != null && PopUp.GetCurrentPopUp() != ask);
		PressPopup(PopUp.eButtonType.Done);
		RunUntil(() => EventDataBase.instance.grandPrixDataBase.hasMyRecord);

		JsonNode regist = m_Server.RequestsTo("/event/grandprix/regist")[0].body["grandprixReq"];
		Assert.Equal(14000, (int)regist["score"]);
		Assert.Equal(1, (int)regist["carNo"]);
		Assert.Equal(14000, EventDataBase.instance.grandPrixDataBase.myBestScore);
		Assert.False(add.grandPrixAddButton.isEnabled);
		Assert.Equal(35, m_Server.FindAccount(1001L).trophies);
		Assert.Contains("/event/grandprix/registForm", (string)AndroidPlugins.Last("createWebView").args[4]);
		RunUntil(() => _GameLogs(11).Count == 1);
		Assert.Equal(14000L, (long)_GameLogs(11)[0]["I_LogDes"]["Point"]);
	}

	[Fact]
	public void ComeBackUserIsGreetedAndTakesTheGoldReward()
	{
		// Sora comes back after a long break (dormant on the server); the reward cars are on sale.
		AndroidPlugins.signInUserId = "10000003";
		m_Server.Settings.openCars.AddRange(new int[] { 7, 16 });
		ModesScene.SignIn();
		GameObject panel = ModesScene.Lobby();
		Assert.True(CRSystem.instance.isDormancyRewardUser);

		// The lobby's notice, then the garage's reward choice, as their notify stages run them.
		NotifyPopupStageLobby lobby = NotifyPopupStageLobby.MakeInstance();
		lobby.StartCoroutine("PopDormancyRewardUserEventNotify");
		GameObject popups = GameObject.FindGameObjectWithTag("Popup");
		RunUntil(() => popups.GetComponentInChildren<ComeBackUserEventNotify>() != null);
		EngineHost.Press(popups.GetComponentInChildren<ComeBackUserEventNotify>().transform.Find("Ok").gameObject);
		RunUntil(() => popups.GetComponentInChildren<ComeBackUserEventNotify>() == null);
		// The garage offers the reward once a race has been played since the sign-in.
		CRSystem.instance.PlayCountIncrement();
		SceneObjects.Child(panel, "MyCarHouseMain");
		NotifyPopupStageMyCarHouse garage = NotifyPopupStageMyCarHouse.MakeInstance();
		garage.StartCoroutine("PopDormancyRewardUserEvent");
		RunUntil(() => popups.GetComponentInChildren<ComeBackUserEvent>() != null);
		EngineHost.Frame();
		ComeBackUserEvent reward = popups.GetComponentInChildren<ComeBackUserEvent>();
		Assert.True(reward.giftButton[0].isChecked);
		EngineHost.Press(reward.giftButton[3].gameObject);
		EngineHost.Press(reward.okButton.gameObject);
		RunUntil(() => reward == null);

		JsonNode sent = m_Server.RequestsTo("/tire/present/dormancyReward")[0].body["tireReq"];
		Assert.Equal("002", (string)sent["returnUserRewardCode"]);
		Assert.Equal(55000L, m_Server.FindAccount(1003L).gold);
		Assert.False(m_Server.FindAccount(1003L).isDormancy);
	}

	[Fact]
	public void GlobalRankingShowsTheGroupTheTiersAndPaysLastWeeksReward()
	{
		GameObject popups = _OpenLadder();
		UIGlobalRankCommon common = popups.GetComponentInChildren<UIGlobalRankCommon>();
		Assert.Single(m_Server.RequestsTo("/ladder/reward/resource/get"));
		Assert.Single(m_Server.RequestsTo("/ladder/get/myInfo"));
		Assert.Equal("Legend S", common.m_Labels[(int)UIGlobalRankCommon.eLabels.MyGrade].text);
		Assert.Equal(60, GlobalRankingDataBase.instance.GetCommonData().m_MyCurrentPoint);
		// The nicknames come encrypted with the ladder's own key; best score first, Sora's name private.
		UIGlobalRankUserUnit[] rows = popups.GetComponentsInChildren<UIGlobalRankUserUnit>();
		Assert.Equal("Private player", rows[0].LabelArray[0].text);
		Assert.Equal("Mina", rows[1].LabelArray[0].text);
		Assert.Contains(GlobalRankingDataBase.instance.GetUserDataList(), x => x.m_IsMe && x.m_UserName == "Mina" && x.m_Rank == 2);

		// The tier guide lists the twenty classes with their bands and rewards.
		EngineHost.Press(common.transform.Find("Info").gameObject);
		UIGlobalRankingInfoMain info = popups.GetComponentInChildren<UIGlobalRankingInfoMain>();
		Assert.Equal("Iron", info.classLabel[19].text);
		Assert.Equal("200Point", info.weeklyRewardLabel[0].text);
		Assert.Equal(200, GlobalRankingDataBase.instance.GetClassData(GlobalRankingDefine.eClassType.Legend_S).m_RewardQuantity);
		EngineHost.Press(info.transform.Find("Exit").gameObject);

		// Last week's reward: claimed once, the points follow the server.
		EngineHost.Press(common.transform.Find("Reward").gameObject);
		RunUntil(() => CRSystem.instance.isGlobalRankRewardCompleteFlag);
		Assert.Single(m_Server.RequestsTo("/ladder/reward"));
		Assert.Equal(260, GlobalRankingDataBase.instance.GetCommonData().m_MyCurrentPoint);
		RunUntil(() => _GameLogs(13).Count == 1);
		UIGlobalRankResultMain result = popups.GetComponentInChildren<UIGlobalRankResultMain>();
		EngineHost.Press(result.transform.Find("Ok").gameObject);
		Assert.Null(popups.GetComponentInChildren<UIGlobalRankResultMain>());
		Assert.Equal("Last week's result", common.m_Labels[(int)UIGlobalRankCommon.eLabels.RewardBtn].text);
	}

	[Fact]
	public void LadderRouletteSpinsForPointsAndListsThePrizeWon()
	{
		// The point roulette is on, its wheel holds twelve prizes, and of them only the model car is
		// left in stock.
		m_Server.Settings.isPointUseStart = true;
		m_Server.Settings.roulette.products.RemoveAll(x => x.productName == "Gold 10000" || x.productName == "Trophy 50");
		m_Server.Settings.roulette.products.ForEach(x => x.remainProductCount = x.productName == "Model car" ? 1 : 0);
		GameObject popups = _OpenLadder();

		EngineHost.Press(popups.GetComponentInChildren<UIGlobalRankCommon>().transform.Find("PointGotya").gameObject);
		RunUntil(() => popups.GetComponentInChildren<GlobalRankingGotyaMain>() != null && popups.GetComponentInChildren<GlobalRankingGotyaMain>().labelObj[1].text == "20");
		GlobalRankingGotyaMain gotya = popups.GetComponentInChildren<GlobalRankingGotyaMain>();
		GlobalRankingGotyaRullet wheel = gotya.m_GotyaRullet;
		Assert.Equal("60", gotya.labelObj[0].text);
		Assert.Equal("Gold 1000", wheel.prizeNameLabel[0].text);

		// The player pulls the lever all the way down and lets go: one spin for 20 points.
		wheel.leverHead.transform.localPosition = new Vector3(0, -140, 0);
		EngineHost.Frame();
		wheel.leverHead.SendMessage("OnPress", false);
		RunUntil(() => wheel.getPrizeMiniPopup.activeSelf);
		JsonNode spin = m_Server.RequestsTo("/ladder/roulette/result/get")[0].body["ladderResultReq"];
		Assert.Equal(2, (int)spin["rouletteType"]);
		Assert.Equal("40", gotya.labelObj[0].text);
		Assert.Equal(40, GlobalRankingDataBase.instance.GetCommonData().m_MyCurrentPoint);
		Assert.Equal("Model car", wheel.miniPop_Name.text);
		Assert.True(wheel.realProductWebviewBtn.activeSelf);
		RunUntil(() => _GameLogs(13).Count == 1);

		// The prizes won wait in the list until their delivery form is filled in (the buttons come
		// back on the frame after the wheel stops).
		EngineHost.Frame();
		EngineHost.Press(wheel.myPrizeWebviewBtn);
		RunUntil(() => popups.GetComponentsInChildren<GlobalRankingProductListUnit>().Length == 2);
		GlobalRankingProductListUnit won = popups.GetComponentInChildren<GlobalRankingProductList>().GetComponentInChildren<GlobalRankingProductListUnit>();
		Assert.Equal("Model car", won.unitLabel[0].text);
		Assert.Equal("Receive", won.unitLabel[1].text);
	}

	[Fact]
	public void LadderRouletteWithNoNormalWheelOpensWithItsLabelsBlank()
	{
		// The server sends the special and trade roulettes only.
		m_Server.Settings.isPointUseStart = true;
		m_Server.Settings.roulette.types.RemoveAll(x => x.rouletteType == 2);
		m_Server.Settings.roulette.products.RemoveAll(x => x.rouletteType == 2);
		GameObject popups = _OpenLadder();

		EngineHost.Press(popups.GetComponentInChildren<UIGlobalRankCommon>().transform.Find("PointGotya").gameObject);
		GlobalRankingGotyaData wheels = GlobalRankingDataBase.instance.GetGotyaData();
		RunUntil(() => wheels.GetGroupData(GlobalRankingDefine.eRouletteType.SpecialGotya) != null);
		Assert.Null(wheels.GetGroupData(GlobalRankingDefine.eRouletteType.NormalGotya));
		Assert.DoesNotContain(EngineHost.logs, x => x.Contains("InitGotyaMainCoroutine"));
		Assert.True(string.IsNullOrEmpty(popups.GetComponentInChildren<GlobalRankingGotyaMain>().labelObj[1].text));
	}

	[Fact]
	public void VersusListGiveUpRefusalAcceptIntroAndRace()
	{
		ModesScene.SignIn();
		VersusMain versus = ModesScene.Versus(ModesScene.Lobby());
		RankManager rows = versus.viewPortRank.rankManager;

		// The versus tab asks for the list; the rows show each match's state.
		Generic_HTTP.GetVersusList(versus.gameObject, new Generic_HTTP.OnRequest(HTTP_Recv.instance.WaitForGetVersusList));
		RunUntil(() => rows.GetComponentsInChildren<RankUnit>().Length == 4);
		RankUnit challenge = System.Array.Find(rows.GetComponentsInChildren<RankUnit>(), x => x.versusData.matchNo == 1);
		Assert.Equal("Accept", challenge.matchResultLabel.text);
		Assert.Equal("Joon", challenge.nameLabel.text);

		// Sora's challenge is given up (no screen sends this).
		Generic_HTTP.VersusGiveUp(versus.gameObject, HTTP_Recv.instance.WaitForVersusGiveUp, 4);
		RunUntil(() => m_Server.RequestsTo("/play/versus/giveup").Count == 1);
		Generic_HTTP.GetVersusList(versus.gameObject, new Generic_HTTP.OnRequest(HTTP_Recv.instance.WaitForGetVersusList));
		RunUntil(() => m_Server.RequestsTo("/play/versus/list").Count == 2 && CRSystem.instance.GetMatchVersusData(4).matchResult == "004");
		RunUntil(() => System.Array.Exists(rows.GetComponentsInChildren<RankUnit>(), x => x.matchResultLabel.text == "You gave up"));

		// Accepting Joon's challenge sets up the match and goes to the garage.
		challenge = System.Array.Find(rows.GetComponentsInChildren<RankUnit>(), x => x.versusData.matchNo == 1);
		EngineHost.Press(challenge.versusMatchButton.gameObject);
		Assert.Equal(CRSystem.ePlayMode.VersusPlay, CRSystem.instance.playMode);
		Assert.Equal(1002L, CRSystem.instance.versusAccountSeq);
		Assert.Equal(1L, CRSystem.instance.versusMatchNo);
		Assert.Equal("BTVSModeMain", versus.mainMenu.returnSprite.spriteName);

		// The garage (its Visible shows the car view port) starts: the versus intro, then the race.
		NGUITools.SetActive(versus.viewPortCar.gameObject, true);
		versus.viewPortCar.OnStart();
		VersusResult intro = GameObject.FindGameObjectWithTag("Popup").GetComponentInChildren<VersusResult>();
		Assert.Equal("Versus race", intro.label[0].text);
		Assert.Equal("Joon", intro.otherInfo.nickNameLabel.text);
		RunUntil(() => EngineHost.loadedLevel == "Game");

		// The race's end reports the match's numbers.
		ModesScene.SendGameEnd();
		RunUntil(() => m_Server.RequestsTo("/play/game/finish").Count == 1);
		JsonNode finish = m_Server.RequestsTo("/play/game/finish")[0].body["gameFinishReq"];
		Assert.Equal(1002L, (long)finish["versusAccountSeq"]);
		Assert.Equal(1L, (long)finish["matchNo"]);
	}

	[Fact]
	public void VersusResultRewardsTheWinnerAndTheLoser()
	{
		ModesScene.SignIn();
		VersusMain versus = ModesScene.Versus(ModesScene.Lobby());
		RankManager rows = versus.viewPortRank.rankManager;
		GameObject popups = GameObject.FindGameObjectWithTag("Popup");
		Generic_HTTP.GetVersusList(versus.gameObject, new Generic_HTTP.OnRequest(HTTP_Recv.instance.WaitForGetVersusList));
		RunUntil(() => rows.GetComponentsInChildren<RankUnit>().Length == 4);

		// Mina beat Sora: the result shows the win, the row goes, the reward is claimed by hand.
		RankUnit won = System.Array.Find(rows.GetComponentsInChildren<RankUnit>(), x => x.versusData.matchNo == 2);
		Assert.Equal("See result", won.matchResultLabel.text);
		EngineHost.Press(won.versusMatchButton.gameObject);
		VersusResult result = popups.GetComponentInChildren<VersusResult>();
		Assert.Equal("VSModeVictory", result.myInfo.resultSprite.spriteName);
		Assert.Equal(3, rows.GetComponentsInChildren<RankUnit>().Length);
		EngineHost.Press(result.button[(int)VersusResult.eButtonType.Reward].gameObject);
		RunUntil(() => popups.GetComponentInChildren<VersusReward>() != null);
		VersusReward reward = popups.GetComponentInChildren<VersusReward>();
		Assert.Equal("12500", reward.myGold.text);
		Assert.Equal(12500L, CRSystem.instance.myMoney);
		Assert.Null(CRSystem.instance.GetMatchVersusData(2));
		RunUntil(() => _GameLogs(9).Count == 1);
		EngineHost.Press(reward.okButton.gameObject);
		Assert.Null(popups.GetComponentInChildren<VersusReward>());

		// Mina lost to Joon: the loser's share is asked for at once.
		RankUnit lost = System.Array.Find(rows.GetComponentsInChildren<RankUnit>(), x => x.versusData.matchNo == 3);
		EngineHost.Press(lost.versusMatchButton.gameObject);
		result = popups.GetComponentInChildren<VersusResult>();
		Assert.Equal("You lost this race.", result.label[0].text);
		RunUntil(() => CRSystem.instance.GetMatchVersusData(3) == null);
		Assert.Equal(2, m_Server.RequestsTo("/play/versus/reward").Count);
		Assert.Equal(3L, (long)m_Server.RequestsTo("/play/versus/reward")[1].body["versusReq"]["matchNo"]);
		Assert.Equal(12500L, m_Server.FindAccount(1001L).gold);
		EngineHost.Press(result.button[(int)VersusResult.eButtonType.Ok].gameObject);
		Assert.Null(popups.GetComponentInChildren<VersusResult>());
	}
}
