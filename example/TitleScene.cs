using UnityEngine;

/// <summary>
/// The objects of the first scene, "Title", as the scene holds them: the UI root with its camera
/// and panel, the Logo phase that hands over to the Title object, the object tagged Popup, and
/// the StartupGameObject. Everything is built inactive and then activated, so every Awake runs
/// with the fields already set, as when Unity loads a scene.
/// </summary>
public static class TitleScene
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

	static UIButton _Button(GameObject parent, string name, GameObject target, string functionName)
	{
		UIButton button = _Add<UIButton>(parent, name);
		UIButtonMessage message = button.gameObject.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = functionName;
		_Add<UILabel>(button.gameObject, name + "Label");
		return button;
	}

	public static Title Build()
	{
		GameObject scene = new GameObject("Title Scene");
		scene.SetActive(false);

		GameObject startup = _Child(scene, "StartupGameObject");
		startup.AddComponent<StartupGameObject>();

		GameObject uiRoot = _Child(scene, "UI Root");
		uiRoot.AddComponent<UIRoot>();
		GameObject cameraObject = _Child(uiRoot, "Camera");
		cameraObject.AddComponent<Camera>();
		GameObject panel = _Child(cameraObject, "Panel");
		panel.AddComponent<UIPanel>();

		GameObject popup = _Child(panel, "Popup");
		popup.tag = "Popup";

		GameObject titleObject = _Child(panel, "Title");
		Title title = titleObject.AddComponent<Title>();
		title.bg = _Add<UISprite>(titleObject, "Bg");
		title.titleBg = _Add<UISprite>(titleObject, "TitleBg");
		title.version = _Add<UILabel>(titleObject, "Version");
		title.touchScreenObject = _Add<TitlePhase>(titleObject, "TouchScreen");
		_Add<UILabel>(title.touchScreenObject.gameObject, "TouchScreenLabel");
		title.copyrightLabel = _Add<TitlePhase>(titleObject, "Copyright");
		_Add<UILabel>(title.copyrightLabel.gameObject, "CopyrightLabel");

		title.titleAnimSeq = _Add<TitleAnimSequence>(titleObject, "TitleAnim");
		title.titleAnimSeq.gameObject.AddComponent<Animation>();
		title.titleAnimSeq.bgmSound = title.titleAnimSeq.gameObject.AddComponent<AudioSource>();

		title.contentsGauge = _Add<ContentsGauge>(titleObject, "ContentsGauge");
		title.contentsGauge.increaseBar = _Add<UIScrollBar>(title.contentsGauge.gameObject, "Bar");
		title.contentsGauge.gaugeText = _Add<UILabel>(title.contentsGauge.gameObject, "GaugeText");

		title.m_GuestPlayButton = _Button(titleObject, "GuestPlay", titleObject, "OnClickGuestPlay");
		title.m_SocialPlayButton = _Button(titleObject, "SocialPlay", titleObject, "OnClickSocialPlay");
		title.m_SocialLoginButton = _Button(titleObject, "SocialLogin", titleObject, "OnClickSocialLoginButton");
		// The title shows the play and sign-in buttons when their step comes.
		title.m_SocialPlayButton.gameObject.SetActive(false);
		title.m_SocialLoginButton.gameObject.SetActive(false);

		// The terms dialog sits right under the camera, which places its web views.
		Terms terms = _Add<Terms>(cameraObject, "Terms");
		terms.checkButton1 = _Add<UICheckbox>(terms.gameObject, "Check1");
		terms.checkButton1.eventReceiver = terms.gameObject;
		terms.checkButton1.functionName = "OnCheck1";
		terms.checkButton2 = _Add<UICheckbox>(terms.gameObject, "Check2");
		terms.checkButton2.eventReceiver = terms.gameObject;
		terms.checkButton2.functionName = "OnCheck2";
		terms.okButton = _Button(terms.gameObject, "TermsOk", terms.gameObject, "OnOkTerms");
		terms.okMent1 = _Add<UILabel>(terms.gameObject, "OkMent1");
		terms.okMent2 = _Add<UILabel>(terms.gameObject, "OkMent2");
		terms.okButtonSprite = _Add<UISprite>(terms.gameObject, "OkSprite");
		terms.posObject = new GameObject[]
		{
			_Child(terms.gameObject, "Left"), _Child(terms.gameObject, "LeftBottom"),
			_Child(terms.gameObject, "Right"), _Child(terms.gameObject, "RightBottom"),
		};
		terms.gameObject.SetActive(false);
		title.m_AcceptTermsDialog = terms;

		NoticeUrl notice = _Add<NoticeUrl>(panel, "NoticeUrl");
		notice.title = title;
		notice.testLabel = _Add<UILabel>(notice.gameObject, "NoticeLabel");
		notice.checkBox = _Add<UICheckbox>(notice.gameObject, "NoticeCheck");
		notice.checkSprite = _Add<UISprite>(notice.gameObject, "NoticeCheckSprite");
		notice.topLeft = _Child(notice.gameObject, "TopLeft");
		notice.bottomRight = _Child(notice.gameObject, "BottomRight");
		_Button(notice.gameObject, "NoticeExit", notice.gameObject, "OnExit");
		title.noticeUrl = notice;

		GameObject logoObject = _Child(panel, "Logo");
		Logo logo = logoObject.AddComponent<Logo>();
		logo.isShowWhenStart = true;
		logo.nextObject = title;
		logo.bg = _Add<UISprite>(logoObject, "LogoBg");
		logo.logo_Character = _Add<Logo_Character>(logoObject, "Logo_Character");
		logo.logo_Character.logo_Sound = logo.logo_Character.gameObject.AddComponent<AudioSource>();

		scene.SetActive(true);
		return title;
	}
}
