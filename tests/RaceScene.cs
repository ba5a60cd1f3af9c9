/*
 * Builds the race scene's object tree in code and returns the parts a test presses or reads. Build
 * is the only entry point. It makes one root, hangs the camera, the road groups and every UI
 * object under it through the statically imported SceneObjects helpers, and calls OpenScene last.
 * The three private helpers make the recurring widget shapes: a digit number, a steering handle
 * and an item button. Objects holds only references. Anything not kept in Objects is reached
 * through the tree by its name.
 */
using UnityEngine;
using static SceneObjects;

/// <summary>
/// The objects of the race scene, "Game", as the scene holds them: the main camera, the road groups
/// (background, traffic, items, hurdles), the UI root with the countdown, the HUD objects that
/// Player.Init finds by name, the item buttons, the result, pause and tutorial panels. Everything is
/// built inactive and then activated, so every Awake runs with the fields already set, as when
/// Unity loads a scene.
/// </summary>
public static class RaceScene
{
	/// <summary>
	/// The handles Build returns: countdown parts, the steering handles, the pressable buttons, and
	/// the result and tutorial components. The HUD numbers and the other panels are not kept here.
	/// </summary>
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

	// A number drawn with digit sprites.
	static SortNumericSprite _Numeric(GameObject parent, string name)
	{
		SortNumericSprite numeric = Add<SortNumericSprite>(parent, name);
		// Each number gets six child sprites, Digit0 to Digit5, whether it is a HUD number, the
		// check-point number or the jewel combo.
		for (int i = 0; i < 6; i++)
		{
			Add<UISprite>(numeric.gameObject, "Digit" + i);
		}
		return numeric;
	}

	// A steering handle: its sprite shows whether it is held.
	static GameObject _Handle(GameObject parent, string name)
	{
		UIImageButton handle = Add<UIImageButton>(parent, name);
		handle.target = handle.gameObject.AddComponent<UISprite>();
		// The sprite names come from the object's name, for example LeftHandle and
		// LeftHandle_Pressed. The target sprite sits on the handle's own object.
		handle.normalSprite = name;
		handle.pressedSprite = name + "_Pressed";
		return handle.gameObject;
	}

	// An item button: the UIButton whose tween target is its main sprite, pressed with OnPressed.
	static T _ItemButton<T>(GameObject parent, string name) where T : ActiveItemButton
	{
		GameObject go = Child(parent, name);
		// The item component sits on go, while the UIButton is a child that messages OnPressed
		// back to go. The button is created first, so transform.GetChild(0) later returns it, even
		// after callers add more children.
		T item = go.AddComponent<T>();
		UIButton button = Add<UIButton>(go, name + "Button");
		button.tweenTarget = Add<UISprite>(button.gameObject, name + "Sprite").gameObject;
		Message(button.gameObject, go, "OnPressed");
		return item;
	}

