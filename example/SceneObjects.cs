using UnityEngine;

/// <summary>
/// The small pieces every scene builder makes its objects with (the title scenes here, the lobby,
/// garage, shop, race and modes scenes of the tests): a child object, a component on a new child,
/// a button with its message, a localized label, and the UI root with its camera, panel and the
/// object tagged Popup; and the scene's opening, which leaves its objects at the top.
/// </summary>
public static class SceneObjects
{
	/// <summary>A new object named name under parent (with no parent: a root object).</summary>
	public static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
		}
		return go;
	}

	/// <summary>A component of type T on a new child named name of parent.</summary>
	public static T Add<T>(GameObject parent, string name) where T : Component
	{
		return Child(parent, name).AddComponent<T>();
	}

	/// <summary>A UIButtonMessage on go that sends functionName to target.</summary>
	public static UIButtonMessage Message(GameObject go, GameObject target, string functionName)
	{
		UIButtonMessage message = go.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = functionName;
		return message;
	}

	/// <summary>A UIButton on a new child of parent whose press sends functionName to target.</summary>
	public static UIButton Button(GameObject parent, string name, GameObject target, string functionName)
	{
		UIButton button = Add<UIButton>(parent, name);
		Message(button.gameObject, target, functionName);
		return button;
	}

	/// <summary>A Button with its label, a UILabel child named name + "Label".</summary>
	public static UIButton LabeledButton(GameObject parent, string name, GameObject target, string functionName)
	{
		UIButton button = Button(parent, name, target, functionName);
		Add<UILabel>(button.gameObject, name + "Label");
		return button;
	}

	/// <summary>A UILabel with a UILocalize on a new child of parent.</summary>
	public static UILabel LocalizedLabel(GameObject parent, string name)
	{
		UILabel label = Add<UILabel>(parent, name);
		label.gameObject.AddComponent<UILocalize>();
		return label;
	}

	/// <summary>
	/// The "UI Root" under parent (with no parent: a root object) with its "Camera" (also NGUI's
	/// event camera where eventCamera is set) and that camera's "Panel", which holds the object
	/// tagged Popup, the parent of every popup. Returns the panel.
	/// </summary>
	public static GameObject RootPanel(GameObject parent, bool eventCamera = false)
	{
		GameObject uiRoot = Child(parent, "UI Root");
		uiRoot.AddComponent<UIRoot>();
		GameObject cameraObject = Child(uiRoot, "Camera");
		cameraObject.AddComponent<Camera>();
		if (eventCamera)
		{
			cameraObject.AddComponent<UICamera>();
		}
		GameObject panel = Child(cameraObject, "Panel");
		panel.AddComponent<UIPanel>();
		Child(panel, "Popup").tag = "Popup";
		return panel;
	}

	/// <summary>
	/// Opens a scene built inactive under the holder scene as Unity loads one: its objects stand at
	/// the top (the UI Root is a root object, as NGUI's transform.root looks it up) and come on in
	/// order, so every Awake runs with the fields already set.
	/// </summary>
	public static void OpenScene(GameObject scene)
	{
		Transform[] roots = new Transform[scene.transform.childCount];
		for (int i = 0; i < roots.Length; i++)
		{
			roots[i] = scene.transform.GetChild(i);
		}
		bool[] active = System.Array.ConvertAll(roots, root => root.gameObject.activeSelf);
		foreach (Transform root in roots)
		{
			root.gameObject.SetActive(false);
			root.parent = null;
		}
		for (int i = 0; i < roots.Length; i++)
		{
			roots[i].gameObject.SetActive(active[i]);
		}
		Object.Destroy(scene);
	}
}
