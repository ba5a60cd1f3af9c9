using UnityEngine;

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

	static GameObject _Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	static T _Add<T>(GameObject parent, string name) where T : Component
	{
		return _Child(parent, name).AddComponent<T>();
	}

	static UIButton _Button(GameObject parent, string name, GameObject target, string functionName)
	{
		UIButton button = _Add<UIButton>(parent, name);
		UIButtonMessage message = button.gameObject.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = functionName;
		return button;
	}

	static UILabel _LocalizedLabel(GameObject parent, string name)
	{
		UILabel label = _Add<UILabel>(parent, name);
		label.gameObject.AddComponent<UILocalize>();
		return label;
	}

	/// <summary>Builds the lobby; MainMenu runs Create → StartUpLobbyScene → Init in its frames.</summary>
	public static MainMenu Build()
	{
		GameObject scene = new GameObject("Lobby Scene");
		scene.SetActive(false);

		GameObject uiRoot = _Child(scene, "UI Root");
		uiRoot.AddComponent<UIRoot>();
		GameObject cameraObject = _Child(uiRoot, "Camera");
		cameraObject.AddComponent<Camera>();
		GameObject panel = _Child(cameraObject, "Panel");
		panel.AddComponent<UIPanel>();

		GameObject popup = _Child(panel, "Popup");
		popup.tag = "Popup";

		// Title and comment of the page.
		TitleMenu titleMenu = _Add<TitleMenu>(panel, "TitleMenu");
		titleMenu.label = titleMenu.gameObject.AddComponent<LocalizePool>();
		_LocalizedLabel(titleMenu.gameObject, "Title_Label");
		_LocalizedLabel(titleMenu.gameObject, "Comment_Label");
		titleMenu.clockSprite = _Add<UISprite>(titleMenu.gameObject, "Clock");
		titleMenu.background = _Child(titleMenu.gameObject, "Background");

		// Gold and trophies.
		MoneyInfo moneyInfo = _Add<MoneyInfo>(panel, "MoneyInfo");
		moneyInfo.gameObject.tag = "MoneyInfo";
		moneyInfo.label = new UILabel[] { _Add<UILabel>(moneyInfo.gameObject, "MoneyLabel"), _Add<UILabel>(moneyInfo.gameObject, "TrophyLabel") };
		moneyInfo.sprite = new UISprite[] { _Add<UISprite>(moneyInfo.gameObject, "MoneySprite"), _Add<UISprite>(moneyInfo.gameObject, "TrophySprite") };
		moneyInfo.btnGold = _Button(moneyInfo.gameObject, "BuyGold", moneyInfo.gameObject, "OnBuyGold");
		moneyInfo.btnTrophy = _Button(moneyInfo.gameObject, "BuyTrophy", moneyInfo.gameObject, "OnBuyTrophy");

		// The car view and the rank list.
		GameObject viewPort = _Child(panel, "ViewPort");
		GameObject carRoot = _Child(viewPort, "ViewPortCar_Root");
		ViewPortCar viewPortCar = carRoot.AddComponent<ViewPortCar>();
		carRoot.AddComponent<AudioSource>();
		viewPortCar.viewPort = _Add<UIViewport>(carRoot, "ViewPortCamera");
		viewPortCar.viewPortCamera = viewPortCar.viewPort.gameObject;
		viewPortCar.viewPortCamera.AddComponent<Camera>();
		viewPortCar.viewPortPos = new Transform[]
		{
			_Child(carRoot, "LobbyTopLeft").transform, _Child(carRoot, "LobbyBottomRight").transform,
			_Child(carRoot, "MyCarRoomTopLeft").transform, _Child(carRoot, "MyCarRoomBottomRight").transform,
		};
		viewPortCar.panel = _Add<UIPanel>(carRoot, "CarPanel");
		viewPortCar.lockSprite = _Child(carRoot, "Lock");
		viewPortCar.classText = _Add<UILabel>(carRoot, "ClassText");
		viewPortCar.classText_biggerTxt = _Add<UILabel>(carRoot, "ClassTextBig");
		viewPortCar.gameStartButton = _Button(carRoot, "GameStart", carRoot, "OnStart");
		viewPortCar.startButtonSprite = _Add<UISprite>(viewPortCar.gameStartButton.gameObject, "StartSprite");
		ViewPortCarGameReadyButton ready = viewPortCar.gameStartButton.gameObject.AddComponent<ViewPortCarGameReadyButton>();
		ready.m_ItemLabel = _Add<UILabel>(ready.gameObject, "ItemLabel");
		ready.m_TireCountLabel = _Add<UILabel>(ready.gameObject, "TireCountLabel");
		ready.m_NormalModeMsgLabel = _Add<UILabel>(ready.gameObject, "NormalMsg");
		ready.m_VersusModeMsgLabel1 = _Add<UILabel>(ready.gameObject, "VersusMsg1");
		ready.m_VersusModeMsgLabel2 = _Add<UILabel>(ready.gameObject, "VersusMsg2");
		ready.m_VersusModeBg = _Add<UISprite>(ready.gameObject, "VersusBg");

		GameObject rankRoot = _Child(viewPort, "ViewPortRank_Root");
		ViewPortRank viewPortRank = rankRoot.AddComponent<ViewPortRank>();
		viewPortRank.loadingMark = _Add<Loading>(rankRoot, "LoadingMark");
		viewPortRank.loadingMark.sprite = _Add<UISprite>(viewPortRank.loadingMark.gameObject, "LoadingSprite");
		_Add<UILabel>(viewPortRank.loadingMark.gameObject, "LoadingLabel");
		GameObject rankCamera = _Child(rankRoot, "RankCamera");
		GameObject rankList = _Child(rankCamera, "RankList");
		rankList.AddComponent<UIPanel>();
		rankList.AddComponent<UIDraggablePanel>();
		RankManager rankManager = rankList.AddComponent<RankManager>();
		rankManager.cam = rankCamera.AddComponent<Camera>();
		rankManager.viewPortCar = viewPortCar;
		rankManager.scrollBar = _Add<UIScrollBar>(rankRoot, "ScrollBar");
		rankManager.scrollBar.foreground = _Add<UISprite>(rankManager.scrollBar.gameObject, "Foreground");
		rankManager.rankCollider = _Add<BoxCollider>(rankRoot, "RankCollider");
		rankManager.viewPortPostion = _Child(rankRoot, "ViewPortPosition");
		_Child(rankManager.viewPortPostion, "ViewTopEdge");
		_Child(rankManager.viewPortPostion, "ViewBottomEdge");
		viewPortRank.rankManager = rankManager;

		// Tires and their recovery timer.
		TireBoard tireBoard = _Add<TireBoard>(panel, "TireBoard");
		tireBoard.sprite = new UISprite[6];
		for (int i = 0; i < 6; i++)
		{
			tireBoard.sprite[i] = _Add<UISprite>(tireBoard.gameObject, "Tire" + (i + 1));
		}
		tireBoard.timeLabel = _Add<UILabel>(tireBoard.gameObject, "TimeLabel");
		tireBoard.haveTireObject = _Child(tireBoard.gameObject, "HaveTire");
		tireBoard.viewPortCar = viewPortCar;
		_Button(tireBoard.gameObject, "BuyTire", tireBoard.gameObject, "OnBuyTire");
		viewPortCar.tireBoard = tireBoard;

		// The main menu: its buttons, their checkboxes (in eSelectMenu order), the return button.
		GameObject mainMenuPanel = _Child(panel, "MainMenuPanel");
		GameObject mainMenuObject = _Child(mainMenuPanel, "MainMenu");
		MainMenu mainMenu = mainMenuObject.AddComponent<MainMenu>();
		GameObject menuGroup = _Child(mainMenuObject, "Menu");
		mainMenu.checkBox = new UICheckbox[6];
		for (int i = 0; i < ms_MenuButtons.GetLength(0); i++)
		{
			UIButton button = _Button(menuGroup, ms_MenuButtons[i, 0], mainMenuObject, ms_MenuButtons[i, 1]);
			if (i < mainMenu.checkBox.Length)
			{
				UICheckbox check = button.gameObject.AddComponent<UICheckbox>();
				check.startsChecked = false;
				check.radioButtonRoot = menuGroup.transform;
				check.checkSprite = _Add<UISprite>(button.gameObject, "Checked");
				mainMenu.checkBox[i] = check;
			}
		}
		mainMenu.returnButton = _Button(mainMenuObject, "ReturnButton", null, "OnReturnButton");
		mainMenu.returnButton.GetComponent<UIButtonMessage>().target = mainMenu.returnButton.gameObject;
		mainMenu.returnButton.gameObject.AddComponent<ReturnButton>().mainMenu = mainMenu;
		mainMenu.returnSprite = _Add<UISprite>(mainMenu.returnButton.gameObject, "ReturnSprite");
		mainMenu.driverIcon = _Add<UISprite>(mainMenuObject, "DriverIcon");
		mainMenu.m_NewMarkShop = _Child(menuGroup.transform.Find("StoreButton").gameObject, "New");
		mainMenu.m_NewMarkMyCarHouse = _Child(menuGroup.transform.Find("MyCarButton").gameObject, "New");
		mainMenu.m_NewMarkDriver = _Child(menuGroup.transform.Find("CharacterButton").gameObject, "New");
		mainMenu.m_NewMarkMailBox = _Child(menuGroup.transform.Find("GiftButton").gameObject, "New");
		mainMenu.m_NewMarkInvite = _Child(menuGroup.transform.Find("InviteButton").gameObject, "New");
		mainMenu.viewPortCar = viewPortCar;
		mainMenu.viewPortRank = viewPortRank;
		mainMenu.titleMenu = titleMenu;
		mainMenu.moneyInfo = moneyInfo;
		mainMenu.tireBoard = tireBoard;
		mainMenu.viewPort = viewPort;
		titleMenu.mainMenu = mainMenu;
		viewPortCar.mainMenu = mainMenu;

		scene.SetActive(true);
		return mainMenu;
	}
}