	public static Objects Build()
	{
		Objects o = new Objects();
		GameObject scene = new GameObject("Game Scene");
		scene.SetActive(false);

		GameObject mainCamera = Child(scene, "Main Camera");
		// The MainCamera tag is what Unity's Camera.main looks up.
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera>();
		mainCamera.AddComponent<CameraQuake>();

		// The road: the groups stay at the origin so local and world positions agree.
		Child(scene, "BackgroundHandler").AddComponent<BackgroundHandler>();
		Child(scene, "EnemyGroup").AddComponent<EnemyGroup>();
		Child(scene, "ItemGroup").AddComponent<ItemGroup>();
		Child(scene, "HurdleGroup").AddComponent<HurdleGroup>();

		GameObject panel = RootPanel(scene, true);

		// The countdown: four numbers, each under a parent whose tween calls NextCount at its end.
		GameObject countParent = Child(panel, "CountDownRoot");
		o.countDown = Add<CountDown>(countParent, "CountDown");
		o.countSprites = new UISprite[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject step = Child(o.countDown.gameObject, "Step" + i);
			// With the as-cast, a missing or mistyped resource leaves the clip null instead of
			// throwing.
			step.AddComponent<AudioSource>().clip = Resources.Load("Sound/count", typeof(AudioClip)) as AudioClip;
			TweenScale tween = step.AddComponent<TweenScale>();
			tween.duration = 0.5f;
			tween.eventReceiver = o.countDown.gameObject;
			tween.callWhenFinished = "NextCount";
			// Every step's tween starts disabled, so none plays on activation. At 0.5 s each, the
			// four steps take 2 s when run one after another.
			tween.enabled = false;
			o.countSprites[i] = Add<UISprite>(step, "Count" + i);
		}

		// The HUD.
		GameObject hud = Child(panel, "HUD");
		// These names are the keys the objects are found by, so they must keep their exact
		// spelling.
		_Numeric(hud, "TxtFont");
		_Numeric(hud, "PTgold");
		_Numeric(hud, "PTTurboCount");
		_Numeric(hud, "PTRival");
		_Numeric(hud, "TxtSpeed");
		_Numeric(hud, "PTRivalRank");
		Add<UICheckbox>(hud, "HUDEco");
		Add<UICheckbox>(hud, "HUDSensor");
		Add<UICheckbox>(hud, "HUDPow");

		GameObject pauseMenuObject = Child(panel, "PauseMenu");
		PauseMenu pauseMenu = pauseMenuObject.AddComponent<PauseMenu>();
		// The pause checkbox lives in the HUD but messages the PauseMenu object, which is created
		// just before it.
		UICheckbox pause = Add<UICheckbox>(hud, "BTStop");
		Message(pause.gameObject, pauseMenuObject, "OnPressedPauseButton");
		o.pauseButton = pause.gameObject;

		ChangeCamera changeCamera = Add<ChangeCamera>(hud, "Camera_Checkbox");
		changeCamera.sprite = Add<UISprite>(changeCamera.gameObject, "CameraSprite");
		// The checkbox messages its own object, so the press reaches the ChangeCamera component
		// beside it.
		Message(changeCamera.gameObject, changeCamera.gameObject, "OnPressCamera");
		o.cameraButton = changeCamera.gameObject;

		o.leftHandle = _Handle(hud, "LeftHandle");
		o.rightHandle = _Handle(hud, "RightHandle");
		Message(Child(hud, "PTJumpButton"), null, "PressedJumpButton");
		Add<UISprite>(Child(hud, "GetItemIcon"), "ItemIcon");
		Add<UILabel>(hud, "RivalNicknameLabel");
		Add<UISprite>(hud, "DefaultRivalPhoto");
		Add<UITexture>(hud, "RivalPhoto");

		// The returned object is the UIButton child, the one a test presses, not the object that
		// holds BoosterItemButton.
		o.turboButton = _ItemButton<BoosterItemButton>(hud, "BoosterItemButton").transform.GetChild(0).gameObject;
		CenterItemButton center = _ItemButton<CenterItemButton>(hud, "CenterItemButton");
		center.nosSprite = Add<UISprite>(center.gameObject, "Nos");
		center.emergencySprite = Add<UISprite>(center.gameObject, "Emergency");
		center.talkBox = Add<UISprite>(center.gameObject, "TalkBox");
		center.directBuy = Add<UILabel>(center.gameObject, "DirectBuy");
		center.itemCommet = Add<UILabel>(center.gameObject, "ItemComment");
		// The center button's extra sprites and labels are added after the button, so child 0 is
		// still the UIButton.
		o.centerButton = center.transform.GetChild(0).gameObject;

		OilLengthUI oilLength = Add<OilLengthUI>(hud, "OilLengthUI");
		oilLength.carIcon = Add<UISprite>(oilLength.gameObject, "CarIcon");
		oilLength.carIconW = Add<UISprite>(oilLength.gameObject, "CarIconW");
		oilLength.endIconW = Add<UISprite>(oilLength.gameObject, "EndIconW");
		oilLength.sideUI = Add<UISprite>(oilLength.gameObject, "SideUI");

		CheckPointNumber checkPoint = Add<CheckPointNumber>(panel, "CheckPointNumber");
		checkPoint.gameObject.AddComponent<Animation>().clip = Resources.Load("UI/checkpoint", typeof(AnimationClip)) as AnimationClip;
		checkPoint.numeric = _Numeric(checkPoint.gameObject, "CheckPointDigits");
		JewelCombo jewelCombo = Add<JewelCombo>(panel, "JewelCombo");
		jewelCombo.numeric = _Numeric(jewelCombo.gameObject, "JewelDigits");
		ArrowAnim arrow = Add<ArrowAnim>(hud, "ArrowAnim");
		Add<UISprite>(arrow.gameObject, "Arrow0");
		Add<UISprite>(arrow.gameObject, "Arrow1");

		SkillIconList skills = Add<SkillIconList>(hud, "SkillIconList");
		// The four arrays are sized together and filled in one loop, so index i in each of them
		// belongs to the same skill slot, from 0 to 2.
		skills.m_arrSkillIcon = new UISlider[3];
		skills.m_arrSkillEffect = new UISprite[3];
		skills.m_arrSkillBack = new UISprite[3];
		skills.m_arrDefaultSkillSound = new AudioSource[3];
		for (int i = 0; i < 3; i++)
		{
			UISlider icon = Add<UISlider>(skills.gameObject, "SkillIcon" + i);
			Add<UISprite>(icon.gameObject, "BGImage");
			Add<UIFilledSprite>(icon.gameObject, "FGImage");
			skills.m_arrSkillIcon[i] = icon;
			skills.m_arrSkillEffect[i] = Add<UISprite>(skills.gameObject, "SkillEffect" + i);
			skills.m_arrSkillBack[i] = Add<UISprite>(skills.gameObject, "SkillBack" + i);
			skills.m_arrDefaultSkillSound[i] = Add<AudioSource>(skills.gameObject, "SkillSound" + i);
		}

		InGameNumeric numeric = Add<InGameNumeric>(panel, "InGameNumeric");
		numeric.inGameNemericUnit = Resources.Load("UI/Prefabs/InGame/InGameNumericUnit") as GameObject;
		ChaEffect chaEffect = Add<ChaEffect>(panel, "ChaEffect");
		chaEffect.leftPrefab = Resources.Load("UI/Prefabs/InGame/ChaEffectLeft") as GameObject;
		chaEffect.rightPrefab = Resources.Load("UI/Prefabs/InGame/ChaEffectRight") as GameObject;

		Cutin cutin = Add<Cutin>(panel, "Cutin");
		cutin.gameObject.AddComponent<Animation>();
		cutin.driverCutin = new UISprite[] { Add<UISprite>(cutin.gameObject, "Driver") };
		cutin.cutinEffect = new UISprite[] { Add<UISprite>(cutin.gameObject, "Effect0"), Add<UISprite>(cutin.gameObject, "Effect1") };
		cutin.whiteEffect = Add<UISprite>(cutin.gameObject, "White");

		UIManager uiManager = Add<UIManager>(panel, "UIManager");
		// Only the HUD is listed as an anchor; the countdown, the result and the pause panel are
		// not.
		uiManager.anchorList = new GameObject[] { hud };

		o.tutorial = Add<TutorialManager>(panel, "TutorialManager");
		// NGUI routes touches through colliders, so without the BoxCollider the tutorial object
		// would get no presses.
		o.tutorial.gameObject.AddComponent<BoxCollider>();
		o.tutorial.gameObject.AddComponent<AudioSource>();
		o.tutorial.tutorialSprite = Add<UISprite>(o.tutorial.gameObject, "TutorialSprite");
		o.tutorial.tutorialLabel = Add<UILabel>(o.tutorial.gameObject, "TutorialLabel");

		// The result, its total screen, the pause panel and the result background.
		o.result = Add<Result>(panel, "ResultDrive");
		o.result.gameObject.AddComponent<AudioSource>();
		o.result.lbCombo = Add<UILabel>(o.result.gameObject, "Combo");
		o.result.lbCoin = Add<UILabel>(o.result.gameObject, "Coin");
		o.result.lbMoveLength = Add<UILabel>(o.result.gameObject, "MoveLength");
		o.result.lbCurrTotalScore = Add<UILabel>(o.result.gameObject, "TotalScore");
		o.result.lbMyGold = Add<UILabel>(o.result.gameObject, "MyGold");
		o.result.lbModeState = Add<UILabel>(o.result.gameObject, "ModeState");
		o.result.lbFinalScoreState = Add<UILabel>(o.result.gameObject, "FinalScoreState");
		o.result.m_CheckPointScore_Label = Add<UILabel>(o.result.gameObject, "CheckPointScore");
		o.result.m_BoosterScore_Label = Add<UILabel>(o.result.gameObject, "BoosterScore");
		o.result.m_ChaChaScore_Label = Add<UILabel>(o.result.gameObject, "ChaChaScore");
		o.result.newRecordPrefab = Resources.Load("UI/Prefabs/InGame/NewRecord") as GameObject;
		// The total screen is a sibling under the panel, not a child of the result object.
		o.result.m_returnTotal = Child(panel, "ResultTotal");

		GameObject pausePanel = Child(panel, "Pause");
		UIButton resume = Add<UIButton>(pausePanel, "Continue");
		// Continue messages the same PauseMenu object as the pause checkbox, so one component
		// takes both stopping and resuming.
		Message(resume.gameObject, pauseMenuObject, "OnPressedContinuePlayButton");
		o.continueButton = resume.gameObject;
		Add<UISprite>(panel, "ResultBackground");

		OpenScene(scene);
		return o;
	}
}
