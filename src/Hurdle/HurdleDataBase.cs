/*
 * Loads hurdle layouts from JSON into a singleton component: common course settings, then a list
 * of sections, each holding hurdles with position, rotation, layer and lanes. On first access, the
 * instance getter instantiates a prefab from Resources and keeps it across scene loads. It then
 * calls LoadDataBae, which picks a JSON loader by configuration and reads the file named by the
 * prefab's fields. That method builds CommonData first, then the sections. HurdleData.Build checks
 * each position against CommonData's distance through the singleton, so common data must be built
 * before any section.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Hurdle
{
	public class CommonData
	{
		public CommonData()
		{
		}

		/// <summary>
		/// Always returns true; what a missing key yields depends on JSONObject.GetInt.
		/// </summary>
		public bool Build(JSONObject jsObject)
		{
			this.m_Distance = jsObject.GetInt("Distance");
			this.m_LoopCount = jsObject.GetInt("LoopCount");
			this.m_RewindSectionID = jsObject.GetInt("RewindSectionID");
			return true;
		}

		public int GetDistance()
		{
			return this.m_Distance;
		}

		public int GetLoopCount()
		{
			return this.m_LoopCount;
		}

		public int GetRewindSectionID()
		{
			return this.m_RewindSectionID;
		}

		public int m_Distance;

		public int m_LoopCount;

		public int m_RewindSectionID;
	}

	public class HurdleDataBase : MonoBehaviour
	{
		public HurdleDataBase()
		{
		}

		public static HurdleDataBase instance
		{
			get
			{
				if (HurdleDataBase.ms_Instance == null)
				{
					// The loaded prefab must carry a HurdleDataBase component, or GetComponent
					// returns null.
					GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load("DataBase/HurdleDataBase")) as GameObject;
					UnityEngine.Object.DontDestroyOnLoad(gameObject);
					// The instance is assigned before LoadDataBae runs, so HurdleData.Build's
					// calls to instance during loading return this object instead of creating
					// another.
					HurdleDataBase.ms_Instance = gameObject.GetComponent<HurdleDataBase>();
					HurdleDataBase.ms_Instance.LoadDataBae();
				}
				return HurdleDataBase.ms_Instance;
			}
		}

		private void InitJSONLoader()
		{
			// The configuration flag chooses between the asset-bundle loader and the Resources
			// loader.
			if (ChaConfiguration.instance.m_IsUsingAssetBundle)
			{
				this.m_JsonLoader = new JSONDataLoaderFromAssetBundle();
			}
			else
			{
				this.m_JsonLoader = new JSONDataLoaderFromResource();
			}
		}

		public void LoadDataBae()
		{
			this.InitJSONLoader();
			// The Resources loader joins path and file name with no separator, so m_EditModePath
			// must end with its own separator: "Data/" plus "Hurdle" gives "Data/Hurdle".
			JSONObject jsObject = this.m_JsonLoader.LoadJSON(this.m_EditModePath, this.m_Filename);
			JSONObject hurdleDB = jsObject.GetJSONObject("HurdleDB");
			// Common data is built before the sections because the hurdle position check reads its
			// distance.
			this.m_CommonData.Build(hurdleDB.GetJSONObject("CommonData"));
			JSONObject[] sectionGroupArray = hurdleDB.GetJSONArray("HurdleSectionGroup");
			for (int i = 0; i < sectionGroupArray.GetLength(0); i++)
			{
				HurdleSectionData hurdleSectionData = new HurdleSectionData();
				if (!hurdleSectionData.Build(sectionGroupArray[i]))
				{
					Debug.LogError("HurdleSectionData Build Failed");
					// A failed section stops loading: sections added before it remain, and later
					// ones are never read.
					return;
				}
				this.m_HurdleSectionGroup.Add(hurdleSectionData);
			}
		}

		public CommonData GetCommonData()
		{
			return this.m_CommonData;
		}

		public int GetSectionGroupCount()
		{
			return this.m_HurdleSectionGroup.Count;
		}

		public HurdleSectionData GetSectionGroupAt(int Index)
		{
			// The index is not range-checked here; ArrayList throws ArgumentOutOfRangeException
			// outside 0 to Count minus 1.
			return this.m_HurdleSectionGroup[Index] as HurdleSectionData;
		}

		private IJSONDataLoader m_JsonLoader;

		public string m_EditModePath = string.Empty;

		public string m_Filename = string.Empty;

		public CommonData m_CommonData = new CommonData();

		/// <summary>
		/// Holds HurdleSectionData items as object, which the accessor casts back.
		/// </summary>
		public ArrayList m_HurdleSectionGroup = new ArrayList();

		private static HurdleDataBase ms_Instance = null;
	}

	public class HurdleData
	{
		public HurdleData()
		{
		}

		public bool Build(JSONObject jsObject)
		{
			this.m_TypeName = jsObject.GetString("Type");
			this.m_Position = jsObject.GetInt("Position");
			this.m_RotationY = jsObject.GetInt("RotateY");
			this.m_Layer = jsObject.GetInt("Layer");
			this.m_LaneArray = jsObject.GetIntArray("LaneArray");
			// A position must be less than the course distance; with a distance of 1000, positions
			// 0 to 999 pass and 1000 fails.
			if (this.m_Position >= HurdleDataBase.instance.GetCommonData().GetDistance())
			{
				Debug.LogError("Invalid HurdleDB HurdleData Position");
				return false;
			}
			return true;
		}

		public int GetPosition()
		{
			return this.m_Position;
		}

		public int GetRotateY()
		{
			return this.m_RotationY;
		}

		public int GetLayer()
		{
			return this.m_Layer;
		}

		public string GetTypeName()
		{
			return this.m_TypeName;
		}

		public int[] GetLaneArray()
		{
			return this.m_LaneArray;
		}

		public string m_TypeName;

		public int m_Position;

		public int m_RotationY;

		public int m_Layer;

		public int[] m_LaneArray;
	}

	public class HurdleSectionData
	{
		public HurdleSectionData()
		{
		}

		public bool Build(JSONObject jsObject)
		{
			this.m_SectionID = jsObject.GetInt("SectionID");
			JSONObject[] hurdleDataArray = jsObject.GetJSONArray("HurdleDataGroup");
			// The first invalid hurdle makes the section fail; LoadDataBae then stops loading.
			for (int i = 0; i < hurdleDataArray.GetLength(0); i++)
			{
				HurdleData hurdleData = new HurdleData();
				if (!hurdleData.Build(hurdleDataArray[i]))
				{
					Debug.LogError("HurdleData Build Failed");
					return false;
				}
				this.m_HurdleDataGroup.Add(hurdleData);
			}
			return true;
		}

		public int GetSectionID()
		{
			return this.m_SectionID;
		}

		public int GetHurdleDataCount()
		{
			return this.m_HurdleDataGroup.Count;
		}

		public HurdleData GetHurdleDataAt(int Index)
		{
			return this.m_HurdleDataGroup[Index] as HurdleData;
		}

		public int m_SectionID;

		public ArrayList m_HurdleDataGroup = new ArrayList();
	}
}

internal class JSONDataLoaderFromResource : IJSONDataLoader
{
	public JSONDataLoaderFromResource()
	{
	}

	public JSONObject LoadJSON(string path, string filename)
	{
		// Loads the concatenated path as a TextAsset and parses its text into a JSONObject.
		TextAsset textAsset = Resources.Load(path + filename, typeof(TextAsset)) as TextAsset;
		return new JSONObject(textAsset.text);
	}
}

internal class JSONDataLoaderFromAssetBundle : IJSONDataLoader
{
	public JSONDataLoaderFromAssetBundle()
	{
	}

	public JSONObject LoadJSON(string path, string filename)
	{
		// Logs an error and returns null instead of parsed JSON.
		Debug.LogError("Not Ready this function");
		return null;
	}
}
