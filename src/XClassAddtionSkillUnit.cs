/*
 * Shows one addition-skill slot on a car. Init switches from the empty view to the filled view,
 * subscribes to the skill's level-upgrade event and draws the labels, and each completed upgrade
 * redraws them. Reset unsubscribes, clears the data and shows the empty view again. Click handlers
 * open a description popup, ask to confirm an upgrade (offering the gold shop when money is
 * short), or on double click ask to detach the skill.
 */
using UnityEngine;

public class XClassAddtionSkillUnit : MonoBehaviour
{
    /// <summary>
    /// Indexes into m_Labels, so the inspector array must follow this order.
    /// </summary>
    public enum eAdditionSkillLabel
    {
        SkillName = 0,
        SkillNextLv,
        SkillAbilityName,
        SkillAbilityValue,
        SkillAbilityType,
		SkillAbilityNextValue,
		SkillAbilityNextType,
        SkillUpgradeCost,
        SkillMaxLabel,        
        
        Count
    }
    
    protected SkillDynamicData  m_sKillData = null;
    protected CarDynamicData    m_CarData = null;

    public UILabel[] m_Labels;
    public UISprite m_skillImage;

    public GameObject m_emptySkill;
    public GameObject m_HaveSkill;
    private LocalizePool local;
    
    public GameObject   m_NoneUpdateObjs;
    
    /// <summary>
    /// True between Init and Reset; the double-click handler ignores clicks while it is false.
    /// </summary>
    private bool        m_IsInitialize = false;

    public void Init(CarDynamicData carData, SkillDynamicData skillData)
    {
        NGUITools.SetActive(m_emptySkill, false);
        NGUITools.SetActive(m_HaveSkill, true);
        
        m_IsInitialize = true;
        
        m_CarData = carData;
        m_sKillData = skillData;
        // Each Init adds one subscription and only Reset removes it, so Reset should run before
        // the slot is given another skill.
        _AddEventListener();
        _UpdateUI();
    }

    private void _UpdateUI()
    {
		// 스킬 이름
		string skillName = string.Format( Localization.instance.Get(m_sKillData.staticData.nameCode),m_sKillData.level); 
        m_Labels[(int)eAdditionSkillLabel.SkillName].text = skillName; 
        
        
        
		Skill.ActionResultData resultData = m_sKillData.staticData.actionData.actionResultDataList[0];
		// If the first action result is null, only the name label is updated, and the ability
		// labels and icon keep their earlier values.
		if(resultData == null)
		{
			Debug.LogWarning("_UpdateUI");
			return;
		}        


        // 능력치
		string abilityCode = SkillDefines.GetAbilityDescriptionCode(m_sKillData.staticData.actionData.actionResultDataList[0].abilityType);

        string abilityName = Localization.instance.Get(abilityCode);
		m_Labels[(int)eAdditionSkillLabel.SkillAbilityName].text = abilityName;

	
		// 현재 값

		float value = Mathf.Abs( resultData.GetAbilityValue(m_sKillData.level));
		// The absolute value is taken first, then Rate is scaled to percent, so -0.1 shows as 10.
		if( resultData.UnitType == SkillDefines.eUnitType.Rate)
		    value = value * 100.0f;
		
        m_Labels[(int)eAdditionSkillLabel.SkillAbilityValue].text = value.ToString();
        
        
        // 단위 타입
        string  abilityValueType = Localization.instance.Get(resultData.UnitType.ToString());
        m_Labels[(int)eAdditionSkillLabel.SkillAbilityType].text = abilityValueType;
   
   
        // 만랩 검사
        if(m_sKillData.IsMaxLevel())
        {
	        NGUITools.SetActive(m_Labels[(int)eAdditionSkillLabel.SkillUpgradeCost].gameObject, false);
	        NGUITools.SetActive(m_Labels[(int)eAdditionSkillLabel.SkillNextLv].gameObject, false);
	        NGUITools.SetActive(m_Labels[(int)eAdditionSkillLabel.SkillAbilityNextValue].gameObject, false);
	        NGUITools.SetActive(m_Labels[(int)eAdditionSkillLabel.SkillAbilityNextType].gameObject, false);
	        NGUITools.SetActive(m_NoneUpdateObjs, false);
	        
	        m_Labels[(int)eAdditionSkillLabel.SkillMaxLabel].alpha = 1.0f;
        }
        else
        {
	        NGUITools.SetActive(m_Labels[(int)eAdditionSkillLabel.SkillUpgradeCost].gameObject, true);
	        NGUITools.SetActive(m_Labels[(int)eAdditionSkillLabel.SkillNextLv].gameObject, true);
	        NGUITools.SetActive(m_Labels[(int)eAdditionSkillLabel.SkillAbilityNextValue].gameObject, true);
	        NGUITools.SetActive(m_Labels[(int)eAdditionSkillLabel.SkillAbilityNextType].gameObject, true);
	        NGUITools.SetActive(m_NoneUpdateObjs, true);
	        
	        m_Labels[(int)eAdditionSkillLabel.SkillMaxLabel].alpha = 0.0f;
			                
			// 강화 비용      
			int      level      = m_sKillData.GetNextLevel();
			int      nextPrice  = m_sKillData.staticData.GetUpgradeCost(level);
			m_Labels[(int)eAdditionSkillLabel.SkillUpgradeCost].text = nextPrice.ToString();
			
			
			// 레벨
			string nextLevel = string.Format(Localization.instance.Get("ValueLevel"), level);
			
			m_Labels[(int)eAdditionSkillLabel.SkillNextLv].text = nextLevel;
			
			
			// 강화 스킬 능력치
			float nextValue = Mathf.Abs( resultData.GetAbilityValue(level));
			if( resultData.UnitType == SkillDefines.eUnitType.Rate)
			    nextValue = nextValue * 100.0f;
			
	        m_Labels[(int)eAdditionSkillLabel.SkillAbilityNextValue].text = nextValue.ToString();

			m_Labels[(int)eAdditionSkillLabel.SkillAbilityNextType].text = abilityValueType;
        }
      
        
        // 스킬 이미지
        m_skillImage.spriteName = m_sKillData.staticData.iconFileName;
        		
    }           

