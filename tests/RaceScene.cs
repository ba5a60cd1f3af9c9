using UnityEngine;

/// <summary>
/// The objects of the race scene, "Game", as the scene holds them: the main camera, the road groups
/// (background, traffic, items, hurdles), the UI root with the countdown, the HUD objects that
/// Player.Init finds by name, the item buttons, the result, pause and tutorial panels. Everything is
/// built inactive and then activated, so every Awake runs with the fields already set, as when
/// Unity loads a scene.
/// </summary>
public static class RaceScene
{
	public class Objects
	{
		public CountDown countDown;
		public UISprite[] countSprites;
		public GameObject leftHandle;
		public GameObject rightHandle;
		public GameObject pauseButton;
		public GameObject continueButton;
		public GameObject cameraButton;
		public GameObject turboButton;
		public GameObject centerButton;
		public Result result;
		public TutorialManager tutorial;
	}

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

	static UIButtonMessage _Message(GameObject go, GameObject target, string functionName)
	{
		UIButtonMessage message = go.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = functionName;
		return message;
	}

	// A number drawn with digit sprites.
	static SortNumericSprite _Numeric(GameObject parent, string name)
	{
		SortNumericSprite numeric = _Add<SortNumericSprite>(parent, name);
		for (int i = 0; i < 6; i++)
		{
			_Add<UISprite>(numeric.gameObject, "Digit" + i);
		}
		return numeric;
	}

	// A steering handle: its sprite shows whether it is held.
	static GameObject _Handle(GameObject parent, string name)
	{
		UIImageButton handle = _Add<UIImageButton>(parent, name);
		handle.target = handle.gameObject.AddComponent<UISprite>();
		handle.normalSprite = name;
		handle.pressedSprite = name + "_Pressed";
		return handle.gameObject;
	}

	// An item button: the UIButton whose tween target is its main sprite, pressed with OnPressed.
	static T _ItemButton<T>(GameObject parent, string name) where T : ActiveItemButton
	{
		GameObject go = _Child(parent, name);
		T item = go.AddComponent<T>();
		UIButton button = _Add<UIButton>(go, name + "Button");
		button.tweenTarget = _Add<UISprite>(button.gameObject, name + "Sprite").gameObject;
		_Message(button.gameObject, go, "OnPressed");
		return item;
	}

