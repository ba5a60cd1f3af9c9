using UnityEngine;
using Xunit;

/// <summary>
/// The part of the "Lobby" scene that the shop and the driver screen use, reached by the title's
/// sign-in: the UI root with its panel, the object tagged Popup, the title bar, the money and tire
/// boards, the car view and the rank view. The main menu's own start (Create, Init) clones every
/// lobby panel; here it stays on an inactive object, and a panel is cloned, wired and opened as its
/// SettingShop/SettingDriver and VisibleMenu do.
/// </summary>
public class ShopScene
{
	public MainMenu mainMenu;
	public TitleMenu titleMenu;
	public MoneyInfo moneyInfo;
	public TireBoard tireBoard;
	public ViewPortCar viewPortCar;
	public ViewPortRank viewPortRank;
	public GameObject panel;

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

	static void _LocalizedLabel(GameObject parent, string name)
	{
		_Add<UILabel>(parent, name).gameObject.AddComponent<UILocalize>();
	}

	/// <summary>Signs in on the title as a player does and builds the lobby part.</summary>
	public static ShopScene SignInAndBuild()
	{
		Title title = TitleScene.Build();
		Assert.True(EngineHost.RunUntil(() => title.m_SocialLoginButton.gameObject.activeInHierarchy, 3000));
		EngineHost.Press(title.m_SocialLoginButton.gameObject);
		Assert.True(EngineHost.RunUntil(() => EngineHost.loadedLevel == "Lobby", 3000));
		EngineHost.Frame();
		return Build();
	}

