/*
 * Shows one original skill in a UI row and sends its upgrade request. Init stores the skill,
 * subscribes to its netLinker's level-upgrade event and draws the labels. Each upgrade completion
 * redraws the row, whatever the result. Reset removes that subscription and must be called before
 * the row is discarded, so the skill's event stops calling into this component.
 */
using UnityEngine;

public class XClassOriginSkillUnit : MonoBehaviour {

	/// <summary>
	/// Each value indexes m_Labels, so the array needs at least Count entries, one per label role.
	/// </summary>
	public enum eOriginSkillLabel
	{
		SkillName = 0,
		SkillNextLv,
		SkillAbilityName,
		SkillAbilityValue,
		SkillAbilityType,
		SkillAbilityNextValue,
		SkillAbilityNextType,
		SkillUpgradeCost,
		SkillMaxLevel,
		Count
	};

	protected SkillDynamicData	m_sKillData;
	public GameObject NoneUpgradeObjs;
	public UILabel[] m_Labels;				//0:스킬명, 1:다음레벨, 2: 스킬설명, 3:스킬값, 4:스킬유니트, 5:다음값, 6:다음유니트, 7:비용, 8:맥스 레벨...
	public UISprite m_skillImage;
	/// <summary>
	/// Set by _UpdateUI from the skill's buyCostType; only Gold makes it true.
	/// </summary>
	public bool m_isGold = false;

	public void Init(SkillDynamicData skillData)
	{
		m_sKillData		= skillData;

		_AddEventListener ();
		_UpdateUI();
	}


	
	/// <summary>
	/// The gold check uses the cost of the next level. If gold is short, a popup is shown whose OK
	/// calls OnBuyGold, and no request is sent.
	/// </summary>
	public void OnUpgrade()
	{
		bool	bInstall = true;
		int next_level = m_sKillData.GetNextLevel();
		int cost = m_sKillData.staticData.GetUpgradeCost(next_level);
		if( CRSystem.instance.myMoney < cost)
		{
			PopUp.Create(PopUp.eStyle.OkCancel,gameObject,"OnBuyGold",string.Empty,"GoldEmpty");
			bInstall = false;
		}
		
		if(bInstall)
		{
			m_sKillData.netLinker.RequestLevelUpgrade();
		}
	}

	void OnBuyGold()
	{
		Vector3	vPos		= new Vector3(0, 0, -400.0f);
		GoldMain.Create(vPos);
	}


	private void _UpdateUI()
	{
		// The max-level label is hidden first and shown again only at the end of the method, when
		// the skill is at max level.
		NGUITools.SetActive(m_Labels[(int)eOriginSkillLabel.SkillMaxLevel].gameObject, false);

		// The localized name is a format string that takes the current level as its argument.
		string name_code = string.Format(Localization.instance.Get(m_sKillData.staticData.nameCode), m_sKillData.level);
		m_Labels[(int)eOriginSkillLabel.SkillName].text = name_code;

		string level_code = string.Format(Localization.instance.Get("ValueLevel"), m_sKillData.GetNextLevel());
		m_Labels[(int)eOriginSkillLabel.SkillNextLv].text = level_code;

		// Only the first action result drives the ability labels, so actionResultDataList must
		// hold at least one entry.
		Skill.ActionResultData resultData = m_sKillData.staticData.actionData.actionResultDataList[0];
		if (resultData == null)
		{
			Debug.LogWarning("_UpdateUI");
			return;
		}

		string skill_code = SkillDefines.GetAbilityDescriptionCode(m_sKillData.staticData.actionData.actionResultDataList[0].abilityType);
		string skill = Localization.instance.Get(skill_code);
		m_Labels[(int)eOriginSkillLabel.SkillAbilityName].text = skill;

		int next_level	= m_sKillData.GetNextLevel();
		// Abs makes negative ability values display as positive numbers.
		float current_ability_value			= Mathf.Abs(resultData.GetAbilityValue(m_sKillData.level));
		float nextlevel_ability_value = Mathf.Abs(resultData.GetAbilityValue(next_level));

		// Rate values are shown as percentages, for example 0.15 becomes 15.
		if (resultData.UnitType == SkillDefines.eUnitType.Rate) {
			current_ability_value *= 100.0f;
			nextlevel_ability_value *= 100.0f;
		}

		m_Labels[(int)eOriginSkillLabel.SkillAbilityValue].text = current_ability_value.ToString();
		m_Labels[(int)eOriginSkillLabel.SkillAbilityNextValue].text = nextlevel_ability_value.ToString();


		string valueUnit = Localization.instance.Get(resultData.UnitType.ToString());
		m_Labels[(int)eOriginSkillLabel.SkillAbilityType].text = valueUnit;
		m_Labels[(int)eOriginSkillLabel.SkillAbilityNextType].text = valueUnit;

		int cost = m_sKillData.staticData.GetUpgradeCost(m_sKillData.GetNextLevel());
		m_Labels[(int)eOriginSkillLabel.SkillUpgradeCost].text = cost.ToString();

		if (m_sKillData.staticData.buyCostType == CRSystem.eCostType.Gold)
		{
			m_isGold = true;
		}
		else
		{
			m_isGold = false;
		}

		m_skillImage.spriteName = m_sKillData.staticData.iconFileName;

		// At max level the upgrade controls are hidden and the max-level label is shown in their
		// place.
		if (m_sKillData.IsMaxLevel())
		{
			NGUITools.SetActive(NoneUpgradeObjs, false);
			NGUITools.SetActive(m_Labels[(int)eOriginSkillLabel.SkillMaxLevel].gameObject, true);
		}
		else
		{
			NGUITools.SetActive(NoneUpgradeObjs, true);
		}
	}


	//원래의 종료가 UnityEngine.Object의 Destroy는 사용하지 않는다.
	public void Reset()
	{
		_RemoveEventListener();
	}

	void OnClickUnit()
	{
		Rclass_DescPop.Create(m_sKillData.staticData, m_sKillData.level);
	}

	private void _AddEventListener()
	{
		m_sKillData.netLinker.Event_LevelUpgrade += OnComplateLevelUpgrade;
	}

	/// <summary>
	/// The row redraws even when the upgrade failed, so the labels always follow the skill's
	/// current data.
	/// </summary>
	void OnComplateLevelUpgrade(DataNetLinkerResult result, SkillDynamicData skillDynamicData)
	{
		_UpdateUI();
	}

	private void _RemoveEventListener()
	{
		m_sKillData.netLinker.Event_LevelUpgrade -= OnComplateLevelUpgrade;
	}

	/// <summary>
	/// This sends the upgrade request directly, without the gold check that OnUpgrade performs.
	/// </summary>
	void OnClickUpgrade()
	{
		m_sKillData.netLinker.RequestLevelUpgrade();
	}
}
