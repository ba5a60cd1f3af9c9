using UnityEngine;
using static SceneObjects;

/// <summary>
/// The objects of the "Lobby" scene, as the scene holds them: the UI root with its camera and
/// panel, the object tagged Popup, "MainMenuPanel" > "MainMenu" with the menu buttons and their
/// checkboxes, the return button, "ViewPort" with "ViewPortRank_Root" (the rank list) and
/// "ViewPortCar_Root" (the car view), TitleMenu, MoneyInfo (tagged MoneyInfo) and TireBoard. The
/// menu panels, rows and popups come from Resources when the code asks for them. Everything is
/// built inactive and then activated, so every Awake runs with the fields already set.
/// </summary>
public static class LobbyScene
{
	// The menu buttons and their messages to MainMenu; the first six carry the menu checkboxes, in
	// eSelectMenu order.
	static readonly string[,] ms_MenuButtons =
	{
		{ "StoreButton", "OnStoreButton" },
		{ "MyCarButton", "OnMyCarButton" },
		{ "CharacterButton", "OnCharacter" },
		{ "GiftButton", "OnGiftMsg" },
		{ "InviteButton", "OnInvite" },
		{ "VersusButton", "OnVersus" },
		{ "OptionButton", "OnOption" },
	};

	/// <summary>
	/// The title bar under panel, "TitleMenu" with its LocalizePool, the localized title and comment
	/// labels and the clock (the garage's scene builds it alike).
	/// </summary>
	public static TitleMenu BuildTitleMenu(GameObject panel)
	{
		TitleMenu titleMenu = Add<TitleMenu>(panel, "TitleMenu");
		titleMenu.label = titleMenu.gameObject.AddComponent<LocalizePool>();
		LocalizedLabel(titleMenu.gameObject, "Title_Label");
		LocalizedLabel(titleMenu.gameObject, "Comment_Label");
		titleMenu.clockSprite = Add<UISprite>(titleMenu.gameObject, "Clock");
		return titleMenu;
	}

