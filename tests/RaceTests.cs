extern alias server;
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The race: signed in, started from the garage's game start, the Game level's objects built, and
/// the race driven frame by frame to the result sent to the game server.
/// </summary>
public class RaceTests : GameTest
{
	public RaceTests(ServerFixture fixture) : base(fixture)
	{
		// The cars on the road are a static list of the game's that outlives a scene.
		Car.carList.Clear();
		// The game's random generator with a fixed seed, so that each run places the traffic alike.
		FieldInfo instance = typeof(CustomRandom).GetField("mInst", BindingFlags.Static | BindingFlags.NonPublic);
		object random = Activator.CreateInstance(typeof(CustomRandom), true);
		uint[] state = (uint[])typeof(CustomRandom).GetField("STATE", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(random);
		System.Random seed = new System.Random(1);
		for (int i = 0; i < state.Length; i++)
		{
			state[i] = (uint)seed.Next();
		}
		instance.SetValue(null, random);
	}

	// Signs in to the lobby as the title does, then starts a race as the garage's start button
	// does (the car chosen in the garage, the level, /play/game/start and its reply applied), loads
	// "Game" and builds its objects.
	static RaceScene.Objects _EnterRace(CRSystem.ePlayLevel level, string userId = null, string carName = null, params CRSystem.eItemType[] buy)
	{
		AndroidPlugins.signInUserId = userId;
		Title title = TitleScene.Build();
		RunUntil(() => title.m_SocialLoginButton.gameObject.activeInHierarchy, 30000);
		EngineHost.Press(title.m_SocialLoginButton.gameObject);
		// The sign-in waits on the server's replies: a cold first run takes more frames.
		RunUntil(() => EngineHost.loadedLevel == "Lobby", 30000);

		// Items bought in the shop first, as its buy button does.
		foreach (CRSystem.eItemType item in buy)
		{
			ODBuyItemCommand purchase = OANetCommand.MakeInstance<ODBuyItemCommand>();
			purchase.Init(item);
			ODNetCommandDispatcher.instance.StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(purchase));
			RunUntil(() => purchase.responseResult != null, 30000);
			Assert.True(purchase.responseResult.isSuccess);
			purchase.DestroyInstance();
		}

		CRSystem.instance.carName = carName ?? CRSystem.instance.carName;
		CRSystem.instance.playLevel = level;
		CarDynamicData car = CarInfoManager.instance.GetCarDataByName(CRSystem.instance.carName);
		ODGameStartCommand command = OANetCommand.MakeInstance<ODGameStartCommand>();
		command.Init(car.index, car.carSeq);
		ODNetCommandDispatcher.instance.StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));
		RunUntil(() => command.responseResult != null, 30000);
		Assert.True(command.responseResult.isSuccess);
		CRSystem.instance.UpdateServerData(HTTP_Recv.instance.GetRecvData("HTTP_GameStart") as HTTP_GameStart, car);
		command.DestroyInstance();

		_SeenTutorials();
		Application.LoadLevel("Game");
		EngineHost.Frame();
		return RaceScene.Build();
	}

	// The tutorials each freeze the race once; these runs have seen them.
	static void _SeenTutorials()
	{
		foreach (string key in new[] { "PTTutorial1", "PTTutorial2", "PTTutorial3", "PTTutorial4", "PTTutorial5", "PTTutorial7", "PTTutorial8" })
		{
			PlayerPrefs.SetInt(key, 1);
		}
	}

	// The race set up, the countdown run to the start.
	static RaceScene.Objects _StartRace(CRSystem.ePlayLevel level, string userId = null, params CRSystem.eItemType[] buy)
	{
		RaceScene.Objects scene = _EnterRace(level, userId, null, buy);
		RunUntil(() => Player.instance.isGameStart, 120);
		return scene;
	}

	// Takes the cars off the road as a car leaving the road is taken off, for a road of only the
	// cars a test places.
	static void _ClearTraffic()
	{
		foreach (Car car in Car.carList.ToArray())
		{
			if (!(car is Enemy))
			{
				continue;
			}
			Car.carList.Remove(car);
			NGUITools.SetActive(car.gameObject, false);
		}
	}

	// A pooled car of the type put on a lane at z, as the traffic group and the hurdles do.
	static Enemy _PlaceEnemy(Enemy.eEnemyType type, int line, float z)
	{
		foreach (Enemy enemy in GameObject.Find("EnemyGroup").GetComponentsInChildren<Enemy>(true))
		{
			if (enemy.enemyType == type && !enemy.gameObject.activeSelf)
			{
				NGUITools.SetActive(enemy.gameObject, true);
				enemy.Init(line, z);
				return enemy;
			}
		}
		return null;
	}

	// A pooled roadside item of the type put on a lane at a slot ahead, as the item group does.
	static Item _PlaceItem(Item.eItemType type, int line, int index)
	{
		foreach (Item item in GameObject.Find("ItemGroup").GetComponentsInChildren<Item>(true))
		{
			if (item.itemType == type && !item.gameObject.activeSelf)
			{
				NGUITools.SetActive(item.gameObject, true);
				item.Init(line, index);
				return item;
			}
		}
		return null;
	}

	[Fact]
	public void GuestRaceFromTheTitleSetsUpTheCarAndEndsWithTheJoinPopup()
	{
		// A guest plays from the title: confirmed, the race level loads with the guest's car.
		Glocalization.instance.spec.m_IsEnableGuestMode = true;
		Title title = TitleScene.Build();
		RunUntil(() => title.m_GuestPlayButton.gameObject.activeInHierarchy, 30000);
		EngineHost.Press(title.m_GuestPlayButton.gameObject);
		PressPopup(PopUp.eButtonType.Ok);
		RunUntil(() => EngineHost.loadedLevel == "Game", 100);
		EngineHost.Frame();
		Assert.True(CRSystem.instance.isGuestLogin);
		_SeenTutorials();
		RaceScene.Build();
		EngineHost.Frame();

		Player player = Player.instance;
		Assert.Equal("AVEO", player.carName);
		Assert.Equal(CRSystem.eDriverType.Driver_1, player.driverType);
		Assert.Equal(300, player.baseData.maxSpeed);
		Assert.Equal(75f, player.speed);
		Assert.Equal(40f, player.curOil);
		Assert.Equal(new Vector3(0f, 0f, -2f), player.transform.localPosition);
		Assert.False(player.isGameStart);
		// The traffic before the start: ahead, off the player's lane.
		Assert.NotEmpty(Car.carList);
		foreach (Car car in Car.carList)
		{
			Assert.NotEqual(0, car.currentLine);
			Assert.InRange(car.transform.localPosition.z, 0f, 65f);
		}

		// At the end a guest gets the join popup instead of a report; "later" offers another play
		// or the title.
		RunUntil(() => player.isGameStart, 120);
		player.curOil = 0.1f;
		RunUntil(() => GuestLoginEndGameMessagePopup.ms_Instance != null, 600);
		Assert.Empty(m_Server.RequestsTo("/play/game/finish"));
		EngineHost.Press(GuestLoginEndGameMessagePopup.ms_Instance.transform.Find("After").gameObject);
		Assert.Equal("GuestLoginMessage", PopUp.GetCurrentPopUp().key);
		PressPopup(PopUp.eButtonType.Cancel);
		Assert.Equal("Title", EngineHost.loadedLevel);
	}

	[Fact]
	public void TheChosenCarIsSetUpAndTheCountdownStartsTheRaceWithTheStartItems()
	{
		// Mina races her Falcon of class B: its body, and the class's top speed from the car table.
		RaceScene.Objects scene = _EnterRace(CRSystem.ePlayLevel.Normal, null, "Falcon");
		EngineHost.Frame();
		Player player = Player.instance;
		Assert.Equal("Falcon", player.carName);
		Assert.Equal(CRSystem.eCarClassType.B, player.classType);
		Assert.Equal(330, player.baseData.maxSpeed);
		Assert.Equal(82.5f, player.speed);
		float oilFactor = player.Ability.m_OilConsumeFactor;
		float sensorFactor = player.Ability.m_FrontSensorFactor;

		// The fade, then "3", "2", "1": each number's tween ends with NextCount.
		RunUntil(() => scene.countSprites[2].alpha == 1f, 60);
		Assert.False(player.isGameStart);
		RunUntil(() => player.isGameStart, 60);

		Assert.Equal(1f, scene.countSprites[3].alpha);
		Assert.False(scene.countDown.enabled);
		// The account's BestOil (code 1) and FrontSensor (code 3) were spent by /play/game/start.
		Assert.Equal(oilFactor + 0.6f, player.Ability.m_OilConsumeFactor, 3);
		Assert.Equal(sensorFactor + 0.5f, player.Ability.m_FrontSensorFactor, 3);
		Assert.True(GameObject.Find("HUDEco").GetComponent<UICheckbox>().isChecked);
	}

	[Fact]
	public void DrivingBurnsOilCoversDistanceAndTracksTheRival()
	{
		_StartRace(CRSystem.ePlayLevel.Normal);
		Player player = Player.instance;
		float startSpeed = player.speed;

		EngineHost.RunFrames(60);

		Assert.True(player.speed > startSpeed);
		Assert.InRange(player.curOil, 30f, 39.9f);
		Assert.InRange(player.playTime, 1.9f, 2.1f);
		Assert.True(player.totalMoveLength > 30f);
		// The drive level's rank list: the dummy rival (9000) is the lowest score above this one.
		Assert.Equal("Rival", GameObject.Find("RivalNicknameLabel").GetComponent<UILabel>().text);
	}

	[Fact]
	public void TouchesChangeLaneAndTheOuterWallScrapes()
	{
		_StartRace(CRSystem.ePlayLevel.Normal);
		Player player = Player.instance;
		Touch right = new Touch { fingerId = 1, position = new Vector2(Screen.width * 0.75f, 100f) };

		// A finger held on the right half: one lane, then the next, up to the right wall.
		EngineHost.SetTouches(right);
		RunUntil(() => player.targetLine == 1, 5);
		RunUntil(() => player.currentLine == 2, 90);
		AudioSource scrape = System.Array.Find(player.GetComponents<AudioSource>(), a => a.clip.name == "Scrape");
		Assert.False(scrape.isPlaying);
		RunUntil(() => player.transform.localPosition.x == 2 * Background.lineSpace, 60);
		EngineHost.Frame();
		Assert.True(scrape.isPlaying);

		Assert.Equal("RightHandle_Pressed", GameObject.Find("RightHandle").GetComponent<UISprite>().spriteName);

		// Then the left half.
		EngineHost.SetTouches(new Touch { fingerId = 2, position = new Vector2(Screen.width * 0.25f, 100f) });
		RunUntil(() => player.targetLine == 1, 30);
		EngineHost.SetTouches();
		RunUntil(() => player.currentLine == 1, 60);
	}

	[Fact]
	public void TrafficSpawnsAheadANearMissScoresAndAClashCostsSpeed()
	{
		// Joon holds no nitro, so the race starts without one.
		_StartRace(CRSystem.ePlayLevel.Normal, "10000002");
		Player player = Player.instance;
		_ClearTraffic();

		// A slow truck ahead on the next lane, passed close: a near miss.
		_PlaceEnemy(Enemy.eEnemyType.Truck, 1, 4f);
		RunUntil(() => player.slashCombo == 1, 150);
		Assert.True(player.chachaScore > 0);
		Assert.Equal(player.chachaScore, player.totalScore);

		// A truck right ahead on the player's lane: a head-on clash.
		float speed = player.speed;
		_PlaceEnemy(Enemy.eEnemyType.Truck, 0, player.transform.localPosition.z + 2.5f);
		EngineHost.Frame();
		Assert.True(player.speed < speed);
		Assert.True(player.damageElapsedTime > 0f);
		Assert.Equal(0, player.slashCombo);

		// Meanwhile the traffic group has put new cars far ahead, by distance.
		Assert.Contains(Car.carList.ToArray(), car => ((Car)car).transform.localPosition.z > 50f);
	}

	[Fact]
	public void ItemsApplyAndTheFuelStopRefillsAndScores()
	{
		_EnterRace(CRSystem.ePlayLevel.Normal, "10000002");
		EngineHost.Frame();
		Player player = Player.instance;
		_ClearTraffic();
		int bumpers = player.Ability.m_BumperCount;
		float magnet = player.Ability.m_MagnetLength;

		// A row of items on the player's lane, set out during the countdown so that they are met
		// before the item group's own first special item (at 100 of distance).
		ItemCoin gold = (ItemCoin)_PlaceItem(Item.eItemType.Gold50, 0, 0);
		_PlaceItem(Item.eItemType.Nitro, 0, 0);
		_PlaceItem(Item.eItemType.Bumper, 0, 1);
		_PlaceItem(Item.eItemType.Magnet, 0, 1);
		Item shadow = _PlaceItem(Item.eItemType.Shadow, 0, 2);
		int coin = 0;
		RunUntil(() => { if (gold.isDestroy) return true; coin = player.coin; return false; }, 250);
		Assert.Equal(coin + (int)(50 * player.Ability.m_GoldGainFactor), player.coin);
		RunUntil(() => shadow.isDestroy, 200);

		Assert.True(player.IsNitroState());
		Assert.Equal(bumpers + 1, player.Ability.m_BumperCount);
		Assert.Equal(magnet + 5f, player.Ability.m_MagnetLength);
		Assert.True(player.shadowDuration > 0f);

		// The first fuel stop, brought near (it comes at 1035 of distance): the item group puts
		// it on the road and it is passed.
		ItemGroup items = GameObject.Find("ItemGroup").GetComponent<ItemGroup>();
		typeof(ItemGroup).GetProperty("nextGenerationOil", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(items, player.totalMoveLength + 1f);
		RunUntil(() => items.checkPoint == 5000, 5);
		float oil = 0f;
		RunUntil(() => { if (player.stagePhase == 1) return true; oil = player.curOil; return false; }, 200);

		Assert.InRange(player.curOil, oil + 15.5f, oil + 16f);
		Assert.Equal(5000, player.checkScore);
		Assert.True(player.totalScore >= 5000);
		Assert.True(GameObject.Find("Background").GetComponent<Background>().isTunnel);

		// From the fourth fuel stop on, a row of barricades is put ahead every 800 of distance.
		Transform barricade = System.Array.Find(items.GetComponentsInChildren<Item>(true), x => x.name == "Barricades0").transform;
		player.stagePhase = 4;
		for (int i = 0; i < 3; i++)
		{
			EngineHost.RunFrames(30);
			float z = barricade.localPosition.z;
			player.totalMoveLength += 800f;
			EngineHost.Frame();
			Assert.True(barricade.localPosition.z > z);
		}
	}

	[Fact]
	public void HardLevelPutsTheHurdleTablesJewelAndCone()
	{
		_EnterRace(CRSystem.ePlayLevel.Hard, "10000002");
		EngineHost.Frame();
		_ClearTraffic();

		// The table's first section, one hurdle a frame: a jewel at 30 and a cone at 50, both on
		// lane 0, put 2 behind as the car stands at -2.
		Transform hurdles = GameObject.Find("HurdleGroup").transform;
		HurdleJewel jewel = hurdles.GetComponentInChildren<HurdleJewel>();
		Assert.Equal(new Vector3(0f, 0f, 28f), jewel.transform.localPosition);
		EngineHost.Frame();
		HurdleHone cone = hurdles.GetComponentInChildren<HurdleHone>();
		Assert.Equal(new Vector3(0f, 0f, 48f), cone.transform.localPosition);

		Player player = Player.instance;
		RunUntil(() => player.isGameStart, 120);
		RunUntil(() => cone.isDestroy, 200);

		Assert.True(jewel.isDestroy);
		Assert.Equal(500, player.jewelScore);
		Assert.Equal(500, player.totalScore);
		EngineHost.RunFrames(5);
		// The cone is thrown up.
		Assert.True(cone.transform.localPosition.y > 0f);
	}

	[Fact]
	public void BoostersTurboAndEmergencyOilGoToTheServerAndAFailedUseIsResent()
	{
		// Joon buys a turbo in the shop before the race.
		RaceScene.Objects scene = _StartRace(CRSystem.ePlayLevel.Normal, "10000002", CRSystem.eItemType.Turbo);
		Player player = Player.instance;
		long gold = PlayerDataBase.instance.gold;
		Assert.Equal(1, player.turboCount);

		// The turbo, pressed while the server cannot be reached: its use is kept for later.
		RunUntil(() => scene.turboButton.GetComponent<UIButton>().isEnabled, 5);
		m_Server.Stop();
		try
		{
			EngineHost.Press(scene.turboButton);
			Assert.Equal(0, player.turboCount);
			EngineHost.RunFrames(30);
		}
		finally
		{
			m_Server.Start();
		}
		Assert.Empty(m_Server.RequestsTo("/play/item/use"));

		// Fast-forward to a nearly empty tank; Joon holds no emergency oil, so it is offered,
		// bought and used at once.
		player.curOil = 0.1f;
		RunUntil(() => scene.centerButton.GetComponent<UIButton>().isEnabled, 10);
		EngineHost.Press(scene.centerButton);
		Assert.True(player.isPause);
		RunUntil(() => !player.isPause, 3000);
		Assert.Equal(6, (int)m_Server.RequestsTo("/play/item/buyuse")[0].body["useItemReq"]["itemCode"]);
		Assert.InRange(player.curOil, 15.9f, 16f);
		Assert.Equal(gold - 1500, PlayerDataBase.instance.gold);

		// Empty again, with nothing more offered: the race ends, the turbo's use is sent first.
		player.curOil = 0.1f;
		RunUntil(() => m_Server.RequestsTo("/play/game/finish").Count == 1, 600);
		Assert.Equal(7, (int)m_Server.RequestsTo("/play/item/use")[0].body["useItemReq"]["itemCode"]);
	}

	[Fact]
	public void OutOfOilTheRaceEndsIsReportedAndTheResultShowsANewRecord()
	{
		// Joon has no hurdle score this week: any score is a new record. His friend Mina is just
		// ahead of his total (9800) this week, so the record passes her.
		server::GameServer.Account mina = m_Server.FindAccount(1001);
		mina.thisWeek.drive = 9000;
		mina.thisWeek.hurdle = 900;
		RaceScene.Objects scene = _StartRace(CRSystem.ePlayLevel.Hard, "10000002");
		Player player = Player.instance;
		EngineHost.RunFrames(30);

		// Fast-forward to a nearly empty tank; the emergency oil offer is let go.
		player.curOil = 0.1f;
		RunUntil(() => UnityEngine.Object.FindObjectOfType(typeof(ChangeRank)) != null, 600);

		// The rank change shows first, with its sound: Joon's new total and place, and Mina's.
		ChangeRank changeRank = (ChangeRank)UnityEngine.Object.FindObjectOfType(typeof(ChangeRank));
		EngineHost.Frame();
		Assert.True(changeRank.audio.isPlaying);
		Assert.False(scene.result.gameObject.activeSelf);
		Assert.Equal((9800 + player.resultScore).ToString(), changeRank.myRank.score.text);
		Assert.Equal("1", changeRank.myRank.rank.text);
		Assert.Equal("Mina", changeRank.otherRank.nickName.text);
		Assert.Equal("9900", changeRank.otherRank.score.text);
		Assert.Equal("2", changeRank.otherRank.rank.text);
		Assert.Equal("AVEO_C", changeRank.otherRank.carIcon.spriteName);
		EngineHost.Press(changeRank.transform.Find("OK").gameObject);
		Assert.True(changeRank == null);
		Assert.True(scene.result.gameObject.activeSelf);

		Assert.False(player.isGameStart);
		Assert.Empty(Car.carList);
		System.Text.Json.Nodes.JsonNode report = m_Server.RequestsTo("/play/game/finish")[0].body["gameFinishReq"];
		Assert.Equal("002", (string)report["gameMode"]);
		Assert.Equal(CRSystem.instance.raceValue, (long)report["raceValue"]);
		Assert.Equal((long)(player.totalMoveLength * 2), (long)report["distance"]);
		Assert.Equal(player.resultScore, (int)report["score"]);
		Assert.True(player.resultScore > 0);
		// The reply: the race's gold added to the account, the tires left.
		Assert.Equal(3000 + player.coin, CRSystem.instance.myMoney);
		Assert.Equal(5, CRSystem.instance.tireCount);
		// The result screen, filled from the race, with the new record.
		Assert.Equal(((int)(player.totalMoveLength * 2f)).ToString(), scene.result.lbMoveLength.text);
		Assert.Equal(player.coin.ToString(), scene.result.lbCoin.text);
		Assert.NotNull(scene.result.GetComponentInChildren<NewRecord>());
		Assert.True(CRSystem.instance.isSyncRank);
		Assert.Equal(player.resultScore, CRSystem.instance.GetMyInfo(CRSystem.ePlayLevel.Hard).score);
		Assert.Equal(9800 + player.resultScore, CRSystem.instance.GetMyInfo(CRSystem.eRankType.Total).score);
	}

	[Fact]
	public void PauseTutorialAndCameraFreezeResumeAndSwitch()
	{
		RaceScene.Objects scene = _EnterRace(CRSystem.ePlayLevel.Normal, "10000002");
		EngineHost.Frame();
		_ClearTraffic();
		// The bumper's tutorial not seen yet; a bumper ahead.
		PlayerPrefs.DeleteKey("PTTutorial5");
		Item bumper = _PlaceItem(Item.eItemType.Bumper, 0, 0);
		Player player = Player.instance;
		RunUntil(() => player.isGameStart, 120);

		// Pause: the race stands still until continued.
		EngineHost.Press(scene.pauseButton);
		Assert.True(player.isPause);
		Assert.True(GameObject.Find("Pause") != null);
		float distance = player.totalMoveLength;
		EngineHost.RunFrames(10);
		Assert.Equal(distance, player.totalMoveLength);
		EngineHost.Press(scene.continueButton);
		Assert.False(player.isPause);
		EngineHost.RunFrames(2);
		Assert.True(player.totalMoveLength > distance);

		// The camera button switches to view B and keeps the choice.
		EngineHost.Press(scene.cameraButton);
		Assert.Equal((int)ChangeCamera.eType.B, PlayerPrefs.GetInt("CameraType"));
		Assert.Equal(new Vector3(0.1625485f, 3.33953f, -4.6f), Camera.mainCamera.transform.localPosition);

		// The first bumper freezes the race on its tutorial until it is tapped, once.
		RunUntil(() => bumper.isDestroy, 250);
		Assert.True(player.isTutorial);
		distance = player.totalMoveLength;
		EngineHost.RunFrames(10);
		Assert.Equal(distance, player.totalMoveLength);
		UICamera.selectedObject = scene.tutorial.gameObject;
		EngineHost.Frame();
		Assert.False(player.isTutorial);
		Assert.Equal(1, PlayerPrefs.GetInt("PTTutorial5"));
		EngineHost.RunFrames(2);
		Assert.True(player.totalMoveLength > distance);
	}
}
