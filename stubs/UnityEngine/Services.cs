// Stand-in for the Unity engine (UnityEngine): engine services: Debug (to the host's log), Time
// (a fixed simulated step), Application, PlayerPrefs (in memory), Input (touches set by the host)
// and the attributes the scripts carry.
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace UnityEngine
{
	public sealed class Debug
	{
		public static void Log(object message) => EngineHost.AddLog("[Log] ", message);
		public static void LogWarning(object message) => EngineHost.AddLog("[Warning] ", message);
		public static void LogError(object message) => EngineHost.AddLog("[Error] ", message);

		// Pauses the editor in Unity; nothing here.
		public static void Break()
		{
		}

		public static void DebugBreak()
		{
		}
	}

	public sealed class Time
	{
		internal const float Step = 1f / 30f;
		internal static float ms_Time;
		internal static float ms_DeltaTime = Step;
		internal static float ms_TimeScale = 1f;
		internal static int ms_FrameCount;
		static readonly Stopwatch ms_Clock = Stopwatch.StartNew();

		public static float time => ms_Time;
		public static float deltaTime => ms_DeltaTime;
		public static float timeScale { get => ms_TimeScale; set => ms_TimeScale = Math.Max(0f, value); }
		public static float realtimeSinceStartup => (float)ms_Clock.Elapsed.TotalSeconds;
		public static int frameCount => ms_FrameCount;
	}

	public enum RuntimePlatform
	{
		IPhonePlayer = 8,
		Android = 11,
	}

	public sealed class Application
	{
		static int ms_TargetFrameRate = -1;

		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static bool isPlaying => true;
		public static int targetFrameRate { get => ms_TargetFrameRate; set => ms_TargetFrameRate = value; }
		public static void OpenURL(string url) => EngineHost.openedUrl = url;
		public static void Quit() => EngineHost.quitRequested = true;

		// The old scene's objects (all but DontDestroyOnLoad ones) are unloaded at the end of the frame.
		public static void LoadLevel(string name) => EngineCore.RequestLevel(name);

		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			EngineCore.RequestLevel(levelName);
			return new AsyncOperation();
		}
	}

	public sealed class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> ms_Values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue) => ms_Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static int GetInt(string key) => GetInt(key, 0);
		public static void SetInt(string key, int value) => ms_Values[key] = value;
		public static string GetString(string key, string defaultValue) => ms_Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static string GetString(string key) => GetString(key, "");
		public static void SetString(string key, string value) => ms_Values[key] = value ?? "";
		public static void DeleteKey(string key) => ms_Values.Remove(key);
		public static void DeleteAll() => ms_Values.Clear();
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled,
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27,
	}

	// No keyboard; touches and the key released are the ones the host set (EngineHost.SetTouches,
	// EngineHost.KeyUp).
	public sealed class Input
	{
		internal static Touch[] ms_Touches = new Touch[0];
		internal static KeyCode ms_KeyUp;
		internal static int ms_KeyUpFrame = -1;

		public static bool multiTouchEnabled { get; set; } = true;
		public static Touch[] touches => (Touch[])ms_Touches.Clone();
		public static int touchCount => ms_Touches.Length;
		public static Touch GetTouch(int index) => ms_Touches[index];
		public static bool GetKeyUp(KeyCode key) => key == ms_KeyUp && Time.ms_FrameCount == ms_KeyUpFrame;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	// Any target: the game puts it on field-like events too.
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}

	// Not enforced: AddComponent does not add the required component.
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent)
		{
		}
	}
}