	public void Reset()
	{
		// The unsubscribe must come before m_sKillData is nulled, because the removal goes through
		// that object.
		_RemoveEventListener();
		
		m_sKillData = null;
		m_CarData = null;
		
		m_IsInitialize = false;
		
		_SetEmptyUI();
	}                   
	
	private void _SetEmptyUI()
	{
		NGUITools.SetActive(m_emptySkill, true);
		NGUITools.SetActive(m_HaveSkill, false);
	}

	
	// 스킬 이벤트
	private void _AddEventListener()
	{
		m_sKillData.netLinker.Event_LevelUpgrade +=  new SkillDynamicDataNetLinker.EventHandle_LevelUpgrade(OnComplateLevelUpgrade);
	}
	
	private void OnComplateLevelUpgrade( DataNetLinkerResult result, SkillDynamicData skillDynamicData )
	{
		// Redraws whatever the result is, reading the current state of the shared skill data.
		_UpdateUI();
	}
    
    private void _RemoveEventListener()
    {
		if(m_sKillData != null)
		{
			// A new delegate for the same method and target compares equal to the one added, so
			// this removes it.
			m_sKillData.netLinker.Event_LevelUpgrade -=  new SkillDynamicDataNetLinker.EventHandle_LevelUpgrade(OnComplateLevelUpgrade);
		}

    }
    
    
    //강화 클릭
    private void OnClickUpgrade()
    {
		string name = Localization.instance.Get(m_sKillData.staticData.nameCode + "_NoneLv");
		
        PopUp.Create(PopUp.eStyle.OkCancel, this.gameObject, "OnClickUpgradeOK", string.Empty, "SkillUpgradeAlertMessage",
        				name);
    }
    
    private void OnClickUpgradeOK()
    {
		int			level		= m_sKillData.GetNextLevel();
		int			nextPrice	= m_sKillData.staticData.GetUpgradeCost(level);
		        
		// Money is checked on the client before any request; with too little, the popup calls
		// OnBuyGold to offer the gold shop.
		if(CRSystem.instance.myMoney	< nextPrice)
		{
	        PopUp.Create(PopUp.eStyle.OkCancel, this.gameObject, "OnBuyGold", string.Empty,"GoldEmpty");
			return;
		}
        
        // The redraw comes later, through the upgrade event subscribed in Init.
        m_sKillData.netLinker.RequestLevelUpgrade();
    }
    
    //골드샵 오픈
    private void OnBuyGold()
    {
            Vector3		vPosition = new Vector3(0, 0, -400);
            GoldMain.Create(vPosition);
    }
      
    private void OnClickUnit()
    {
	  Debug.Log("///////////////////////////////////////////OnClickUnit");
      Rclass_DescPop.Create(m_sKillData.staticData, m_sKillData.level);
    }
    
   
    private void OnDClickUnit()
    {
        if(!m_IsInitialize)
            return;        	
            
		string name = Localization.instance.Get(m_sKillData.staticData.nameCode);
		
		// %d/3 레벨 형식  ex) 말벌 리액션 웰 1/3
		name = string.Format(name,m_sKillData.level);
            
        PopUp.Create(new Vector3(0,0,-450), PopUp.eStyle.OkCancel, this.gameObject, "OnDetachOK", 
			string.Empty, "DetachSkill",name);
    }
    
    private void OnDetachOK()
    {
        // Asks the car to detach this skill; the slot itself is not reset here.
        m_CarData.netLinker.RequestDetachSkill(m_sKillData);
    }
}
