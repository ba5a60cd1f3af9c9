/*
 * Keeps the player's skill-driven modifiers in one dictionary keyed by ability type, with each
 * value wrapped in an IntCrypto or FloatCrypto holder. Init rebuilds that dictionary with starting
 * values. Init must run before any property or EquipAbility is used, since every read and write
 * looks the key up. The properties clamp what callers assign. EquipAbility instead adds a skill's
 * leveled value straight onto the stored one through the same lookup.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerAbility : MonoBehaviour
{
	/// <summary>
	/// Values are stored as object. _GetValue and _SetValue cast them back to QuickCrypto&lt;T&gt;,
	/// so the T each property uses must match the holder _Build created for that key, or the cast
	/// throws.
	/// </summary>
	Dictionary<SkillDefines.eAbilityType, object> m_AbilityList = new Dictionary<SkillDefines.eAbilityType, object>();

	// 밸런스 패치2. long > int 로 변경
	public int m_SubOilCount
	{
		get { return _GetValue<int>(SkillDefines.eAbilityType.SubOilCount); }
		// A negative assignment is stored as 0; for example, setting -3 stores 0. Most properties
		// below use the same zero floor.
		set { this._SetValue<int>(SkillDefines.eAbilityType.SubOilCount, Mathf.Max(value, 0)); }
	}

	public float m_OilConsumeFactor
	{
		get { return this._GetValue<float>(SkillDefines.eAbilityType.OilConsumeFactor); }
		set { this._SetValue<float>(SkillDefines.eAbilityType.OilConsumeFactor, Mathf.Max(value, 0.0f)); }
	}

	public float m_AccelAddFactor
	{
		get { return this._GetValue<float>(SkillDefines.eAbilityType.AccelAddFactor); }
		set { this._SetValue<float>(SkillDefines.eAbilityType.AccelAddFactor, Mathf.Max(value, 0.0f)); }
	}

	public float m_SlashKeepFactor
	{
		get { return this._GetValue<float>(SkillDefines.eAbilityType.SlashKeepFactor); }
		set { this._SetValue<float>(SkillDefines.eAbilityType.SlashKeepFactor, Mathf.Max(value, 0.0f)); }
	}

	public float m_CrashPenaltyFactor
	{
		get { return this._GetValue<float>(SkillDefines.eAbilityType.CrashPenaltyFactor); }
		set { this._SetValue<float>(SkillDefines.eAbilityType.CrashPenaltyFactor, Mathf.Max(value, 0.0f)); }
	}

	public float m_FrontSensorFactor
	{
		get { return this._GetValue<float>(SkillDefines.eAbilityType.FrontSensorFactor); }
		set { this._SetValue<float>(SkillDefines.eAbilityType.FrontSensorFactor, Mathf.Max(value, 0.0f)); }
	}

	public int m_BumperCount
	{
		get { return this._GetValue<int>(SkillDefines.eAbilityType.BumperCount); }
		// The upper bound is whatever LimitBumperCount holds at assignment time, 1 after _Build.
		// With a limit of 1, setting 3 stores 1 and setting -2 stores 0. Raise the limit before
		// raising the count, or the new count is cut to the old limit.
		set { this._SetValue<int>(SkillDefines.eAbilityType.BumperCount, Mathf.Clamp(value, 0, this._GetValue<int>(SkillDefines.eAbilityType.LimitBumperCount))); }
	}
	// 강화시 변경되는 범퍼카운트에 대한 한계. 보유량을 LimitBumper를 넘지 못한다. 
	// 활성화된 게임내 범퍼 카운트 보유량은 BumperCount다.
	public int m_LimitBumperCount
	{
		get { return this._GetValue<int>(SkillDefines.eAbilityType.LimitBumperCount); }
		set { this._SetValue<int>(SkillDefines.eAbilityType.LimitBumperCount, Mathf.Max(value, 0)); }
	}

	public float m_ItemKeepDuration
	{
		get { return this._GetValue<float>(SkillDefines.eAbilityType.ItemKeepDuration); }
		set { this._SetValue<float>(SkillDefines.eAbilityType.ItemKeepDuration, Mathf.Max(value, 0.0f)); }
	}

	public float m_LastNitroDuration
	{
		get { return this._GetValue<float>(SkillDefines.eAbilityType.LastNitroDuration); }
		set { this._SetValue<float>(SkillDefines.eAbilityType.LastNitroDuration, Mathf.Max(value, 0.0f)); }
	}

	public float m_MagnetLength
	{
		get { return this._GetValue<float>(SkillDefines.eAbilityType.MagnetLength); }
		// This is the only setter with a fixed upper bound: 12 stores 10 and -1 stores 0.
		set { this._SetValue<float>(SkillDefines.eAbilityType.MagnetLength, Mathf.Clamp(value, 0.0f, 10.0f)); }
	}

	public float m_GoldGainFactor
	{
		get { return this._GetValue<float>(SkillDefines.eAbilityType.GoldGainFactor); }
		set { this._SetValue<float>(SkillDefines.eAbilityType.GoldGainFactor, Mathf.Max(value, 0.0f)); }
	}

	public float m_ItemGetBumperRate
	{
		get { return this._GetValue<float>(SkillDefines.eAbilityType.ItemGetBumperRate); }
		set { this._SetValue<float>(SkillDefines.eAbilityType.ItemGetBumperRate, Mathf.Max(value, 0.0f)); }
	}

	public float m_ItemGetMagnetRate
	{
		get { return this._GetValue<float>(SkillDefines.eAbilityType.ItemGetMagnetRate); }
		set { this._SetValue<float>(SkillDefines.eAbilityType.ItemGetMagnetRate, Mathf.Max(value, 0.0f)); }
	}

	public float m_ItemGetShadowRate
	{
		get { return this._GetValue<float>(SkillDefines.eAbilityType.ItemGetShadowRate); }
		set { this._SetValue<float>(SkillDefines.eAbilityType.ItemGetShadowRate, Mathf.Max(value, 0.0f)); }
	}

	public float m_ItemGetNitroRate
	{
		get { return this._GetValue<float>(SkillDefines.eAbilityType.ItemGetNitroRate); }
		set { this._SetValue<float>(SkillDefines.eAbilityType.ItemGetNitroRate, Mathf.Max(value, 0.0f)); }
	}

	// 밸런스 패치2. long > int 로 변경
	public int m_JewelComboDefence
	{
		get { return this._GetValue<int>(SkillDefines.eAbilityType.JewelComboDefence); }
		set { this._SetValue<int>(SkillDefines.eAbilityType.JewelComboDefence, Mathf.Max(value, 0)); }
	}

	public float m_MaxSpeedFactor
	{
		get { return this._GetValue<float>(SkillDefines.eAbilityType.MaxSpeedFactor); }
		set { this._SetValue<float>(SkillDefines.eAbilityType.MaxSpeedFactor, Mathf.Max(value, 0f)); }// 최대속도는 즉시가속 스킬이지만 누적형의 영향을 받는다.
	}

	public float m_MiniScaleFactor
	{
		get { return this._GetValue<float>(SkillDefines.eAbilityType.MiniScaleFactor); }
		set { this._SetValue<float>(SkillDefines.eAbilityType.MiniScaleFactor, Mathf.Max(value, 0.0f)); }// 미니화 스킬 레벨에 따라 크기가 증가
	}

	public float m_HandlingFactor
	{
		get { return this._GetValue<float>(SkillDefines.eAbilityType.HandlingFactor); }
		// The floor here is 1, not 0, so assigning 0.5 stores 1.
		set { this._SetValue<float>(SkillDefines.eAbilityType.HandlingFactor, Mathf.Max(value, 1f)); }
	}

	public float m_ChargeBumperDuration
	{
		get { return this._GetValue<float>(SkillDefines.eAbilityType.ChargeBumperDuration); }
		set { this._SetValue<float>(SkillDefines.eAbilityType.ChargeBumperDuration, Mathf.Max(value, 0.0f)); }//  차지 범퍼카로 향상
	}

	public int m_AddTotalScoreMin
	{
		get { return this._GetValue<int>(SkillDefines.eAbilityType.AddTotalScoreMin); }
		set { this._SetValue<int>(SkillDefines.eAbilityType.AddTotalScoreMin, Mathf.Max(value, 0)); }// 종합전 최소 점수 191005
	}

	public int m_AddTotalScoreMax
	{
		get { return this._GetValue<int>(SkillDefines.eAbilityType.AddTotalScoreMax); }
		set { this._SetValue<int>(SkillDefines.eAbilityType.AddTotalScoreMax, Mathf.Max(value, 0)); }// 종합전 최대 점수 191005
	}

	public void Init()
	{
		_Build();
	}

	public void EquipAbility(Skill.ActionResultData data, int lv)
	{
		SkillDefines.eAbilityType type = data.abilityType;

		// Returns without change when the enum's integer value is not below the number of built
		// entries. For example, it returns if the dictionary is still empty because Init has not
		// run.
		if ((int)type >= m_AbilityList.Count)
			return;

		object unknown = m_AbilityList[type];
		// The amount to add comes from the skill data for the given level. It is a float even for
		// integer abilities.
		float changed = data.GetAbilityValue(lv);

		// This is an exact type comparison, so a holder of a derived type would match neither
		// branch and would reach the error path.
		if (unknown.GetType() == typeof(IntCrypto))
		{
			// The float is truncated toward zero before it is added: 2.7 adds 2 and -0.5 adds 0.
			// This writes through _SetValue directly, so the property clamps (the zero floor,
			// BumperCount's limit, MagnetLength's 0–10 range) are not applied to equipped values.
			this._SetValue<int>(type, this._GetValue<int>(type) + (int)changed);
		}
		else if (unknown.GetType() == typeof(FloatCrypto))
		{
			this._SetValue<float>(type, this._GetValue<float>(type) + changed);
		}
		else
		{
			Debug.LogError("[player ability::failed Equip data] type : " + data.abilityType.ToString());
			// Debug.Break pauses play in the editor so the unknown holder type is noticed.
			Debug.Break();
		}
	}

	T _GetValue<T>(SkillDefines.eAbilityType type)
	{
		// Throws KeyNotFoundException if the type was never added by _Build.
		QuickCrypto<T> refStandard = (QuickCrypto<T>)m_AbilityList[type];
		return refStandard.Get();
	}

	void _SetValue<T>(SkillDefines.eAbilityType type, T val)
	{
		QuickCrypto<T> refStandard = (QuickCrypto<T>)m_AbilityList[type];
		refStandard.Set(val);
	}

	void _Build()
	{
		// Clearing first lets Init run more than once, because Dictionary.Add would throw on a key
		// already present.
		m_AbilityList.Clear();

		// Every enum value below MaxCount needs a case here; one left out reaches default and is never
		// added to the dictionary.
		for (SkillDefines.eAbilityType type = 0; type < SkillDefines.eAbilityType.MaxCount; ++type)
		{
			// Stacked case labels share the value of the last label in the group. OilConsumeFactor
			// starts at 0 like AccelAddFactor, and CrashPenaltyFactor starts at 1 like
			// FrontSensorFactor.
			switch (type)
			{
				// 기본 로직 : 스킬에 의한 총 연속 기하 보너스
				case SkillDefines.eAbilityType.SubOilCount:		m_AbilityList.Add(type, new IntCrypto(0)); break;

				// 일반 로직 : 퍼센티지 계산, 두가지 제외 (10, 15)
				case SkillDefines.eAbilityType.OilConsumeFactor:
				case SkillDefines.eAbilityType.AccelAddFactor:	m_AbilityList.Add(type, new FloatCrypto(0.0f)); break; //기본값 0.0f는 계산식의 기본값으로 사용하므로 변경하면 안된다.
				// SlashKeepFactor is the only ability whose starting value is not 0 or 1.
				case SkillDefines.eAbilityType.SlashKeepFactor:	m_AbilityList.Add(type, new FloatCrypto(1.1f)); break;
				case SkillDefines.eAbilityType.CrashPenaltyFactor:
				case SkillDefines.eAbilityType.FrontSensorFactor: m_AbilityList.Add(type, new FloatCrypto(1.0f)); break;

				// 범퍼 로직 : 범퍼 시스템에 녹아 있음.
				case SkillDefines.eAbilityType.BumperCount:		m_AbilityList.Add(type, new IntCrypto(0)); break;
				// This starts at 1, so BumperCount can hold at most one bumper until the limit is
				// raised.
				case SkillDefines.eAbilityType.LimitBumperCount: m_AbilityList.Add(type, new IntCrypto(1)); break;

				// 누적 로직 : 즉시 반영으로 변경
				case SkillDefines.eAbilityType.ItemKeepDuration:
				case SkillDefines.eAbilityType.LastNitroDuration: m_AbilityList.Add(type, new FloatCrypto(0.0f)); break;

				// 특수 로직
				case SkillDefines.eAbilityType.MagnetLength:	m_AbilityList.Add(type, new FloatCrypto(0.0f)); break;

				// 기본 로직 오브젝트 획득 시 캐릭터가 가지는 보상 확률에 적용
				case SkillDefines.eAbilityType.GoldGainFactor:	m_AbilityList.Add(type, new FloatCrypto(1.0f)); break;	// 스킬 강화에 따른 보상 증가율

				// 기본 로직 : 아이템 획득 시 발생 확률
				case SkillDefines.eAbilityType.ItemGetBumperRate:
				case SkillDefines.eAbilityType.ItemGetMagnetRate:
				case SkillDefines.eAbilityType.ItemGetShadowRate:
				// All four item-get rates start at 0 and share one case group.
				case SkillDefines.eAbilityType.ItemGetNitroRate: m_AbilityList.Add(type, new FloatCrypto(0.0f)); break;

				case SkillDefines.eAbilityType.JewelComboDefence: m_AbilityList.Add(type, new IntCrypto(0)); break;

				// 기본 로직 : 최대 속도 증가 + 녹아 있음.
				// 이전 고민에 따라 구조 변경 : 캐릭터가 가진 최대 속도와 개조로 증가된 최대 속도를 기본 로직에 적용한다.
				case SkillDefines.eAbilityType.MaxSpeedFactor:	m_AbilityList.Add(type, new FloatCrypto(0.0f)); break;

				// 축소 비율 : 차 크기 + 녹아 있음.
				case SkillDefines.eAbilityType.MiniScaleFactor:	m_AbilityList.Add(type, new FloatCrypto(1.0f)); break;

				// 핸들 민감(감도) 증가
				case SkillDefines.eAbilityType.HandlingFactor:	m_AbilityList.Add(type, new FloatCrypto(1.0f)); break;
				// Float duration starting at 0. Equipped values add onto it directly.
				case SkillDefines.eAbilityType.ChargeBumperDuration: m_AbilityList.Add(type, new FloatCrypto(0.0f)); break;		// 범퍼 시스템 전용의 차지 시간

				case SkillDefines.eAbilityType.AddTotalScoreMin:	m_AbilityList.Add(type, new IntCrypto(0)); break;	// 종합 점수 기본 최소
				// Both score bounds start at 0 as integers, so equipped fractions are truncated
				// when added.
				case SkillDefines.eAbilityType.AddTotalScoreMax:	m_AbilityList.Add(type, new IntCrypto(0)); break;	// 종합 점수 기본 최대

				// Reached by any enum value below MaxCount that has no case. That type is then
				// missing from the dictionary, and later lookups of it throw.
				default:
					Debug.LogError("[player ability::failed assign data] type : " + type.ToString());
					Debug.Break();
					break;
			}

		}
	}
}
