using UnityEngine;
using Xunit;
using static SceneObjects;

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

	/// <summary>
	/// The TireBoard on tireObject with its six tire sprites "Tire_1".."Tire_6" and its "Time_Label"
	/// (the modes' scene builds it alike).
	/// </summary>
	public static TireBoard BuildTireBoard(GameObject tireObject)
	{
		TireBoard tireBoard = tireObject.AddComponent<TireBoard>();
		tireBoard.sprite = new UISprite[6];
		for (int i = 0; i < 6; ++i)
		{
			tireBoard.sprite[i] = Add<UISprite>(tireObject, "Tire_" + (i + 1));
		}
		tireBoard.timeLabel = Add<UILabel>(tireObject, "Time_Label");
		return tireBoard;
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

		scene.panel = RootPanel(root);

		// The main menu does not start here (see above); the panels call it for the option button
		// and the driver icon.
		GameObject menuObject = new GameObject("MainMenu");
		menuObject.SetActive(false);
		menuObject.transform.parent = scene.panel.transform;
		scene.mainMenu = menuObject.AddComponent<MainMenu>();
		scene.mainMenu.driverIcon = Add<UISprite>(menuObject, "DriverIcon");

		GameObject titleObject = Child(scene.panel, "TitleMenu");
		titleObject.AddComponent<LocalizePool>();
		scene.titleMenu = titleObject.AddComponent<TitleMenu>();
		scene.titleMenu.mainMenu = scene.mainMenu;
		LocalizedLabel(titleObject, "Title_Label");
		LocalizedLabel(titleObject, "Comment_Label");
		scene.titleMenu.clockSprite = Add<UISprite>(titleObject, "Clock");

		GameObject moneyObject = Child(scene.panel, "MoneyInfo");
		scene.moneyInfo = moneyObject.AddComponent<MoneyInfo>();
		scene.moneyInfo.label = new UILabel[] { Add<UILabel>(moneyObject, "Money_Label"), Add<UILabel>(moneyObject, "Trophy_Label") };
		scene.moneyInfo.sprite = new UISprite[] { Add<UISprite>(moneyObject, "Money"), Add<UISprite>(moneyObject, "Trophy") };
		scene.moneyInfo.btnGold = Button(moneyObject, "BuyGold", moneyObject, "OnBuyGold");
		scene.moneyInfo.btnTrophy = Button(moneyObject, "BuyTrophy", moneyObject, "OnBuyTrophy");

		GameObject tireObject = Child(scene.panel, "TireBoard");
		scene.tireBoard = BuildTireBoard(tireObject);
		scene.tireBoard.haveTireObject = Child(tireObject, "HaveTire");

		GameObject carObject = Child(scene.panel, "ViewPortCar");
		carObject.AddComponent<AudioSource>();
		ViewPortCar car = carObject.AddComponent<ViewPortCar>();
		scene.viewPortCar = car;
		scene.tireBoard.viewPortCar = car;
		car.tireBoard = scene.tireBoard;
		car.mainMenu = scene.mainMenu;
		car.viewPort = Add<UIViewport>(carObject, "ViewPort");
		car.viewPortPos = new Transform[]
		{
			Child(carObject, "Lobby_TopLeft").transform, Child(carObject, "Lobby_BottomRight").transform,
			Child(carObject, "MyCarRoom_TopLeft").transform, Child(carObject, "MyCarRoom_BottomRight").transform,
		};
		car.viewPortCamera = Child(carObject, "ViewPortCamera");
		car.panel = Add<UIPanel>(car.viewPortCamera, "CarPanel");
		car.lockSprite = Child(carObject, "Lock");
		car.classText = Add<UILabel>(carObject, "Class_Label");
		car.classText_biggerTxt = Add<UILabel>(carObject, "ClassBig_Label");
		car.label = new UILabel[]
		{
			Add<UILabel>(carObject, "TireCount_Label"), Add<UILabel>(carObject, "XMark_Label"), Add<UILabel>(carObject, "ItemName_Label"),
			Add<UILabel>(carObject, "VersusName_Label"), Add<UILabel>(carObject, "VersusMessage_Label"),
		};
		Button(carObject, "BuyTire", carObject, "BuyTire");
		car.gameStartButton = Button(carObject, "GameStart", carObject, "OnStart");
		car.startButtonSprite = Add<UISprite>(car.gameStartButton.gameObject, "StartSprite");
		ViewPortCarGameReadyButton ready = car.gameStartButton.gameObject.AddComponent<ViewPortCarGameReadyButton>();
		ready.m_ItemLabel = Add<UILabel>(car.gameStartButton.gameObject, "Item_Label");
		ready.m_TireCountLabel = Add<UILabel>(car.gameStartButton.gameObject, "TireCount_Label");
		ready.m_NormalModeMsgLabel = Add<UILabel>(car.gameStartButton.gameObject, "Normal_Label");
		ready.m_VersusModeMsgLabel1 = Add<UILabel>(car.gameStartButton.gameObject, "Versus1_Label");
		ready.m_VersusModeMsgLabel2 = Add<UILabel>(car.gameStartButton.gameObject, "Versus2_Label");
		ready.m_VersusModeBg = Add<UISprite>(car.gameStartButton.gameObject, "VersusBg");

		GameObject rankObject = Child(scene.panel, "ViewPortRank");
		scene.viewPortRank = rankObject.AddComponent<ViewPortRank>();
		GameObject managerObject = Child(rankObject, "RankManager");
		managerObject.AddComponent<UIPanel>();
		managerObject.AddComponent<UIDraggablePanel>();
		scene.viewPortRank.rankManager = managerObject.AddComponent<RankManager>();
		UIScrollBar scrollBar = Add<UIScrollBar>(rankObject, "ScrollBar");
		scrollBar.foreground = Add<UISprite>(scrollBar.gameObject, "Foreground");
		scene.viewPortRank.rankManager.scrollBar = scrollBar;
		Add<Loading>(rankObject, "LoadingMark").sprite = Add<UISprite>(rankObject, "LoadingSprite");

		OpenScene(root);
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
		Add<UILabel>(garageObject, "ItemName_Label");
		Add<UILabel>(garageObject, "TireCount_Label");
		MyCarHouseMain garage = garageObject.AddComponent<MyCarHouseMain>();
		garage.viewPortCar = viewPortCar;
		garage.viewPortRank = viewPortRank;
		garage.titleMenu = titleMenu;
		garage.moneyInfo = moneyInfo;
		garage.tireBoard = tireBoard;
		garage.mainMenu = mainMenu;
		garage.tuneMax = new TuneMax[0];
		garage.saleMark = Child(garageObject, "SaleMark");
		garage.saleMark.AddComponent<MyCarHouseSaleMark>();
		garage.tradeCarBtn = Add<UIImageButton>(garageObject, "TradeCar");
		garage.eventCarBtn = Add<UIImageButton>(garageObject, "EventCar");
		Message(garage.eventCarBtn.gameObject, garageObject, "OnEventCarList");
		garage.newMark = Add<UISprite>(garageObject, "NewMark");
		garage.classUpGuide = Add<ClassUpGuide>(garageObject, "ClassUpGuide");
		garage.classUpGuide.sprite = new UISprite[0];
		garage.classUpGuide.goodCarLabel = Add<UILabel>(garage.classUpGuide.gameObject, "GoodCar_Label");
		garage.m_premiumMent = Child(garageObject, "PremiumMent");
		garage.m_LeftTouchMent = Child(garageObject, "LeftTouchMent");
		garage.slider = new UISlider[4];
		garage.nextSlider = new UISlider[4];
		for (int i = 0; i < 4; ++i)
		{
			garage.slider[i] = Add<UISlider>(garageObject, "Gauge_" + i);
			garage.nextSlider[i] = Add<UISlider>(garageObject, "NextGauge_" + i);
		}
		garage.leftArrowButton = Add<UIButton>(garageObject, "LeftArrow");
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