	/// <summary>Builds the lobby; MainMenu runs Create → StartUpLobbyScene → Init in its frames.</summary>
	public static MainMenu Build()
	{
		GameObject scene = new GameObject("Lobby Scene");
		scene.SetActive(false);

		GameObject panel = RootPanel(scene);

		// Title and comment of the page.
		TitleMenu titleMenu = BuildTitleMenu(panel);
		titleMenu.background = Child(titleMenu.gameObject, "Background");

		// Gold and trophies.
		MoneyInfo moneyInfo = Add<MoneyInfo>(panel, "MoneyInfo");
		moneyInfo.gameObject.tag = "MoneyInfo";
		moneyInfo.label = new UILabel[] { Add<UILabel>(moneyInfo.gameObject, "MoneyLabel"), Add<UILabel>(moneyInfo.gameObject, "TrophyLabel") };
		moneyInfo.sprite = new UISprite[] { Add<UISprite>(moneyInfo.gameObject, "MoneySprite"), Add<UISprite>(moneyInfo.gameObject, "TrophySprite") };
		moneyInfo.btnGold = Button(moneyInfo.gameObject, "BuyGold", moneyInfo.gameObject, "OnBuyGold");
		moneyInfo.btnTrophy = Button(moneyInfo.gameObject, "BuyTrophy", moneyInfo.gameObject, "OnBuyTrophy");

		// The car view and the rank list.
		GameObject viewPort = Child(panel, "ViewPort");
		GameObject carRoot = Child(viewPort, "ViewPortCar_Root");
		ViewPortCar viewPortCar = carRoot.AddComponent<ViewPortCar>();
		carRoot.AddComponent<AudioSource>();
		viewPortCar.viewPort = Add<UIViewport>(carRoot, "ViewPortCamera");
		viewPortCar.viewPortCamera = viewPortCar.viewPort.gameObject;
		viewPortCar.viewPortCamera.AddComponent<Camera>();
		viewPortCar.viewPortPos = new Transform[]
		{
			Child(carRoot, "LobbyTopLeft").transform, Child(carRoot, "LobbyBottomRight").transform,
			Child(carRoot, "MyCarRoomTopLeft").transform, Child(carRoot, "MyCarRoomBottomRight").transform,
		};
		viewPortCar.panel = Add<UIPanel>(carRoot, "CarPanel");
		viewPortCar.lockSprite = Child(carRoot, "Lock");
		viewPortCar.classText = Add<UILabel>(carRoot, "ClassText");
		viewPortCar.classText_biggerTxt = Add<UILabel>(carRoot, "ClassTextBig");
		viewPortCar.gameStartButton = Button(carRoot, "GameStart", carRoot, "OnStart");
		viewPortCar.startButtonSprite = Add<UISprite>(viewPortCar.gameStartButton.gameObject, "StartSprite");
		ViewPortCarGameReadyButton ready = viewPortCar.gameStartButton.gameObject.AddComponent<ViewPortCarGameReadyButton>();
		ready.m_ItemLabel = Add<UILabel>(ready.gameObject, "ItemLabel");
		ready.m_TireCountLabel = Add<UILabel>(ready.gameObject, "TireCountLabel");
		ready.m_NormalModeMsgLabel = Add<UILabel>(ready.gameObject, "NormalMsg");
		ready.m_VersusModeMsgLabel1 = Add<UILabel>(ready.gameObject, "VersusMsg1");
		ready.m_VersusModeMsgLabel2 = Add<UILabel>(ready.gameObject, "VersusMsg2");
		ready.m_VersusModeBg = Add<UISprite>(ready.gameObject, "VersusBg");

		GameObject rankRoot = Child(viewPort, "ViewPortRank_Root");
		ViewPortRank viewPortRank = rankRoot.AddComponent<ViewPortRank>();
		viewPortRank.loadingMark = Add<Loading>(rankRoot, "LoadingMark");
		viewPortRank.loadingMark.sprite = Add<UISprite>(viewPortRank.loadingMark.gameObject, "LoadingSprite");
		Add<UILabel>(viewPortRank.loadingMark.gameObject, "LoadingLabel");
		GameObject rankCamera = Child(rankRoot, "RankCamera");
		GameObject rankList = Child(rankCamera, "RankList");
		rankList.AddComponent<UIPanel>();
		rankList.AddComponent<UIDraggablePanel>();
		RankManager rankManager = rankList.AddComponent<RankManager>();
		rankManager.cam = rankCamera.AddComponent<Camera>();
		rankManager.viewPortCar = viewPortCar;
		rankManager.scrollBar = Add<UIScrollBar>(rankRoot, "ScrollBar");
		rankManager.scrollBar.foreground = Add<UISprite>(rankManager.scrollBar.gameObject, "Foreground");
		rankManager.rankCollider = Add<BoxCollider>(rankRoot, "RankCollider");
		rankManager.viewPortPostion = Child(rankRoot, "ViewPortPosition");
		Child(rankManager.viewPortPostion, "ViewTopEdge");
		Child(rankManager.viewPortPostion, "ViewBottomEdge");
		viewPortRank.rankManager = rankManager;

		// Tires and their recovery timer.
		TireBoard tireBoard = Add<TireBoard>(panel, "TireBoard");
		tireBoard.sprite = new UISprite[6];
		for (int i = 0; i < 6; i++)
		{
			tireBoard.sprite[i] = Add<UISprite>(tireBoard.gameObject, "Tire" + (i + 1));
		}
		tireBoard.timeLabel = Add<UILabel>(tireBoard.gameObject, "TimeLabel");
		tireBoard.haveTireObject = Child(tireBoard.gameObject, "HaveTire");
		tireBoard.viewPortCar = viewPortCar;
		Button(tireBoard.gameObject, "BuyTire", tireBoard.gameObject, "OnBuyTire");
		viewPortCar.tireBoard = tireBoard;

		// The main menu: its buttons, their checkboxes (in eSelectMenu order), the return button.
		GameObject mainMenuPanel = Child(panel, "MainMenuPanel");
		GameObject mainMenuObject = Child(mainMenuPanel, "MainMenu");
		MainMenu mainMenu = mainMenuObject.AddComponent<MainMenu>();
		GameObject menuGroup = Child(mainMenuObject, "Menu");
		mainMenu.checkBox = new UICheckbox[6];
		for (int i = 0; i < ms_MenuButtons.GetLength(0); i++)
		{
			UIButton button = Button(menuGroup, ms_MenuButtons[i, 0], mainMenuObject, ms_MenuButtons[i, 1]);
			if (i < mainMenu.checkBox.Length)
			{
				UICheckbox check = button.gameObject.AddComponent<UICheckbox>();
				check.startsChecked = false;
				check.radioButtonRoot = menuGroup.transform;
				check.checkSprite = Add<UISprite>(button.gameObject, "Checked");
				mainMenu.checkBox[i] = check;
			}
		}
		mainMenu.returnButton = Button(mainMenuObject, "ReturnButton", null, "OnReturnButton");
		mainMenu.returnButton.GetComponent<UIButtonMessage>().target = mainMenu.returnButton.gameObject;
		mainMenu.returnButton.gameObject.AddComponent<ReturnButton>().mainMenu = mainMenu;
		mainMenu.returnSprite = Add<UISprite>(mainMenu.returnButton.gameObject, "ReturnSprite");
		mainMenu.driverIcon = Add<UISprite>(mainMenuObject, "DriverIcon");
		mainMenu.m_NewMarkShop = Child(menuGroup.transform.Find("StoreButton").gameObject, "New");
		mainMenu.m_NewMarkMyCarHouse = Child(menuGroup.transform.Find("MyCarButton").gameObject, "New");
		mainMenu.m_NewMarkDriver = Child(menuGroup.transform.Find("CharacterButton").gameObject, "New");
		mainMenu.m_NewMarkMailBox = Child(menuGroup.transform.Find("GiftButton").gameObject, "New");
		mainMenu.m_NewMarkInvite = Child(menuGroup.transform.Find("InviteButton").gameObject, "New");
		mainMenu.viewPortCar = viewPortCar;
		mainMenu.viewPortRank = viewPortRank;
		mainMenu.titleMenu = titleMenu;
		mainMenu.moneyInfo = moneyInfo;
		mainMenu.tireBoard = tireBoard;
		mainMenu.viewPort = viewPort;
		titleMenu.mainMenu = mainMenu;
		viewPortCar.mainMenu = mainMenu;

		OpenScene(scene);
		return mainMenu;
	}
}
