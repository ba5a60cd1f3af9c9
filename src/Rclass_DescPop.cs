/*
 * Describes one skill in a popup: icon, name, slot type, level, effect text and the ability value
 * at levels 1 to 3. Create destroys any earlier instance, instantiates the prefab under the
 * "Popup" root at z -450, keeps it in a static field and fills it through SetDescLabels.
 * ReleaseObject and the exit handler destroy it.
 */
using UnityEngine;

public class Rclass_DescPop : MonoBehaviour 
{
	/// <summary>
	/// Each value indexes m_DescLabels, so the inspector array must hold labels in this order with
	/// at least MaxCount (13) entries.
	/// </summary>
	public enum eDescLabels
	{
		SkillName,
		SkillType,
		SkillLevel,
		SkilEffect,
		SkillAbility_LvOne,
		SkillAbility_LvTwo,
		SkillAbility_LvThree,
		SkillAbility_Value_LvOne,
		SkillAbility_Value_LvTwo,
		SkillAbility_Value_LvThree,
		SkillAbility_ValueType_LvOne,
		SkillAbility_ValueType_LvTwo,
		SkillAbility_ValueType_LvThree,
		MaxCount
	};
	
	public UILabel[] m_DescLabels;
	public UISprite	m_SkillIconSprite;
	
	static Rclass_DescPop ms_Instance = null;
	
	public static Rclass_DescPop Create ( Skill.SkillData skillData, int skillLevel )
	{
		ReleaseObject();
		//Create window
		GameObject clone = Instantiate(Resources.Load("UI/Rclass_DescPop")) as GameObject;
		//Create Parent
		GameObject objParent = GameObject.FindGameObjectWithTag("Popup");
		
		if(objParent != null)
		{
			clone.transform.parent = objParent.transform;
			clone.transform.localPosition = new Vector3(0,0,-450);
			clone.transform.localRotation = Quaternion.identity;
			clone.transform.localScale = Vector3.one;
		}
		
		ms_Instance = clone.GetComponent<Rclass_DescPop>();
		
		ms_Instance.SetDescLabels(skillData, skillLevel);
		
		return ms_Instance;
	}
	
	/// <summary>
	/// Reads only the first action result of the skill, so that list must hold at least one entry.
	/// A level of 0 or below shows the not-learned text instead of a number.
	/// </summary>
	public void SetDescLabels(Skill.SkillData skillData, int skillLevel)
	{
		m_SkillIconSprite.spriteName = skillData.iconFileName;
		
		// 스킬 이름
		string skillName = Localization.instance.Get(skillData.nameCode + "_NoneLv");
		// The title uses the "_NoneLv" key variant, so no level number is formatted into the name.
		m_DescLabels[(int)eDescLabels.SkillName].text = skillName;
		
		// 스킬 타입
		string typeCode = SkillDefines.GetSlotTypeCode( skillData.slotType );
		m_DescLabels[(int)eDescLabels.SkillType].text = Localization.instance.Get(typeCode);
		
		// 스킬 레벨
		if(skillLevel <= 0)
		{
			m_DescLabels[(int)eDescLabels.SkillLevel].text = Localization.instance.Get("HaveNotLevel");
		}
		else
		{
			m_DescLabels[(int)eDescLabels.SkillLevel].text = string.Format(Localization.instance.Get("ValueLevel"), skillLevel);
		}
		
		// 스킬 효과
		string effect = Localization.instance.Get(skillData.descriptionCode);
		m_DescLabels[(int)eDescLabels.SkilEffect].text = effect;
		
		// 스킬 능력치 ( 단계별 3개 )
		string abilityCode = SkillDefines.GetAbilityDescriptionCode(skillData.actionData.actionResultDataList[0].abilityType);
		string abilityName = Localization.instance.Get(abilityCode);
		m_DescLabels[(int)eDescLabels.SkillAbility_LvOne].text = abilityName;
		m_DescLabels[(int)eDescLabels.SkillAbility_LvTwo].text = abilityName;
		m_DescLabels[(int)eDescLabels.SkillAbility_LvThree].text = abilityName;
		
		// Rate values are scaled to percent, so a stored 0.15 shows as 15; other unit types are
		// shown as stored.
		float valueUnit = skillData.actionData.actionResultDataList[0].UnitType == SkillDefines.eUnitType.Rate ? 100.0f : 1.0f;
		
		// 스킬 능력치 값 ( 단계별 3개 )	- 기획팀에서 음수는 어차피 스킬 효과로 표현하고 수치에 표현하지 않겠다해서 절대값으로 제거
		m_DescLabels[(int)eDescLabels.SkillAbility_Value_LvOne].text = Mathf.Abs(skillData.actionData.actionResultDataList[0].GetAbilityValue(1) * valueUnit).ToString();
		m_DescLabels[(int)eDescLabels.SkillAbility_Value_LvTwo].text = Mathf.Abs(skillData.actionData.actionResultDataList[0].GetAbilityValue(2) * valueUnit).ToString();
		m_DescLabels[(int)eDescLabels.SkillAbility_Value_LvThree].text = Mathf.Abs(skillData.actionData.actionResultDataList[0].GetAbilityValue(3) * valueUnit).ToString();
		
			
		// 스킬 능력치 포맷		
		string abilityValueType = Localization.instance.Get(skillData.actionData.actionResultDataList[0].UnitType.ToString());
		m_DescLabels[(int)eDescLabels.SkillAbility_ValueType_LvOne].text = abilityValueType;
		m_DescLabels[(int)eDescLabels.SkillAbility_ValueType_LvTwo].text = abilityValueType;
		m_DescLabels[(int)eDescLabels.SkillAbility_ValueType_LvThree].text = abilityValueType;
		
	}
	
	public static void ReleaseObject()
	{
		if(ms_Instance == null)
			return;
		
		DestroyImmediate(ms_Instance.gameObject);
		ms_Instance = null;
	}

	//나가기
	private void OnExit(){ReleaseObject();}

}