	static ShopScene Build()
	{
		ShopScene scene = new ShopScene();
		GameObject root = new GameObject("Lobby Scene");
		root.SetActive(false);

		GameObject uiRoot = _Child(root, "UI Root");
		uiRoot.AddComponent<UIRoot>();
		GameObject cameraObject = _Child(uiRoot, "Camera");
		cameraObject.AddComponent<Camera>();
		scene.panel = _Child(cameraObject, "Panel");
		scene.panel.AddComponent<UIPanel>();
		_Child(scene.panel, "Popup").tag = "Popup";

		// The main menu does not start here (see above); the panels call it for the option button
		// and the driver icon.
		GameObject menuObject = new GameObject("MainMenu");
		menuObject.SetActive(false);
		menuObject.transform.parent = scene.panel.transform;
		scene.mainMenu = menuObject.AddComponent<MainMenu>();
		scene.mainMenu.driverIcon = _Add<UISprite>(menuObject, "DriverIcon");

		GameObject titleObject = _Child(scene.panel, "TitleMenu");
		titleObject.AddComponent<LocalizePool>();
		scene.titleMenu = titleObject.AddComponent<TitleMenu>();
		scene.titleMenu.mainMenu = scene.mainMenu;
		_LocalizedLabel(titleObject, "Title_Label");
		_LocalizedLabel(titleObject, "Comment_Label");
		scene.titleMenu.clockSprite = _Add<UISprite>(titleObject, "Clock");

		GameObject moneyObject = _Child(scene.panel, "MoneyInfo");
		scene.moneyInfo = moneyObject.AddComponent<MoneyInfo>();
		scene.moneyInfo.label = new UILabel[] { _Add<UILabel>(moneyObject, "Money_Label"), _Add<UILabel>(moneyObject, "Trophy_Label") };
		scene.moneyInfo.sprite = new UISprite[] { _Add<UISprite>(moneyObject, "Money"), _Add<UISprite>(moneyObject, "Trophy") };
		scene.moneyInfo.btnGold = _Button(moneyObject, "BuyGold", moneyObject, "OnBuyGold");
		scene.moneyInfo.btnTrophy = _Button(moneyObject, "BuyTrophy", moneyObject, "OnBuyTrophy");

		GameObject tireObject = _Child(scene.panel, "TireBoard");
		scene.tireBoard = tireObject.AddComponent<TireBoard>();
		scene.tireBoard.sprite = new UISprite[6];
		for (int i = 0; i < 6; ++i)
		{
			scene.tireBoard.sprite[i] = _Add<UISprite>(tireObject, "Tire_" + (i + 1));
		}
		scene.tireBoard.timeLabel = _Add<UILabel>(tireObject, "Time_Label");
		scene.tireBoard.haveTireObject = _Child(tireObject, "HaveTire");

		GameObject carObject = _Child(scene.panel, "ViewPortCar");
		carObject.AddComponent<AudioSource>();
		ViewPortCar car = carObject.AddComponent<ViewPortCar>();
		scene.viewPortCar = car;
		scene.tireBoard.viewPortCar = car;
		car.tireBoard = scene.tireBoard;
		car.mainMenu = scene.mainMenu;
		car.viewPort = _Add<UIViewport>(carObject, "ViewPort");
		car.viewPortPos = new Transform[]
		{
			_Child(carObject, "Lobby_TopLeft").transform, _Child(carObject, "Lobby_BottomRight").transform,
			_Child(carObject, "MyCarRoom_TopLeft").transform, _Child(carObject, "MyCarRoom_BottomRight").transform,
		};
		car.viewPortCamera = _Child(carObject, "ViewPortCamera");
		car.panel = _Add<UIPanel>(car.viewPortCamera, "CarPanel");
		car.lockSprite = _Child(carObject, "Lock");
		car.classText = _Add<UILabel>(carObject, "Class_Label");
		car.classText_biggerTxt = _Add<UILabel>(carObject, "ClassBig_Label");
		car.label = new UILabel[]
		{
			_Add<UILabel>(carObject, "TireCount_Label"), _Add<UILabel>(carObject, "XMark_Label"), _Add<UILabel>(carObject, "ItemName_Label"),
			_Add<UILabel>(carObject, "VersusName_Label"), _Add<UILabel>(carObject, "VersusMessage_Label"),
		};
		_Button(carObject, "BuyTire", carObject, "BuyTire");
		car.gameStartButton = _Button(carObject, "GameStart", carObject, "OnStart");
		car.startButtonSprite = _Add<UISprite>(car.gameStartButton.gameObject, "StartSprite");
		ViewPortCarGameReadyButton ready = car.gameStartButton.gameObject.AddComponent<ViewPortCarGameReadyButton>();
		ready.m_ItemLabel = _Add<UILabel>(car.gameStartButton.gameObject, "Item_Label");
		ready.m_TireCountLabel = _Add<UILabel>(car.gameStartButton.gameObject, "TireCount_Label");
		ready.m_NormalModeMsgLabel = _Add<UILabel>(car.gameStartButton.gameObject, "Normal_Label");
		ready.m_VersusModeMsgLabel1 = _Add<UILabel>(car.gameStartButton.gameObject, "Versus1_Label");
		ready.m_VersusModeMsgLabel2 = _Add<UILabel>(car.gameStartButton.gameObject, "Versus2_Label");
		ready.m_VersusModeBg = _Add<UISprite>(car.gameStartButton.gameObject, "VersusBg");

		GameObject rankObject = _Child(scene.panel, "ViewPortRank");
		scene.viewPortRank = rankObject.AddComponent<ViewPortRank>();
		GameObject managerObject = _Child(rankObject, "RankManager");
		managerObject.AddComponent<UIPanel>();
		managerObject.AddComponent<UIDraggablePanel>();
		scene.viewPortRank.rankManager = managerObject.AddComponent<RankManager>();
		UIScrollBar scrollBar = _Add<UIScrollBar>(rankObject, "ScrollBar");
		scrollBar.foreground = _Add<UISprite>(scrollBar.gameObject, "Foreground");
		scene.viewPortRank.rankManager.scrollBar = scrollBar;
		_Add<Loading>(rankObject, "LoadingMark").sprite = _Add<UISprite>(rankObject, "LoadingSprite");

		root.SetActive(true);
		return scene;
	}

	// As MainMenu.Create clones a panel beside itself and Setting* hides it again.
	GameObject _ClonePanel(string path)
	{
		GameObject prefab = (GameObject)Resources.Load(path);
		GameObject copy = (GameObject)Object.Instantiate(prefab);
		copy.transform.parent = panel.transform;
		copy.transform.localScale = Vector3.one;
		copy.transform.localPosition = Vector3.zero;
		copy.name = prefab.name;
		NGUITools.SetActive(copy, false);
		return copy;
	}

