using UnityEngine;

/// <summary>
/// The objects of the Lobby scene that the garage panel uses, as the scene holds them: the UI
/// root with its camera and panel, the object tagged Popup, the main menu, the title bar, the
/// money board, the tire board, the rank view port and the car view port. The garage panel
/// (UI/Prefabs/MyCarHouseMain) is made and wired as Generic_MainMenu does.
/// </summary>
public static class GarageScene
{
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

	static UILabel _Label(GameObject parent, string name, bool localize)
	{
		UILabel label = _Add<UILabel>(parent, name);
		if (localize)
		{
			label.gameObject.AddComponent<UILocalize>();
		}
		return label;
	}

	public static MyCarHouseMain Build()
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

		// The main menu waits in its Process phase: the lobby's start is not the garage's job.
		MainMenu mainMenu = _Add<MainMenu>(panel, "MainMenu");
		mainMenu.phase = PhaseComponent.ePhase.Process;
		mainMenu.menuButton = new UIButton[0];
		mainMenu.returnButton = _Add<UIButton>(mainMenu.gameObject, "Return");
		mainMenu.returnSprite = _Add<UISprite>(mainMenu.gameObject, "ReturnSprite");

		TitleMenu titleMenu = _Add<TitleMenu>(panel, "TitleMenu");
		titleMenu.label = titleMenu.gameObject.AddComponent<LocalizePool>();
		_Label(titleMenu.gameObject, "Title_Label", true);
		_Label(titleMenu.gameObject, "Comment_Label", true);
		titleMenu.clockSprite = _Add<UISprite>(titleMenu.gameObject, "Clock");
		titleMenu.mainMenu = mainMenu;

		MoneyInfo moneyInfo = _Add<MoneyInfo>(panel, "MoneyInfo");
		moneyInfo.label = new UILabel[] { _Label(moneyInfo.gameObject, "Money_Label", false), _Label(moneyInfo.gameObject, "Trophy_Label", false) };
		moneyInfo.sprite = new UISprite[] { _Add<UISprite>(moneyInfo.gameObject, "Money"), _Add<UISprite>(moneyInfo.gameObject, "Trophy") };
		moneyInfo.btnGold = _Add<UIButton>(moneyInfo.gameObject, "BuyGold");
		moneyInfo.btnTrophy = _Add<UIButton>(moneyInfo.gameObject, "BuyTrophy");

		ViewPortRank viewPortRank = _Add<ViewPortRank>(panel, "ViewPortRank");
		_Add<Loading>(viewPortRank.gameObject, "LoadingMark");

		GameObject viewPortObject = _Child(panel, "ViewPortCar");
		ViewPortCar viewPortCar = viewPortObject.AddComponent<ViewPortCar>();
		viewPortObject.AddComponent<AudioSource>();
		viewPortCar.viewPort = _Add<UIViewport>(viewPortObject, "Viewport");
		viewPortCar.viewPortPos = new Transform[]
		{
			_Child(viewPortObject, "Lobby_TopLeft").transform, _Child(viewPortObject, "Lobby_BottomRight").transform,
			_Child(viewPortObject, "MyCarRoom_TopLeft").transform, _Child(viewPortObject, "MyCarRoom_BottomRight").transform,
		};
		viewPortCar.viewPortCamera = _Child(viewPortObject, "ViewPortCamera");
		viewPortCar.viewPortCamera.AddComponent<Camera>();
		viewPortCar.panel = _Add<UIPanel>(viewPortCar.viewPortCamera, "CarPanel");
		viewPortCar.lockSprite = _Child(viewPortObject, "Lock");
		viewPortCar.classText = _Label(viewPortObject, "ClassText", false);
		viewPortCar.classText_biggerTxt = _Label(viewPortObject, "ClassBigText", false);
		viewPortCar.startButtonSprite = _Add<UISprite>(viewPortObject, "StartSprite");
		viewPortCar.mainMenu = mainMenu;
		viewPortCar.gameStartButton = _Add<UIButton>(viewPortObject, "Ready");
		ViewPortCarGameReadyButton ready = viewPortCar.gameStartButton.gameObject.AddComponent<ViewPortCarGameReadyButton>();
		ready.m_ItemLabel = _Label(ready.gameObject, "Item", false);
		ready.m_TireCountLabel = _Label(ready.gameObject, "TireCount", false);
		ready.m_NormalModeMsgLabel = _Label(ready.gameObject, "NormalMsg", false);
		ready.m_VersusModeMsgLabel1 = _Label(ready.gameObject, "VersusMsg1", false);
		ready.m_VersusModeMsgLabel2 = _Label(ready.gameObject, "VersusMsg2", false);
		ready.m_VersusModeBg = _Add<UISprite>(ready.gameObject, "VersusBg");

		TireBoard tireBoard = _Add<TireBoard>(panel, "TireBoard");
		tireBoard.sprite = new UISprite[6];
		for (int i = 0; i < 6; ++i)
		{
			tireBoard.sprite[i] = _Add<UISprite>(tireBoard.gameObject, "Tire_" + (i + 1));
		}
		tireBoard.timeLabel = _Label(tireBoard.gameObject, "Time", false);
		tireBoard.viewPortCar = viewPortCar;
		viewPortCar.tireBoard = tireBoard;

		// Generic_MainMenu.Create: the panel is a sibling of the main menu, kept hidden.
		GameObject garageObject = (GameObject)Object.Instantiate(Resources.Load("UI/Prefabs/MyCarHouseMain"));
		garageObject.name = "MyCarHouseMain";
		garageObject.transform.parent = panel.transform;
		NGUITools.SetActive(garageObject, false);

		scene.SetActive(true);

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
