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
		// The reset of the singletons also drops the game's random generator; a new one, with a
		// fixed seed so that each run places the traffic alike.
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
	// does (the level, /play/game/start and its reply applied), loads "Game" and builds its objects.
	static RaceScene.Objects _EnterRace(CRSystem.ePlayLevel level)
	{
		Title title = TitleScene.Build();
		RunUntil(() => title.m_SocialLoginButton.gameObject.activeInHierarchy, 30000);
		EngineHost.Press(title.m_SocialLoginButton.gameObject);
		// The sign-in waits on the server's replies: a cold first run takes more frames.
		RunUntil(() => EngineHost.loadedLevel == "Lobby", 30000);

		CRSystem.instance.playLevel = level;
		CarDynamicData car = CarInfoManager.instance.GetCarDataByName(CRSystem.instance.carName);
		ODGameStartCommand command = OANetCommand.MakeInstance<ODGameStartCommand>();
		command.Init(car.index, car.carSeq);
		ODNetCommandDispatcher.instance.StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));
		RunUntil(() => command.responseResult != null, 30000);
		Assert.True(command.responseResult.isSuccess);
		CRSystem.instance.UpdateServerData(HTTP_Recv.instance.GetRecvData("HTTP_GameStart") as HTTP_GameStart, car);
		command.DestroyInstance();

		// The tutorials each freeze the race once; these runs have seen them.
		foreach (string key in new[] { "PTTutorial1", "PTTutorial2", "PTTutorial3", "PTTutorial4", "PTTutorial5", "PTTutorial7", "PTTutorial8" })
		{
			PlayerPrefs.SetInt(key, 1);
		}
		Application.LoadLevel("Game");
		EngineHost.Frame();
		return RaceScene.Build();
	}

	// The race set up, the countdown run to the start.
	static RaceScene.Objects _StartRace(CRSystem.ePlayLevel level)
	{
		RaceScene.Objects scene = _EnterRace(level);
		RunUntil(() => Player.instance.isGameStart, 120);
		return scene;
	}

	[Fact]
	public void SetUpPutsTheSelectedCarOnTheRoad()
	{
		RaceScene.Objects scene = _EnterRace(CRSystem.ePlayLevel.Normal);
		EngineHost.Frame();

		Player player = Player.instance;
		Assert.Equal("AVEO", player.carName);
		Assert.Equal(300, player.baseData.maxSpeed);
		Assert.Equal(75f, player.speed);
		Assert.Equal(40f, player.curOil);
		Assert.Equal(new Vector3(0f, 0f, -2f), player.transform.localPosition);
		Assert.False(player.isGameStart);
		Assert.NotEmpty(Car.carList);
		foreach (Car car in Car.carList)
		{
			Assert.NotEqual(0, car.currentLine);
		}
	}

	[Fact]
	public void CountdownStartsTheRaceWithTheStartItems()
	{
		RaceScene.Objects scene = _EnterRace(CRSystem.ePlayLevel.Normal);
		EngineHost.Frame();
		Player player = Player.instance;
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

		// Then the left half.
		EngineHost.SetTouches(new Touch { fingerId = 2, position = new Vector2(Screen.width * 0.25f, 100f) });
		RunUntil(() => player.targetLine == 1, 30);
		EngineHost.SetTouches();
		RunUntil(() => player.currentLine == 1, 60);
	}
}
