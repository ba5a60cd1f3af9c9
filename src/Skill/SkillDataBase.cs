/*
 * Loads skill definitions from JSON into a singleton component, keyed by skill index. Each
 * SkillData reads names, types, slot, maximum level, buy cost, per-level upgrade costs and asset
 * names, plus an ActionData holding a list of ActionResultData. Each ActionResultData gives one
 * ability's scaling. String-coded types are turned into enums through SkillDefines.StrToEnum and
 * CRSystem. The instance getter creates the prefab, keeps it across scenes and calls LoadDataBae.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Skill
{
	public class ActionResultData
	{
		public ActionResultData()
		{
		}

		/// <summary>
		/// Reads an ability type, a unit type and three scaling factors; always returns true.
		/// </summary>
		public bool Build(JSONObject jsObject)
		{
			string typeName = string.Empty;
			typeName = jsObject.GetString("AbilityType");
			this.m_eAbilityType = SkillDefines.StrToEnum.GetAbilityType(typeName);
			this.m_ValueTotalFactor = jsObject.GetFloat("va_TotalFactor");
			this.m_ValueBase = jsObject.GetFloat("va_Base");
			this.m_ValueLvFactor = jsObject.GetFloat("va_LvFactor");
			typeName = jsObject.GetString("UnitType");
			this.m_UnitType = SkillDefines.StrToEnum.GetUnitType(typeName);
			return true;
		}

		public SkillDefines.eAbilityType abilityType
		{
			get
			{
				return this.m_eAbilityType;
			}
		}

		public float valueTotalFactor
		{
			get
			{
				return this.m_ValueTotalFactor;
			}
		}

		public float valueBase
		{
			get
			{
				return this.m_ValueBase;
			}
		}

		public float valueLvFactor
		{
			get
			{
				return this.m_ValueLvFactor;
			}
		}

		public SkillDefines.eUnitType UnitType
		{
			get
			{
				return this.m_UnitType;
			}
		}

		/// <summary>
		/// Value grows linearly with level: TotalFactor times (Base plus Level times LvFactor).
		/// With 2, 10 and 5 at level 3 this gives 2 × (10 + 15) = 50; level 0 gives TotalFactor
		/// times Base.
		/// </summary>
		public float GetAbilityValue(int Level)
		{
			return this.m_ValueTotalFactor * (this.m_ValueBase + (float)Level * this.m_ValueLvFactor);
		}

		protected SkillDefines.eAbilityType m_eAbilityType;

		protected float m_ValueTotalFactor;

		protected float m_ValueBase;

		protected float m_ValueLvFactor;

		protected SkillDefines.eUnitType m_UnitType;
	}

	public class ActionData
	{
		public ActionData()
		{
		}

		public bool Build(JSONObject jsObject)
		{
			JSONObject[] resultArray = jsObject.GetJSONArray("ActionResultArray");
			for (int i = 0; i < resultArray.GetLength(0); i++)
			{
				JSONObject resultObject = resultArray[i];
				ActionResultData actionResultData = new ActionResultData();
				// ActionResultData.Build always returns true, so every entry in the array is
				// added.
				if (!actionResultData.Build(resultObject))
				{
				}
				else
				{
					this.m_ActionResultDataList.Add(actionResultData);
				}
			}
			// Returns true whatever the array held.
			return true;
		}

		public List<ActionResultData> actionResultDataList
		{
			get
			{
				return this.m_ActionResultDataList;
			}
		}

		protected List<ActionResultData> m_ActionResultDataList = new List<ActionResultData>();
	}

	public class SkillData
	{
		public SkillData()
		{
		}

		public bool Build(JSONObject jsObject)
		{
			string empty = string.Empty;
			this.m_IsNewSkill = jsObject.GetBoolean("IsNewSkill");
			this.m_Index = jsObject.GetInt("Index");
			this.m_NameCode = jsObject.GetString("NameCode");
			empty = jsObject.GetString("SkillType");
			this.m_eSkillType = SkillDefines.StrToEnum.GetSkillType(empty);
			empty = jsObject.GetString("SlotType");
			this.m_eSlotType = SkillDefines.StrToEnum.GetSlotType(empty);
			this.m_MaxLevel = jsObject.GetInt("MaxLevel");
			JSONObject jsonObject = jsObject.GetJSONObject("BuyCost");
			empty = jsonObject.GetString("CostType");
			// The buy cost type string is converted to CRSystem.eCostType.
			this.m_eBuyCostType = CRSystem.GetStrToCostType(empty);
			this.m_BuyCost = jsonObject.GetInt("Cost");
			// Element 0 of the upgrade costs is the cost of reaching level 2; see GetUpgradeCost.
			this.m_UpgradeCostArray = jsObject.GetIntArray("UpgradeCost");
			this.m_IconFileName = jsObject.GetString("IconFileName");
			this.m_DescriptionCode = jsObject.GetString("DescriptionCode");
			this.m_EffectFileName = jsObject.GetString("EffectFileName");
			JSONObject actionObject = jsObject.GetJSONObject("ActionData");
			// The ActionData result is not checked, and this Build always returns true.
			this.m_ActionData.Build(actionObject);
			return true;
		}

		public int index
		{
			get
			{
				return this.m_Index;
			}
		}

		public string nameCode
		{
			get
			{
				return this.m_NameCode;
			}
		}

		public SkillDefines.eSkillType skillType
		{
			get
			{
				return this.m_eSkillType;
			}
		}

		public SkillDefines.eSlotType slotType
		{
			get
			{
				return this.m_eSlotType;
			}
		}

		public int maxLevel
		{
			get
			{
				return this.m_MaxLevel;
			}
		}

		public CRSystem.eCostType buyCostType
		{
			get
			{
				return this.m_eBuyCostType;
			}
		}

		public int buyCost
		{
			get
			{
				return this.m_BuyCost;
			}
		}

		/// <summary>
		/// Returns the cost of upgrading to the given level, offset so the array starts at level 2.
		/// With costs [100, 200, 300], level 2 gives 100 and level 4 gives 300, while level 1 or
		/// level 5 gives 0.
		/// </summary>
		public int GetUpgradeCost(int level)
		{
			int num = level - 2;
			if (this.m_UpgradeCostArray.Length <= num || num < 0)
			{
				return 0;
			}
			return this.m_UpgradeCostArray[level - 2];
		}

		public string iconFileName
		{
			get
			{
				return this.m_IconFileName;
			}
		}

		public string descriptionCode
		{
			get
			{
				return this.m_DescriptionCode;
			}
		}

		public string effectFileName
		{
			get
			{
				return this.m_EffectFileName;
			}
		}

		public ActionData actionData
		{
			get
			{
				return this.m_ActionData;
			}
		}

		public bool isNewSkill
		{
			get
			{
				return this.m_IsNewSkill;
			}
		}

		protected string m_NameCode;

		protected int m_Index;

		protected bool m_IsNewSkill;

		protected SkillDefines.eSkillType m_eSkillType;

		protected SkillDefines.eSlotType m_eSlotType;

		protected int m_MaxLevel;

		protected CRSystem.eCostType m_eBuyCostType;

		protected int m_BuyCost;

		protected int[] m_UpgradeCostArray;

		protected string m_IconFileName;

		protected string m_DescriptionCode;

		protected string m_EffectFileName;

		/// <summary>
		/// Created with the object, so actionData is non-null even before Build.
		/// </summary>
		protected ActionData m_ActionData = new ActionData();
	}

	public class SkillDataBase : MonoBehaviour
	{
		public SkillDataBase()
		{
		}

		public static SkillDataBase instance
		{
			get
			{
				if (SkillDataBase.ms_Instance == null)
				{
					GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load("DataBase/SkillDataBase")) as GameObject;
					UnityEngine.Object.DontDestroyOnLoad(gameObject);
					SkillDataBase.ms_Instance = gameObject.GetComponent<SkillDataBase>();
					// Assigned before loading, as in HurdleDataBase, so any use of instance during
					// LoadDataBae returns this object.
					SkillDataBase.ms_Instance.LoadDataBae();
				}
				return SkillDataBase.ms_Instance;
			}
		}

		private void InitJSONLoader()
		{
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
			JSONObject jsObject = this.m_JsonLoader.LoadJSON(this.m_EditModePath, this.m_Filename);
			foreach (JSONObject skillObject in jsObject.GetJSONArray("SkillDataArray"))
			{
				SkillData skillData = new SkillData();
				if (skillData.Build(skillObject))
				{
					// Assigning through the indexer means a later skill with the same index
					// silently replaces the earlier one.
					this.m_SkillContainer[skillData.index] = skillData;
				}
			}
		}

		public SkillData GetSkillDataByIndex(int SkillIndex)
		{
			// A missing index logs a warning and returns null, which callers must handle.
			if (!this.m_SkillContainer.ContainsKey(SkillIndex))
			{
				Debug.LogWarning("not find data");
				return null;
			}
			return this.m_SkillContainer[SkillIndex];
		}

		public int GetSkillDataCount()
		{
			return this.m_SkillContainer.Count;
		}

		/// <summary>
		/// The enumerator yields DictionaryEntry items with an int key and a SkillData value.
		/// </summary>
		public IDictionaryEnumerator GetContainerEnumerator()
		{
			return this.m_SkillContainer.GetEnumerator();
		}

		private IJSONDataLoader m_JsonLoader;

		public string m_EditModePath = string.Empty;

		public string m_Filename = string.Empty;

		/// <summary>
		/// Keyed by each SkillData's index value.
		/// </summary>
		private Dictionary<int, SkillData> m_SkillContainer = new Dictionary<int, SkillData>();

		private static SkillDataBase ms_Instance = null;
	}
}
