using UnityEngine;
using static SceneObjects;

/// <summary>
/// What the modes jobs need of the game: the title's sign-in to the lobby (as StartTests does it),
/// then the few lobby objects a job uses, named and wired as the Lobby scene holds them. The lobby's
/// own scene builder lives with the lobby jobs; this is only the part these jobs reach.
/// </summary>
public static class ModesScene
{
	// Signs in on the title as a player does and waits for the Lobby level; the data the title
	// loads (user, cars, event data, grand prix, dummy users, ranks) stays in the game's singletons.
	public static void SignIn()
	{
		Title title = TitleScene.Build();
		Xunit.Assert.True(EngineHost.RunUntil(() => title.m_SocialLoginButton.gameObject.activeInHierarchy, 100000), "no sign-in button");
		EngineHost.Press(title.m_SocialLoginButton.gameObject);
		Xunit.Assert.True(EngineHost.RunUntil(() => EngineHost.loadedLevel == "Lobby", 100000), "the lobby did not load");
	}

	// The race's end, as the race sends it once the Game level is on (the race's item log and camera
	// switch as the race scene holds them).
	public static void SendGameEnd()
	{
		Player.instance.itemUseList = new System.Text.StringBuilder();
		typeof(Player).GetField("changeCamera", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
			.SetValue(Player.instance, Add<ChangeCamera>(null, "Camera_Checkbox"));
		Player.instance.SendMessage("SendGameEnd");
	}

	// The lobby's UI root: the camera panel with the object tagged Popup, the parent of every popup.
	public static GameObject Lobby()
	{
		return RootPanel(null);
	}

	// The lobby's money board: gold and trophy labels and their buy buttons.
	public static MoneyInfo Money(GameObject parent)
	{
		GameObject go = Child(parent, "MoneyInfo");
		go.SetActive(false);
		MoneyInfo money = go.AddComponent<MoneyInfo>();
		money.label = new UILabel[] { Add<UILabel>(go, "Gold_Label"), Add<UILabel>(go, "Trophy_Label") };
		money.sprite = new UISprite[] { Add<UISprite>(go, "Gold_Sprite"), Add<UISprite>(go, "Trophy_Sprite") };
		money.btnGold = Add<UIButton>(go, "BuyGold");
		money.btnTrophy = Add<UIButton>(go, "BuyTrophy");
		go.SetActive(true);
		return money;
	}

	// MainMenu, already past its start-up phases (the lobby has loaded), with the boards it uses.
	public static MainMenu Menu(GameObject panel)
	{
		GameObject go = Child(panel, "MainMenu");
		go.SetActive(false);
		MainMenu menu = go.AddComponent<MainMenu>();
		menu.phase = PhaseComponent.ePhase.Process;
		menu.moneyInfo = Money(panel);
		go.SetActive(true);
		return menu;
	}

	// The versus tab as the lobby holds it: MainMenu with its menu clones (keyed by name as its
	// Create does), the rank view port with its RankManager, the car view port with the ready
	// button, and the tab's own VersusMain wired by MainMenu.SettingVersusMain.
	public static VersusMain Versus(GameObject panel)
	{
		MainMenu menu = Menu(panel);
		menu.returnButton = Add<UIButton>(menu.gameObject, "ReturnButton");
		menu.returnSprite = Add<UISprite>(menu.returnButton.gameObject, "ReturnSprite");
		menu.checkBox = new UICheckbox[(int)CRSystem.eSelectMenu.MAX_COUNT_SELECT_MENU];
		for (int i = 0; i < menu.checkBox.Length; ++i)
		{
			menu.checkBox[i] = Add<UICheckbox>(menu.gameObject, ((CRSystem.eSelectMenu)i).ToString() + "Check");
		}

		GameObject carObject = Child(panel, "ViewPortCar");
		carObject.SetActive(false);
		carObject.AddComponent<AudioSource>();
		ViewPortCar car = carObject.AddComponent<ViewPortCar>();
		car.gameStartButton = Add<UIButton>(carObject, "GameStart");
		ViewPortCarGameReadyButton ready = car.gameStartButton.gameObject.AddComponent<ViewPortCarGameReadyButton>();
		ready.m_ItemLabel = Add<UILabel>(car.gameStartButton.gameObject, "Item_Label");
		ready.m_TireCountLabel = Add<UILabel>(car.gameStartButton.gameObject, "TireCount_Label");
		ready.m_NormalModeMsgLabel = Add<UILabel>(car.gameStartButton.gameObject, "NormalMode_Label");
		ready.m_VersusModeMsgLabel1 = Add<UILabel>(car.gameStartButton.gameObject, "VersusMode_Label1");
		ready.m_VersusModeMsgLabel2 = Add<UILabel>(car.gameStartButton.gameObject, "VersusMode_Label2");
		ready.m_VersusModeBg = Add<UISprite>(car.gameStartButton.gameObject, "VersusMode_Bg");
		GameObject tires = Child(panel, "TireBoard");
		tires.SetActive(false);
		car.tireBoard = ShopScene.BuildTireBoard(tires);
		car.mainMenu = menu;
		car.panel = Add<UIPanel>(carObject, "CarPanel");
		car.viewPortCamera = Child(carObject, "ViewPortCamera");
		car.viewPort = car.viewPortCamera.AddComponent<UIViewport>();
		car.viewPortPos = new Transform[] { Child(carObject, "Lobby_TopLeft").transform, Child(carObject, "Lobby_BottomRight").transform,
			Child(carObject, "MyCarRoom_TopLeft").transform, Child(carObject, "MyCarRoom_BottomRight").transform };
		car.classText = Add<UILabel>(carObject, "Class_Label");
		car.classText_biggerTxt = Add<UILabel>(carObject, "ClassBig_Label");
		car.lockSprite = Child(carObject, "Lock");
		menu.tireBoard = car.tireBoard;
		carObject.SetActive(true);

		GameObject rankObject = Child(panel, "ViewPortRank");
		rankObject.SetActive(false);
		ViewPortRank rank = rankObject.AddComponent<ViewPortRank>();
		rank.loadingMark = Add<Loading>(rankObject, "LoadingMark");
		rank.loadingMark.sprite = Add<UISprite>(rank.loadingMark.gameObject, "Spinner");
		GameObject managerObject = Child(rankObject, "RankManager");
		managerObject.AddComponent<UIPanel>();
		managerObject.AddComponent<UIDraggablePanel>();
		rank.rankManager = managerObject.AddComponent<RankManager>();
		rank.rankManager.scrollBar = Add<UIScrollBar>(rankObject, "ScrollBar");
		rank.rankManager.scrollBar.foreground = Add<UISprite>(rank.rankManager.scrollBar.gameObject, "Foreground");
		rank.rankManager.viewPortCar = car;
		rankObject.SetActive(true);
		menu.viewPortCar = car;
		menu.viewPortRank = rank;

		VersusMain versus = ((GameObject)Object.Instantiate(Resources.Load("UI/Prefabs/VersusMain"))).GetComponent<VersusMain>();
		versus.name = "VersusMain";
		versus.transform.parent = panel.transform;
		GameObject garage = Child(panel, "MyCarHouseMain");
		garage.SetActive(false);
		System.Collections.Hashtable clones = (System.Collections.Hashtable)typeof(Generic_MainMenu)
			.GetField("hashGameObject", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(menu);
		clones["MainRankRoot"] = Child(panel, "MainRankRoot");
		clones["VersusMain"] = versus.gameObject;
		clones["MyCarHouseMain"] = garage;
		menu.SendMessage("SettingVersusMain");
		// The versus tab is open: MainMenu.VisibleMenu shows its clone, whose Visible shows the two
		// view ports (and sends the list request, which the test makes).
		menu.currentMenu = CRSystem.eSelectMenu.VersusMain;
		versus.gameObject.SetActive(true);
		NGUITools.SetActive(rankObject, true);
		NGUITools.SetActive(carObject, true);
		return versus;
	}
}
