using UnityEngine;

/// <summary>
/// What the modes jobs need of the game: the title's sign-in to the lobby (as StartTests does it),
/// then the few lobby objects a job uses, named and wired as the Lobby scene holds them. The lobby's
/// own scene builder lives with the lobby jobs; this is only the part these jobs reach.
/// </summary>
public static class ModesScene
{
	public static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
		}
		return go;
	}

	public static T Add<T>(GameObject parent, string name) where T : Component
	{
		return Child(parent, name).AddComponent<T>();
	}

	// Signs in on the title as a player does and waits for the Lobby level; the data the title
	// loads (user, cars, event data, grand prix, dummy users, ranks) stays in the game's singletons.
	public static void SignIn()
	{
		Title title = TitleScene.Build();
		Xunit.Assert.True(EngineHost.RunUntil(() => title.m_SocialLoginButton.gameObject.activeInHierarchy, 100000), "no sign-in button");
		EngineHost.Press(title.m_SocialLoginButton.gameObject);
		Xunit.Assert.True(EngineHost.RunUntil(() => EngineHost.loadedLevel == "Lobby", 100000), "the lobby did not load");
	}

	// The lobby's UI root: the camera panel with the object tagged Popup, the parent of every popup.
	public static GameObject Lobby()
	{
		GameObject root = Child(null, "UI Root");
		root.AddComponent<UIRoot>();
		GameObject cameraObject = Child(root, "Camera");
		cameraObject.AddComponent<Camera>();
		GameObject panel = Child(cameraObject, "Panel");
		panel.AddComponent<UIPanel>();
		GameObject popup = Child(panel, "Popup");
		popup.tag = "Popup";
		return panel;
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
}
