using UnityEngine;

/// <summary>
/// The first scene of the Chinese build, "Title" with the Title_cn object, as the scene holds it:
/// the UI root with its camera and panel, the Logo phase that hands over to Title_cn, the object
/// tagged Popup, the StartupGameObject and the test-account picker TestIDInput (hidden until the
/// service check is done). Built inactive and then activated, as TitleScene.
/// </summary>
public static class TitleCnScene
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

	public static Title_cn Build()
	{
		GameObject scene = new GameObject("Title Scene");
		scene.SetActive(false);

		_Child(scene, "StartupGameObject").AddComponent<StartupGameObject>();

		GameObject uiRoot = _Child(scene, "UI Root");
		uiRoot.AddComponent<UIRoot>();
		GameObject cameraObject = _Child(uiRoot, "Camera");
		cameraObject.AddComponent<Camera>();
		GameObject panel = _Child(cameraObject, "Panel");
		panel.AddComponent<UIPanel>();

		_Child(panel, "Popup").tag = "Popup";

		// The test-account picker: ten buttons, each sending OnClickID001..OnClickID010 to it.
		TestIDInput picker = _Add<TestIDInput>(panel, "TestIDInput");
		for (int i = 1; i <= 10; i++)
		{
			GameObject button = _Child(picker.gameObject, "ID" + i.ToString("000"));
			button.AddComponent<UIButton>();
			UIButtonMessage message = button.AddComponent<UIButtonMessage>();
			message.target = picker.gameObject;
			message.functionName = "OnClickID" + i.ToString("000");
		}

		GameObject titleObject = _Child(panel, "Title");
		Title_cn title = titleObject.AddComponent<Title_cn>();
		title.m_TestIDInputModule = picker;
		title.bg = _Add<UISprite>(titleObject, "Bg");
		title.version = _Add<UILabel>(titleObject, "Version");
		title.touchScreenObject = _Add<TitlePhase>(titleObject, "TouchScreen");
		_Add<UILabel>(title.touchScreenObject.gameObject, "TouchScreenLabel");
		title.copyrightLabel = _Add<TitlePhase>(titleObject, "Copyright");
		_Add<UILabel>(title.copyrightLabel.gameObject, "CopyrightLabel");
		title.titleAnimSeq = _Add<TitleAnimSequence>(titleObject, "TitleAnim");
		title.titleAnimSeq.gameObject.AddComponent<Animation>();
		title.titleAnimSeq.bgmSound = title.titleAnimSeq.gameObject.AddComponent<AudioSource>();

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
