using UnityEngine;
using static SceneObjects;

/// <summary>
/// The objects of the Lobby scene that the garage panel uses, as the scene holds them: the UI
/// root with its camera and panel, the object tagged Popup, the main menu, the title bar, the
/// money board, the tire board, the rank view port and the car view port. The garage panel
/// (UI/Prefabs/MyCarHouseMain) is made and wired as Generic_MainMenu does.
/// </summary>
public static class GarageScene
{
	public static MyCarHouseMain Build()
	{
		GameObject scene = new GameObject("Lobby Scene");
		scene.SetActive(false);

		GameObject panel = RootPanel(scene);

		// The main menu waits in its Process phase: the lobby's start is not the garage's job.
		MainMenu mainMenu = Add<MainMenu>(panel, "MainMenu");
		mainMenu.phase = PhaseComponent.ePhase.Process;
		mainMenu.menuButton = new UIButton[0];
		mainMenu.returnButton = Add<UIButton>(mainMenu.gameObject, "Return");
		mainMenu.returnSprite = Add<UISprite>(mainMenu.gameObject, "ReturnSprite");

		TitleMenu titleMenu = LobbyScene.BuildTitleMenu(panel);
		titleMenu.mainMenu = mainMenu;

		MoneyInfo moneyInfo = Add<MoneyInfo>(panel, "MoneyInfo");
		moneyInfo.label = new UILabel[] { Add<UILabel>(moneyInfo.gameObject, "Money_Label"), Add<UILabel>(moneyInfo.gameObject, "Trophy_Label") };
		moneyInfo.sprite = new UISprite[] { Add<UISprite>(moneyInfo.gameObject, "Money"), Add<UISprite>(moneyInfo.gameObject, "Trophy") };
		moneyInfo.btnGold = Add<UIButton>(moneyInfo.gameObject, "BuyGold");
		moneyInfo.btnTrophy = Add<UIButton>(moneyInfo.gameObject, "BuyTrophy");

		ViewPortRank viewPortRank = Add<ViewPortRank>(panel, "ViewPortRank");
		Add<Loading>(viewPortRank.gameObject, "LoadingMark");

		GameObject viewPortObject = Child(panel, "ViewPortCar");
		ViewPortCar viewPortCar = viewPortObject.AddComponent<ViewPortCar>();
		viewPortObject.AddComponent<AudioSource>();
		viewPortCar.viewPort = Add<UIViewport>(viewPortObject, "Viewport");
		viewPortCar.viewPortPos = new Transform[]
		{
			Child(viewPortObject, "Lobby_TopLeft").transform, Child(viewPortObject, "Lobby_BottomRight").transform,
			Child(viewPortObject, "MyCarRoom_TopLeft").transform, Child(viewPortObject, "MyCarRoom_BottomRight").transform,
		};
		viewPortCar.viewPortCamera = Child(viewPortObject, "ViewPortCamera");
		viewPortCar.viewPortCamera.AddComponent<Camera>();
		viewPortCar.panel = Add<UIPanel>(viewPortCar.viewPortCamera, "CarPanel");
		viewPortCar.lockSprite = Child(viewPortObject, "Lock");
		viewPortCar.classText = Add<UILabel>(viewPortObject, "ClassText");
		viewPortCar.classText_biggerTxt = Add<UILabel>(viewPortObject, "ClassBigText");
		viewPortCar.startButtonSprite = Add<UISprite>(viewPortObject, "StartSprite");
		viewPortCar.mainMenu = mainMenu;
		viewPortCar.gameStartButton = Add<UIButton>(viewPortObject, "Ready");
		ViewPortCarGameReadyButton ready = viewPortCar.gameStartButton.gameObject.AddComponent<ViewPortCarGameReadyButton>();
		ready.m_ItemLabel = Add<UILabel>(ready.gameObject, "Item");
		ready.m_TireCountLabel = Add<UILabel>(ready.gameObject, "TireCount");
		ready.m_NormalModeMsgLabel = Add<UILabel>(ready.gameObject, "NormalMsg");
		ready.m_VersusModeMsgLabel1 = Add<UILabel>(ready.gameObject, "VersusMsg1");
		ready.m_VersusModeMsgLabel2 = Add<UILabel>(ready.gameObject, "VersusMsg2");
		ready.m_VersusModeBg = Add<UISprite>(ready.gameObject, "VersusBg");

		TireBoard tireBoard = Add<TireBoard>(panel, "TireBoard");
		tireBoard.sprite = new UISprite[6];
		for (int i = 0; i < 6; ++i)
		{
			tireBoard.sprite[i] = Add<UISprite>(tireBoard.gameObject, "Tire_" + (i + 1));
		}
		tireBoard.timeLabel = Add<UILabel>(tireBoard.gameObject, "Time");
		tireBoard.viewPortCar = viewPortCar;
		viewPortCar.tireBoard = tireBoard;

		// Generic_MainMenu.Create: the panel is a sibling of the main menu, kept hidden.
		GameObject garageObject = (GameObject)Object.Instantiate(Resources.Load("UI/Prefabs/MyCarHouseMain"));
		garageObject.name = "MyCarHouseMain";
		garageObject.transform.parent = panel.transform;
		NGUITools.SetActive(garageObject, false);

		OpenScene(scene);

		// Generic_MainMenu.SettingMyCarHouseMain
		MyCarHouseMain garage = garageObject.GetComponent<MyCarHouseMain>();
		garage.viewPortCar = viewPortCar;
		garage.viewPortRank = viewPortRank;
		garage.titleMenu = titleMenu;
		garage.moneyInfo = moneyInfo;
		garage.tireBoard = tireBoard;
		garage.mainMenu = mainMenu;
		mainMenu.viewPortCar = viewPortCar;
		mainMenu.viewPortRank = viewPortRank;
		mainMenu.titleMenu = titleMenu;
		mainMenu.moneyInfo = moneyInfo;
		mainMenu.tireBoard = tireBoard;
		mainMenu.myCarRoom = garage;
		return garage;
	}

	// Generic_MainMenu.VisibleMenu: the panel comes on and is told to show itself.
	public static void Open(MyCarHouseMain garage)
	{
		NGUITools.SetActiveSelf(garage.gameObject, true);
		garage.gameObject.SendMessage("Visible", true, SendMessageOptions.DontRequireReceiver);
	}
}
