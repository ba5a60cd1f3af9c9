/*
 * Shows a car's equipped skills: Init stores the car, sets up the origin and addition skill forms,
 * and fills the origin slot from the car's skill data. Reset clears both forms and drops the
 * stored car.
 */
using UnityEngine;
using System.Collections.Generic;


public class UICarEquipSkill : MonoBehaviour {

	public Xclass_OriginSkillAddUnit	m_OriginSkillForm;
	public Xclass_AdditionSkillAddUnit	m_AddtionSkillForm;
	public UILabel						m_TitleCarNameLabel;

	protected CarDynamicData	m_CarData =	null;
	protected CarSkillData		m_CarSkillData = null;

	public void Init( CarDynamicData carData )
	{
		m_CarData = carData;
		m_CarSkillData	= m_CarData.skillData;
		
		m_OriginSkillForm.Init();
		
		m_AddtionSkillForm.Init(m_CarData);
		
		UpdateOriginSkillUI();
	}                         

	protected void UpdateOriginSkillUI()
	{
		m_TitleCarNameLabel.text	= Localization.instance.Get(m_CarData.carNameCode);
		
		// 본체( origin 고유스킬 )		 
		List<SkillDynamicData> skillDataCon = m_CarSkillData.GetEquipSkillContainer(SkillDefines.eSlotType.Origin);
		
		// A car with no origin skill leaves the form as its Init set it; otherwise only the first
		// entry is shown.
		if(skillDataCon.Count == 0)
		{
			return;
		}
		
		SkillDynamicData skillDynamicData = skillDataCon[0];
		m_OriginSkillForm.SetOriginalkill(skillDynamicData);
	}
	
	public void Reset()
	{
		m_OriginSkillForm.Reset();
		m_AddtionSkillForm.Reset();
		
		m_CarData = null;
		m_CarSkillData = null;
	}
}
