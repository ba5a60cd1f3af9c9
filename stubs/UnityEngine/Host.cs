// Stand-in for the Unity engine (UnityEngine): EngineHost, the host side that Unity does not have.
// The example program and the tests use it to run frames, reset the scene, press buttons, set
// touches, read the log and what the game asked of the player (level, URL, quit).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class EngineHost
	{
		struct QueuedMessage
		{
			public string m_Object;
			public string m_Method;
			public string m_Text;
		}

		static readonly List<QueuedMessage> ms_Messages = new List<QueuedMessage>();
		static string ms_ResourcesRoot;
		static readonly Dictionary<string, string> ms_ResourceOverrides = new Dictionary<string, string>();

		// Every Debug line, prefixed "[Log] ", "[Warning] " or "[Error] ".
		public static readonly List<string> logs = new List<string>();

		// Also print each log line to the console.
		public static bool echoLog;

		// The level named by the last Application.LoadLevel/LoadLevelAsync, or null.
		public static string loadedLevel;

		// The last URL given to Application.OpenURL, or null.
		public static string openedUrl;

		// Whether Application.Quit was called.
		public static bool quitRequested;

		// Answers AndroidJavaObject.Call(method, args) on the plugins' Java object; the result is
		// returned by Call<T> when it is a T. By default the stand-in of the plugins' Android side.
		public static Func<string, object[], object> androidPlugin = AndroidPlugins.Answer;

		// The folder Resources.Load reads; by default "Resources" beside the program.
		public static string resourcesRoot
		{
			get { return ms_ResourcesRoot ?? Path.Combine(AppContext.BaseDirectory, "Resources"); }
			set
			{
				ms_ResourcesRoot = value;
				Resources.ClearCache();
			}
		}

		// Resources.Load(path) reads otherPath instead (a build's own settings prefab, as the start's
		// "cn" runs the Chinese build); Reset forgets it.
		public static void OverrideResource(string path, string otherPath)
		{
			ms_ResourceOverrides[path] = otherPath;
			Resources.ClearCache();
		}

		internal static string ResourcePath(string path) => ms_ResourceOverrides.TryGetValue(path, out string other) ? other : path;

		// Destroys every object (DontDestroyOnLoad ones too) and clears prefs, time, input,
		// queued messages, loaded assets and resource overrides, the recorded level, URL and quit, and the log.
		public static void Reset()
		{
			EngineCore.Clear();
			ms_ResourceOverrides.Clear();
			Resources.ClearCache();
			PlayerPrefs.DeleteAll();
			Time.ms_Time = 0f;
			Time.ms_DeltaTime = Time.Step;
			Time.ms_TimeScale = 1f;
			Time.ms_FrameCount = 0;
			Input.ms_Touches = new Touch[0];
			Input.ms_KeyUpFrame = -1;
			Input.multiTouchEnabled = true;
			AudioListener.pause = false;
			AudioListener.volume = 1f;
			Random.ms_Random = new System.Random(0);
			lock (ms_Messages)
			{
				ms_Messages.Clear();
			}
			loadedLevel = null;
			openedUrl = null;
			quitRequested = false;
			lock (logs)
			{
				logs.Clear();
			}
		}

		// One frame: time advances by 1/30 s (times timeScale); queued destroys and native
		// messages are delivered; then Start, Update, coroutines and LateUpdate run.
		public static void Frame() => EngineCore.RunFrame();

		public static void RunFrames(int count)
		{
			for (int i = 0; i < count; i++)
			{
				Frame();
			}
		}

		// Runs frames until the condition holds (checked before each frame); false if it still
		// does not hold after maxFrames frames.
		public static bool RunUntil(Func<bool> condition, int maxFrames)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (condition())
				{
					return true;
				}
				Frame();
			}
			return condition();
		}

		// A tap on an NGUI button: OnClick goes to its scripts (UIButtonMessage sends its message).
		public static void Press(GameObject button) => button.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		// The key is released during the next frame (the device's back key is Escape).
		public static void KeyUp(KeyCode key)
		{
			Input.ms_KeyUp = key;
			Input.ms_KeyUpFrame = Time.ms_FrameCount + 1;
		}
		public static void SetTouches(params Touch[] touches) => Input.ms_Touches = touches == null ? new Touch[0] : (Touch[])touches.Clone();

		// As the native plugins' UnitySendMessage: delivered on a later frame to the active
		// object of that name (method called with the text).
		public static void UnitySendMessage(string objectName, string method, string text)
		{
			lock (ms_Messages)
			{
				ms_Messages.Add(new QueuedMessage { m_Object = objectName, m_Method = method, m_Text = text });
			}
		}

		internal static void DeliverMessages()
		{
			QueuedMessage[] batch;
			lock (ms_Messages)
			{
				batch = ms_Messages.ToArray();
				ms_Messages.Clear();
			}
			foreach (QueuedMessage m in batch)
			{
				GameObject target = GameObject.Find(m.m_Object);
				if (target == null)
				{
					Debug.LogError("UnitySendMessage: object " + m.m_Object + " not found (" + m.m_Method + ")");
					continue;
				}
				target.SendMessage(m.m_Method, m.m_Text);
			}
		}

		internal static void AddLog(string prefix, object message)
		{
			string line = prefix + (message == null ? "Null" : message.ToString());
			lock (logs)
			{
				logs.Add(line);
			}
			if (echoLog)
			{
				Console.WriteLine(line);
			}
		}
	}
}