	/// <summary>The Store tab: SettingShop's wiring, then VisibleMenu's show.</summary>
	public ShopMain OpenShop()
	{
		GameObject shopObject = _ClonePanel("UI/Prefabs/ShopMain");
		ShopMain shop = shopObject.GetComponent<ShopMain>();
		shop.viewPortCar = viewPortCar;
		shop.moneyInfo = moneyInfo;
		shop.mainMenu = mainMenu;
		shop.titleMenu = titleMenu;
		shop.tireBoard = tireBoard;
		NGUITools.SetActiveSelf(shopObject, true);
		shopObject.SendMessage("Visible", true, SendMessageOptions.DontRequireReceiver);
		return shop;
	}

	/// <summary>
	/// The garage's part that its event-car button and the event sale use (the garage panel itself
	/// is the garage's own): the object named MyCarHouseMain with the fields its Awake and Update
	/// read, wired as SettingMyCarHouseMain does.
	/// </summary>
	public MyCarHouseMain BuildGarage()
	{
		GameObject garageObject = new GameObject("MyCarHouseMain");
		garageObject.SetActive(false);
		garageObject.transform.parent = panel.transform;
		garageObject.AddComponent<LocalizePool>();
		_Add<UILabel>(garageObject, "ItemName_Label");
		_Add<UILabel>(garageObject, "TireCount_Label");
		MyCarHouseMain garage = garageObject.AddComponent<MyCarHouseMain>();
		garage.viewPortCar = viewPortCar;
		garage.viewPortRank = viewPortRank;
		garage.titleMenu = titleMenu;
		garage.moneyInfo = moneyInfo;
		garage.tireBoard = tireBoard;
		garage.mainMenu = mainMenu;
		garage.tuneMax = new TuneMax[0];
		garage.saleMark = _Child(garageObject, "SaleMark");
		garage.saleMark.AddComponent<MyCarHouseSaleMark>();
		garage.tradeCarBtn = _Add<UIImageButton>(garageObject, "TradeCar");
		garage.eventCarBtn = _Add<UIImageButton>(garageObject, "EventCar");
		UIButtonMessage message = garage.eventCarBtn.gameObject.AddComponent<UIButtonMessage>();
		message.target = garageObject;
		message.functionName = "OnEventCarList";
		garage.newMark = _Add<UISprite>(garageObject, "NewMark");
		garage.classUpGuide = _Add<ClassUpGuide>(garageObject, "ClassUpGuide");
		garage.classUpGuide.sprite = new UISprite[0];
		garage.classUpGuide.goodCarLabel = _Add<UILabel>(garage.classUpGuide.gameObject, "GoodCar_Label");
		garage.m_premiumMent = _Child(garageObject, "PremiumMent");
		garage.m_LeftTouchMent = _Child(garageObject, "LeftTouchMent");
		garage.slider = new UISlider[4];
		garage.nextSlider = new UISlider[4];
		for (int i = 0; i < 4; ++i)
		{
			garage.slider[i] = _Add<UISlider>(garageObject, "Gauge_" + i);
			garage.nextSlider[i] = _Add<UISlider>(garageObject, "NextGauge_" + i);
		}
		garage.leftArrowButton = _Add<UIButton>(garageObject, "LeftArrow");
		garage.leftArrowButton.gameObject.SetActive(false);
		garageObject.SetActive(true);
		return garage;
	}

	/// <summary>The Character tab: SettingDriver's wiring, then VisibleMenu's show.</summary>
	public DriverMain OpenDrivers()
	{
		GameObject driverObject = _ClonePanel("UI/Prefabs/DriverMain");
		DriverMain driverMain = driverObject.GetComponent<DriverMain>();
		driverMain.viewPortCar = viewPortCar;
		driverMain.viewPortRank = viewPortRank;
		driverMain.moneyInfo = moneyInfo;
		driverMain.mainMenu = mainMenu;
		driverMain.titleMenu = titleMenu;
		driverMain.tireBoard = tireBoard;
		NGUITools.SetActiveSelf(driverObject, true);
		driverObject.SendMessage("Visible", true, SendMessageOptions.DontRequireReceiver);
		return driverMain;
	}
}
