using UnityEngine;
using static SceneObjects;

/// <summary>
/// The objects of the first scene, "Title", as the scene holds them: the UI root with its camera
/// and panel, the Logo phase that hands over to the Title object, the object tagged Popup, and
/// the StartupGameObject. Everything is built inactive and then activated, so every Awake runs
/// with the fields already set, as when Unity loads a scene.
/// </summary>
public static class TitleScene
{
	/// <summary>
	/// The title's "touch the screen" and copyright phases, each with its label, and the title
	/// animation with its sound, under titleObject (Title and Title_cn hold them alike).
	/// </summary>
	public static void BuildTitleParts(GameObject titleObject, out TitlePhase touchScreen, out TitlePhase copyright, out TitleAnimSequence titleAnim)
	{
		touchScreen = Add<TitlePhase>(titleObject, "TouchScreen");
		Add<UILabel>(touchScreen.gameObject, "TouchScreenLabel");
		copyright = Add<TitlePhase>(titleObject, "Copyright");
		Add<UILabel>(copyright.gameObject, "CopyrightLabel");
		titleAnim = Add<TitleAnimSequence>(titleObject, "TitleAnim");
		titleAnim.gameObject.AddComponent<Animation>();
		titleAnim.bgmSound = titleAnim.gameObject.AddComponent<AudioSource>();
	}

	/// <summary>The Logo phase under panel, shown at the start, that hands over to next.</summary>
	public static Logo BuildLogo(GameObject panel, TitlePhase next)
	{
		GameObject logoObject = Child(panel, "Logo");
		Logo logo = logoObject.AddComponent<Logo>();
		logo.isShowWhenStart = true;
		logo.nextObject = next;
		logo.bg = Add<UISprite>(logoObject, "LogoBg");
		logo.logo_Character = Add<Logo_Character>(logoObject, "Logo_Character");
		logo.logo_Character.logo_Sound = logo.logo_Character.gameObject.AddComponent<AudioSource>();
		return logo;
	}

	public static Title Build()
	{
		GameObject scene = new GameObject("Title Scene");
		scene.SetActive(false);

		GameObject startup = Child(scene, "StartupGameObject");
		startup.AddComponent<StartupGameObject>();

		GameObject panel = RootPanel(scene);
		GameObject cameraObject = panel.transform.parent.gameObject;

		GameObject titleObject = Child(panel, "Title");
		Title title = titleObject.AddComponent<Title>();
		title.bg = Add<UISprite>(titleObject, "Bg");
		title.titleBg = Add<UISprite>(titleObject, "TitleBg");
		title.version = Add<UILabel>(titleObject, "Version");
		BuildTitleParts(titleObject, out title.touchScreenObject, out title.copyrightLabel, out title.titleAnimSeq);

		title.contentsGauge = Add<ContentsGauge>(titleObject, "ContentsGauge");
		title.contentsGauge.increaseBar = Add<UIScrollBar>(title.contentsGauge.gameObject, "Bar");
		title.contentsGauge.gaugeText = Add<UILabel>(title.contentsGauge.gameObject, "GaugeText");

		title.m_GuestPlayButton = LabeledButton(titleObject, "GuestPlay", titleObject, "OnClickGuestPlay");
		title.m_SocialPlayButton = LabeledButton(titleObject, "SocialPlay", titleObject, "OnClickSocialPlay");
		title.m_SocialLoginButton = LabeledButton(titleObject, "SocialLogin", titleObject, "OnClickSocialLoginButton");
		// The title shows the play and sign-in buttons when their step comes.
		title.m_GuestPlayButton.gameObject.SetActive(false);
		title.m_SocialPlayButton.gameObject.SetActive(false);
		title.m_SocialLoginButton.gameObject.SetActive(false);

		// The terms dialog sits right under the camera, which places its web views.
		Terms terms = Add<Terms>(cameraObject, "Terms");
		terms.checkButton1 = Add<UICheckbox>(terms.gameObject, "Check1");
		terms.checkButton1.eventReceiver = terms.gameObject;
		terms.checkButton1.functionName = "OnCheck1";
		terms.checkButton2 = Add<UICheckbox>(terms.gameObject, "Check2");
		terms.checkButton2.eventReceiver = terms.gameObject;
		terms.checkButton2.functionName = "OnCheck2";
		terms.okButton = LabeledButton(terms.gameObject, "TermsOk", terms.gameObject, "OnOkTerms");
		terms.okMent1 = Add<UILabel>(terms.gameObject, "OkMent1");
		terms.okMent2 = Add<UILabel>(terms.gameObject, "OkMent2");
		terms.okButtonSprite = Add<UISprite>(terms.gameObject, "OkSprite");
		terms.posObject = new GameObject[]
		{
			Child(terms.gameObject, "Left"), Child(terms.gameObject, "LeftBottom"),
			Child(terms.gameObject, "Right"), Child(terms.gameObject, "RightBottom"),
		};
		terms.gameObject.SetActive(false);
		title.m_AcceptTermsDialog = terms;

		NoticeUrl notice = Add<NoticeUrl>(panel, "NoticeUrl");
		notice.title = title;
		notice.testLabel = Add<UILabel>(notice.gameObject, "NoticeLabel");
		notice.checkBox = Add<UICheckbox>(notice.gameObject, "NoticeCheck");
		notice.checkSprite = Add<UISprite>(notice.gameObject, "NoticeCheckSprite");
		notice.topLeft = Child(notice.gameObject, "TopLeft");
		notice.bottomRight = Child(notice.gameObject, "BottomRight");
		LabeledButton(notice.gameObject, "NoticeExit", notice.gameObject, "OnExit");
		title.noticeUrl = notice;

		BuildLogo(panel, title);

		OpenScene(scene);
		return title;
	}
}
