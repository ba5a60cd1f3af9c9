using UnityEngine;
using static SceneObjects;

/// <summary>
/// The first scene of the Chinese build, "Title" with the Title_cn object, as the scene holds it:
/// the UI root with its camera and panel, the Logo phase that hands over to Title_cn, the object
/// tagged Popup, the StartupGameObject and the test-account picker TestIDInput (hidden until the
/// service check is done). Built inactive and then activated, as TitleScene.
/// </summary>
public static class TitleCnScene
{
	public static Title_cn Build()
	{
		GameObject scene = new GameObject("Title Scene");
		scene.SetActive(false);

		Child(scene, "StartupGameObject").AddComponent<StartupGameObject>();

		GameObject panel = RootPanel(scene);

		// The test-account picker: ten buttons, each sending OnClickID001..OnClickID010 to it.
		TestIDInput picker = Add<TestIDInput>(panel, "TestIDInput");
		for (int i = 1; i <= 10; i++)
		{
			Button(picker.gameObject, "ID" + i.ToString("000"), picker.gameObject, "OnClickID" + i.ToString("000"));
		}

		GameObject titleObject = Child(panel, "Title");
		Title_cn title = titleObject.AddComponent<Title_cn>();
		title.m_TestIDInputModule = picker;
		title.bg = Add<UISprite>(titleObject, "Bg");
		title.version = Add<UILabel>(titleObject, "Version");
		TitleScene.BuildTitleParts(titleObject, out title.touchScreenObject, out title.copyrightLabel, out title.titleAnimSeq);

		TitleScene.BuildLogo(panel, title);

		OpenScene(scene);
		return title;
	}
}
