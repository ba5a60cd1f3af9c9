// Stand-in for the Unity engine (UnityEngine): Resources. Assets are read from the folder
// "Resources" beside the program (EngineHost.resourcesRoot): <path>.txt, .json or .bytes give a
// TextAsset, <path>.prefab.json a prefab; any other asset is a blank placeholder of the asked type.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public sealed class Resources
	{
		static readonly Dictionary<string, Object> ms_Cache = new Dictionary<string, Object>();
		static readonly string[] ms_TextExtensions = { ".txt", ".json", ".bytes" };

		// What an untyped Load gives when no file exists; the default is a GameObject. Taken from
		// the game's untyped loads that are cast to another type.
		static readonly KeyValuePair<Regex, Type>[] ms_UntypedPlaceholders =
		{
			// src/Generic_MyCarHouseMain.cs, src/Cutin.cs: "Character VOX/<model>/<model>_VOX_<type>"
			new KeyValuePair<Regex, Type>(new Regex("_VOX_"), typeof(AudioClip)),
			// src/CarDataLinker.cs: "Car/<car>/<track>"
			new KeyValuePair<Regex, Type>(new Regex("^Car/[^/]+/(damage|explosion|jump|race|rotate|car2robot|robot2car)$"), typeof(AnimationClip)),
		};

		// Untyped loads that give null when no file exists, as the game reads null as "no more".
		static readonly Regex[] ms_UntypedMissing =
		{
			// src/Background.cs: a theme's map segments "Background/<theme>01", 02, ... load up to
			// the first missing number.
			new Regex("^Background/.+[0-9][0-9]$"),
		};

		public static Object Load(string path) => Load(path, null);

		public static Object Load(string path, Type systemTypeInstance)
		{
			Type type = systemTypeInstance == typeof(Object) ? null : systemTypeInstance;
			string key = path + "|" + (type == null ? "" : type.FullName);
			if (ms_Cache.TryGetValue(key, out Object cached) && cached)
			{
				return cached;
			}
			Object asset = Find(path, type);
			if (!ReferenceEquals(asset, null))
			{
				ms_Cache[key] = asset;
			}
			return asset;
		}

		// An editor path such as "Assets/Sounds/x.wav": always a placeholder of the type.
		public static Object LoadAssetAtPath(string assetPath, Type type)
		{
			string key = "@" + assetPath + "|" + type.FullName;
			if (!ms_Cache.TryGetValue(key, out Object cached) || !cached)
			{
				cached = Placeholder(Path.GetFileNameWithoutExtension(assetPath), type);
				ms_Cache[key] = cached;
			}
			return cached;
		}

		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
		internal static void ClearCache() => ms_Cache.Clear();

		static Object Find(string path, Type type)
		{
			path = EngineHost.ResourcePath(path);
			string file = Path.Combine(EngineHost.resourcesRoot, path);
			string name = path.Substring(path.LastIndexOf('/') + 1);
			bool wantsObject = type == null || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
			if (wantsObject && File.Exists(file + ".prefab.json"))
			{
				string key = path + "|prefab";
				if (!ms_Cache.TryGetValue(key, out Object prefab) || !prefab)
				{
					prefab = PrefabLoader.Build(path, File.ReadAllText(file + ".prefab.json"));
					ms_Cache[key] = prefab;
				}
				return type == null || type == typeof(GameObject) ? prefab : ((GameObject)prefab).GetComponent(type);
			}
			if (type == null || type == typeof(TextAsset))
			{
				foreach (string ext in ms_TextExtensions)
				{
					if (File.Exists(file + ext))
					{
						TextAsset text = new TextAsset();
						text.name = name;
						text.m_Bytes = File.ReadAllBytes(file + ext);
						return text;
					}
				}
				if (type != null)
				{
					return null;
				}
			}
			// src/ResourceByOption.cs tries "<path>_Low" first and falls back to <path> when it is
			// missing: a low-quality variant without a file is missing, not a placeholder.
			if (name.EndsWith("_Low"))
			{
				return null;
			}
			if (type == null)
			{
				foreach (Regex missing in ms_UntypedMissing)
				{
					if (missing.IsMatch(path))
					{
						return null;
					}
				}
				type = typeof(GameObject);
				foreach (KeyValuePair<Regex, Type> rule in ms_UntypedPlaceholders)
				{
					if (rule.Key.IsMatch(path))
					{
						type = rule.Value;
						break;
					}
				}
			}
			return Placeholder(name, type);
		}

		// A blank asset outside the scene. A model "<name>@<clip>" gets an Animation holding that clip.
		static Object Placeholder(string name, Type type)
		{
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject go = new GameObject(name, false);
				int at = name.IndexOf('@');
				if (at >= 0)
				{
					AnimationClip clip = new AnimationClip();
					clip.name = name.Substring(at + 1);
					((Animation)go.AddComponentQuiet(typeof(Animation))).AddClip(clip, clip.name);
				}
				return type == typeof(GameObject) ? go : go.AddComponentQuiet(type);
			}
			if (!typeof(Object).IsAssignableFrom(type) || type.IsAbstract)
			{
				return null;
			}
			Object asset = (Object)Cloner.NewInstance(type);
			asset.name = name;
			return asset;
		}
	}
}
