/*
 * Holds skill enums and helpers that turn an enum value into a localisation key by adding a prefix
 * to its name; for example, eUnitType.Second becomes SkillUnitType_Second. StrToEnum maps names
 * back to values by comparing each value's ToString with the input, and returns MaxCount when
 * nothing matches.
 */
using UnityEngine;

public class SkillDefines 
{
	public enum eSkillType
	{
		Passive = 0,
		Active,

		MaxCount,
	}
	public enum eSlotType
	{
		Origin = 0,
		Addtion,
		Other,		// 차종/유저 공통 스킬 

		MaxCount	
	}
	/// <summary>
	/// The server's skillType: 1 for a car's origin skill, 2 for an added one.
	/// </summary>
	public enum eEquipType
	{
		Origin = 1,
		Addtion,
	}
	public enum eUnitType
	{
		None = 0,
		Rate,
		Second,
		Count,

		MaxCount
	}
	public static string GetUnitCode( eUnitType eType )
	{
		System.Text.StringBuilder kSB = new System.Text.StringBuilder();
		kSB.Append( "SkillUnitType_" );
		kSB.Append( eType.ToString() );
		return kSB.ToString();
	}
	public enum eAbilityType
	{
		SubOilCount = 0,  		// 0~n승급
		OilConsumeFactor,		// -%승급
		AccelAddFactor,			// +%승급
        SlashKeepFactor,        // +%승급
		CrashPenaltyFactor,		// -%승급
		FrontSensorFactor,		// +%승급
		BumperCount,			// 0~n승급
		LimitBumperCount,		// 0~n승급
		ItemKeepDuration,		// +n초승급
		LastNitroDuration,		// +n초승급	
		MagnetLength,			// +m승급
		GoldGainFactor,			// +%승급
		ItemGetBumperRate,		// +%승급
		ItemGetMagnetRate,		// +%승급
		ItemGetShadowRate,		// +%승급
		ItemGetNitroRate,		// +%승급
        JewelComboDefence,      // +%승급
		MaxSpeedFactor,			// 차종고유능력(맥스스피드 )
		MiniScaleFactor,		// 차종고유능력(크기)
		HandlingFactor,			// 차종고유능력(핸들링)
		ChargeBumperDuration,	// +s승급 0(비활성)

		AddTotalScoreMin,
		AddTotalScoreMax,

		MaxCount
	}
	public static string GetAbilityDescriptionCode( eAbilityType eType )
	{
		// For example, eAbilityType.BumperCount gives SkillAbilityDesc_BumperCount. A value
		// outside the enum gives its number after the prefix.
		System.Text.StringBuilder kSB = new System.Text.StringBuilder();
		kSB.Append( "SkillAbilityDesc_" );
		kSB.Append( eType.ToString() );
		return kSB.ToString();
	}
	//=========================================================
	// 문자열 -> enum
	//=========================================================
	public class StrToEnum
	{
		public static eSkillType GetSkillType( string str )
		{
			// A linear scan over 0 to MaxCount minus one. The match is exact and case-sensitive,
			// so "active" returns MaxCount.
			for( int i = 0; i < (int)SkillDefines.eSkillType.MaxCount; ++i )
			{
				if( ((SkillDefines.eSkillType)i).ToString() == str )
				{
					return (SkillDefines.eSkillType)i;
				}
			}
			return SkillDefines.eSkillType.MaxCount;
		}
		public static eSlotType GetSlotType( string str )
		{
			for( int i = 0; i < (int)SkillDefines.eSlotType.MaxCount; ++i )
			{
				if( ((SkillDefines.eSlotType)i).ToString() == str )
				{
					return (SkillDefines.eSlotType)i;
				}
			}
			return SkillDefines.eSlotType.MaxCount;
		}
		public static eAbilityType GetAbilityType( string str )
		{
			for( int i = 0; i < (int)SkillDefines.eAbilityType.MaxCount; ++i )
			{
				if( ((SkillDefines.eAbilityType)i).ToString() == str )
				{
					return (SkillDefines.eAbilityType)i;
				}
			}
			return SkillDefines.eAbilityType.MaxCount;
		}
		public static eUnitType GetUnitType( string str )
		{
			// Null or empty input returns None instead of the MaxCount not-found value, so a
			// missing unit counts as valid.
			if( str == null || str == string.Empty )
			{
				return SkillDefines.eUnitType.None;
			}
			for( int i = 0; i < (int)SkillDefines.eUnitType.MaxCount; ++i )
			{
				if( ((SkillDefines.eUnitType)i).ToString() == str )
				{
					return (SkillDefines.eUnitType)i;
				}
			}
			return SkillDefines.eUnitType.MaxCount;
		}
	}

	public static int ms_AddtionSkillMaxCount = 2;

	public static string GetSlotTypeCode( eSlotType eType )
	{
		System.Text.StringBuilder kSB = new System.Text.StringBuilder();
		kSB.Append( "SkillSlotType_" );
		kSB.Append( eType.ToString() );
		return kSB.ToString();
	}
}
