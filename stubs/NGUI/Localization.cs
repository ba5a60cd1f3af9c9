// Stand-in for NGUI 2.x: Localization (the text table chosen by currentLanguage) and UILocalize
// (puts a key's text into the label on its object).
using System.Collections.Generic;
using UnityEngine;

public class Localization : MonoBehaviour
{
	static Localization mInstance;

	readonly Dictionary<string, string> mDictionary = new Dictionary<string, string>();
	string mLanguage;

	// The scene's Localization, else one made on a new object kept across level loads.
	public static Localization instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = FindObjectOfType(typeof(Localization)) as Localization;
				if (mInstance == null)
				{
					GameObject go = new GameObject("_Localization");
					DontDestroyOnLoad(go);
					mInstance = go.AddComponent<Localization>();
				}
			}
			return mInstance;
		}
	}

	// Setting it loads the text table Resources.Load(value), lines of "key = value"; until a table
	// is loaded Get returns every key as it is.
	public string currentLanguage
	{
		get { return mLanguage; }
		set
		{
			if (mLanguage == value)
			{
				return;
			}
			mDictionary.Clear();
			mLanguage = null;
			if (string.IsNullOrEmpty(value))
			{
				return;
			}
			TextAsset asset = Resources.Load(value) as TextAsset;
			if (asset == null)
			{
				Debug.LogWarning("Localization: no text table " + value);
				return;
			}
			Load(asset.text);
			mLanguage = value;
			// NGUI broadcasts OnLocalize under every UI root.
			foreach (UIRoot root in UIRoot.list.ToArray())
			{
				foreach (UILocalize loc in root.GetComponentsInChildren<UILocalize>(false))
				{
					loc.OnLocalize(this);
				}
			}
		}
	}

	void Awake()
	{
		if (mInstance == null)
		{
			mInstance = this;
			DontDestroyOnLoad(gameObject);
		}
		else if (mInstance != this)
		{
			Destroy(gameObject);
		}
	}

	void OnDestroy()
	{
		if (mInstance == this)
		{
			mInstance = null;
		}
	}

	// The value of the key, or the key itself when the table has none.
	public string Get(string key)
	{
		string val;
		if (key != null && mDictionary.TryGetValue(key, out val))
		{
			return val;
		}
		return key;
	}

	// NGUI's format: "key = value" lines, "//" comment lines, "\n" in a value is a line break.
	void Load(string text)
	{
		foreach (string raw in text.Split('\n'))
		{
			string line = raw.Trim();
			if (line.Length == 0 || line.StartsWith("//"))
			{
				continue;
			}
			int eq = line.IndexOf('=');
			if (eq <= 0)
			{
				continue;
			}
			string key = line.Substring(0, eq).Trim();
			mDictionary[key] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
		}
	}
}

public class UILocalize : MonoBehaviour
{
	public string key;

	string mLanguage;
	bool mStarted;

	void Start()
	{
		mStarted = true;
		Localize();
	}

	void OnEnable()
	{
		if (mStarted)
		{
			Localize();
		}
	}

	// Called by Localization when a table is loaded.
	internal void OnLocalize(Localization loc)
	{
		if (mLanguage != loc.currentLanguage)
		{
			Localize();
		}
	}

	// Writes the key's text into the label on this object (a sprite gets it as its sprite name).
	// With no key, the label's own text is the key.
	public void Localize()
	{
		Localization loc = Localization.instance;
		UIWidget w = GetComponent<UIWidget>();
		UILabel lbl = w as UILabel;
		UISprite sp = w as UISprite;
		if (string.IsNullOrEmpty(mLanguage) && string.IsNullOrEmpty(key) && lbl != null)
		{
			key = lbl.text;
		}
		string val = string.IsNullOrEmpty(key) ? "" : loc.Get(key);
		if (lbl != null)
		{
			lbl.text = val;
		}
		else if (sp != null)
		{
			sp.spriteName = val;
			sp.MakePixelPerfect();
		}
		mLanguage = loc.currentLanguage;
	}
}