	public static Objects Build()
	{
		Objects o = new Objects();
		GameObject scene = new GameObject("Game Scene");
		scene.SetActive(false);

		GameObject mainCamera = _Child(scene, "Main Camera");
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera>();
		mainCamera.AddComponent<CameraQuake>();

		// The road: the groups stay at the origin so local and world positions agree.
		_Child(scene, "BackgroundHandler").AddComponent<BackgroundHandler>();
		_Child(scene, "EnemyGroup").AddComponent<EnemyGroup>();
		_Child(scene, "ItemGroup").AddComponent<ItemGroup>();
		_Child(scene, "HurdleGroup").AddComponent<HurdleGroup>();

		GameObject uiRoot = _Child(scene, "UI Root");
		uiRoot.AddComponent<UIRoot>();
		GameObject uiCamera = _Child(uiRoot, "Camera");
		uiCamera.AddComponent<Camera>();
		uiCamera.AddComponent<UICamera>();
		GameObject panel = _Child(uiCamera, "Panel");
		panel.AddComponent<UIPanel>();

		GameObject popup = _Child(panel, "Popup");
		popup.tag = "Popup";

		// The countdown: four numbers, each under a parent whose tween calls NextCount at its end.
		GameObject countParent = _Child(panel, "CountDownRoot");
		o.countDown = _Add<CountDown>(countParent, "CountDown");
		o.countSprites = new UISprite[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject step = _Child(o.countDown.gameObject, "Step" + i);
			step.AddComponent<AudioSource>().clip = Resources.Load("Sound/count", typeof(AudioClip)) as AudioClip;
			TweenScale tween = step.AddComponent<TweenScale>();
			tween.duration = 0.5f;
			tween.eventReceiver = o.countDown.gameObject;
			tween.callWhenFinished = "NextCount";
			tween.enabled = false;
			o.countSprites[i] = _Add<UISprite>(step, "Count" + i);
		}

		// The HUD.
		GameObject hud = _Child(panel, "HUD");
		_Numeric(hud, "TxtFont");
		_Numeric(hud, "PTgold");
		_Numeric(hud, "PTTurboCount");
		_Numeric(hud, "PTRival");
		_Numeric(hud, "TxtSpeed");
		_Numeric(hud, "PTRivalRank");
		_Add<UICheckbox>(hud, "HUDEco");
		_Add<UICheckbox>(hud, "HUDSensor");
		_Add<UICheckbox>(hud, "HUDPow");

		GameObject pauseMenuObject = _Child(panel, "PauseMenu");
		PauseMenu pauseMenu = pauseMenuObject.AddComponent<PauseMenu>();
		UICheckbox pause = _Add<UICheckbox>(hud, "BTStop");
		_Message(pause.gameObject, pauseMenuObject, "OnPressedPauseButton");
		o.pauseButton = pause.gameObject;

		ChangeCamera changeCamera = _Add<ChangeCamera>(hud, "Camera_Checkbox");
		changeCamera.sprite = _Add<UISprite>(changeCamera.gameObject, "CameraSprite");
		_Message(changeCamera.gameObject, changeCamera.gameObject, "OnPressCamera");
		o.cameraButton = changeCamera.gameObject;

		o.leftHandle = _Handle(hud, "LeftHandle");
		o.rightHandle = _Handle(hud, "RightHandle");
		_Message(_Child(hud, "PTJumpButton"), null, "PressedJumpButton");
		_Add<UISprite>(_Child(hud, "GetItemIcon"), "ItemIcon");
		_Add<UILabel>(hud, "RivalNicknameLabel");
		_Add<UISprite>(hud, "DefaultRivalPhoto");
		_Add<UITexture>(hud, "RivalPhoto");

		o.turboButton = _ItemButton<BoosterItemButton>(hud, "BoosterItemButton").transform.GetChild(0).gameObject;
		CenterItemButton center = _ItemButton<CenterItemButton>(hud, "CenterItemButton");
		center.nosSprite = _Add<UISprite>(center.gameObject, "Nos");
		center.emergencySprite = _Add<UISprite>(center.gameObject, "Emergency");
		center.talkBox = _Add<UISprite>(center.gameObject, "TalkBox");
		center.directBuy = _Add<UILabel>(center.gameObject, "DirectBuy");
		center.itemCommet = _Add<UILabel>(center.gameObject, "ItemComment");
		o.centerButton = center.transform.GetChild(0).gameObject;

		OilLengthUI oilLength = _Add<OilLengthUI>(hud, "OilLengthUI");
		oilLength.carIcon = _Add<UISprite>(oilLength.gameObject, "CarIcon");
		oilLength.carIconW = _Add<UISprite>(oilLength.gameObject, "CarIconW");
		oilLength.endIconW = _Add<UISprite>(oilLength.gameObject, "EndIconW");
		oilLength.sideUI = _Add<UISprite>(oilLength.gameObject, "SideUI");

		CheckPointNumber checkPoint = _Add<CheckPointNumber>(panel, "CheckPointNumber");
		checkPoint.gameObject.AddComponent<Animation>().clip = Resources.Load("UI/checkpoint", typeof(AnimationClip)) as AnimationClip;
		checkPoint.numeric = _Numeric(checkPoint.gameObject, "CheckPointDigits");
		JewelCombo jewelCombo = _Add<JewelCombo>(panel, "JewelCombo");
		jewelCombo.numeric = _Numeric(jewelCombo.gameObject, "JewelDigits");
		ArrowAnim arrow = _Add<ArrowAnim>(hud, "ArrowAnim");
		_Add<UISprite>(arrow.gameObject, "Arrow0");
		_Add<UISprite>(arrow.gameObject, "Arrow1");

		SkillIconList skills = _Add<SkillIconList>(hud, "SkillIconList");
		skills.m_arrSkillIcon = new UISlider[3];
		skills.m_arrSkillEffect = new UISprite[3];
		skills.m_arrSkillBack = new UISprite[3];
		skills.m_arrDefaultSkillSound = new AudioSource[3];
		for (int i = 0; i < 3; i++)
		{
			UISlider icon = _Add<UISlider>(skills.gameObject, "SkillIcon" + i);
			_Add<UISprite>(icon.gameObject, "BGImage");
			_Add<UIFilledSprite>(icon.gameObject, "FGImage");
			skills.m_arrSkillIcon[i] = icon;
			skills.m_arrSkillEffect[i] = _Add<UISprite>(skills.gameObject, "SkillEffect" + i);
			skills.m_arrSkillBack[i] = _Add<UISprite>(skills.gameObject, "SkillBack" + i);
			skills.m_arrDefaultSkillSound[i] = _Add<AudioSource>(skills.gameObject, "SkillSound" + i);
		}

		InGameNumeric numeric = _Add<InGameNumeric>(panel, "InGameNumeric");
		numeric.inGameNemericUnit = Resources.Load("UI/Prefabs/InGame/InGameNumericUnit") as GameObject;
		ChaEffect chaEffect = _Add<ChaEffect>(panel, "ChaEffect");
		chaEffect.leftPrefab = Resources.Load("UI/Prefabs/InGame/ChaEffectLeft") as GameObject;
		chaEffect.rightPrefab = Resources.Load("UI/Prefabs/InGame/ChaEffectRight") as GameObject;

		Cutin cutin = _Add<Cutin>(panel, "Cutin");
		cutin.gameObject.AddComponent<Animation>();
		cutin.driverCutin = new UISprite[] { _Add<UISprite>(cutin.gameObject, "Driver") };
		cutin.cutinEffect = new UISprite[] { _Add<UISprite>(cutin.gameObject, "Effect0"), _Add<UISprite>(cutin.gameObject, "Effect1") };
		cutin.whiteEffect = _Add<UISprite>(cutin.gameObject, "White");

		UIManager uiManager = _Add<UIManager>(panel, "UIManager");
		uiManager.anchorList = new GameObject[] { hud };

		o.tutorial = _Add<TutorialManager>(panel, "TutorialManager");
		o.tutorial.gameObject.AddComponent<BoxCollider>();
		o.tutorial.gameObject.AddComponent<AudioSource>();
		o.tutorial.tutorialSprite = _Add<UISprite>(o.tutorial.gameObject, "TutorialSprite");
		o.tutorial.tutorialLabel = _Add<UILabel>(o.tutorial.gameObject, "TutorialLabel");

		// The result, its total screen, the pause panel and the result background.
		o.result = _Add<Result>(panel, "ResultDrive");
		o.result.gameObject.AddComponent<AudioSource>();
		o.result.lbCombo = _Add<UILabel>(o.result.gameObject, "Combo");
		o.result.lbCoin = _Add<UILabel>(o.result.gameObject, "Coin");
		o.result.lbMoveLength = _Add<UILabel>(o.result.gameObject, "MoveLength");
		o.result.lbCurrTotalScore = _Add<UILabel>(o.result.gameObject, "TotalScore");
		o.result.lbMyGold = _Add<UILabel>(o.result.gameObject, "MyGold");
		o.result.lbModeState = _Add<UILabel>(o.result.gameObject, "ModeState");
		o.result.lbFinalScoreState = _Add<UILabel>(o.result.gameObject, "FinalScoreState");
		o.result.m_CheckPointScore_Label = _Add<UILabel>(o.result.gameObject, "CheckPointScore");
		o.result.m_BoosterScore_Label = _Add<UILabel>(o.result.gameObject, "BoosterScore");
		o.result.m_ChaChaScore_Label = _Add<UILabel>(o.result.gameObject, "ChaChaScore");
		o.result.newRecordPrefab = Resources.Load("UI/Prefabs/InGame/NewRecord") as GameObject;
		o.result.m_returnTotal = _Child(panel, "ResultTotal");

		GameObject pausePanel = _Child(panel, "Pause");
		UIButton resume = _Add<UIButton>(pausePanel, "Continue");
		_Message(resume.gameObject, pauseMenuObject, "OnPressedContinuePlayButton");
		o.continueButton = resume.gameObject;
		_Add<UISprite>(panel, "ResultBackground");

		scene.SetActive(true);
		return o;
	}
}
