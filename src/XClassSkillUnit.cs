/*
 * One slot in the skill inventory list. A slot is either owned, holding a SkillDynamicData, or not
 * owned, holding a static Skill.SkillData. Each Init sets the slot type, draws the slot and
 * subscribes to events. Owned slots listen for the skill's level upgrade and the car's attach and
 * detach events; unowned slots listen for the car's buy event. A successful buy turns the slot
 * into an owned one. Button handlers check currency and open confirmation popups, which call back
 * into this component by method name.
 */
using UnityEngine;

public class XClassSkillUnit : MonoBehaviour {

	/// <summary>
	/// Indexes m_InvenLabels.
	/// </summary>
	public enum eInvenLabel	
	{
		SkillName = 0,
		SkillDesc,
		SkillCost,
		SkillUpGradeCost,
		SkillMaxLv,
		count
	};
	/// <summary>
	/// Indexes m_InvenObjs.
	/// </summary>
	public enum eInvenObjs
	{
		BtnBuy = 0,
		BtnUpgrade,
		EquipAltertBox,
		count
	};
	/// <summary>
	/// Indexes m_CostSprite; only one of these icons is visible at a time.
	/// </summary>
	public enum eInvenCostSprite
	{
		CostCoin = 0,
		CostTrophy,
		count
	};

	public UILabel[] m_InvenLabels;             // 0 : 스킬명, 1: 설명, 2 : 가격, 3: 업그레이드 가격
	public UISprite[] m_InvenSprits;            // 잠금

	public UISprite[] m_CostSprite;
	public UISprite m_SkillSprite;
	public UISprite	m_NewTagSprite;

	public GameObject[] m_InvenObjs;			//0 : 구매, 1 : 업그레이드, 2 : 장착중

	protected CarDynamicData m_CarDynamicData;
	protected Skill.SkillData m_DontHaveSkillData;
	protected SkillDynamicData	m_HaveSkillData;

	/// <summary>
	/// MaxCount means no Init has run yet, and in that state Reset does nothing.
	/// </summary>
	protected eSlotType	m_CurSlotType	= eSlotType.MaxCount;

	public enum eSlotType
	{
		HaveSkill		= 0,
		DontHaveSkill	= 1,
		MaxCount		= 2,
	}

	/// <summary>
	/// This must be called before either Init method, because the listeners and purchase requests
	/// use the car's netLinker.
	/// </summary>
	public void SetCarDynamicData(CarDynamicData carDynamicData)
	{
		m_CarDynamicData	= carDynamicData;
	}

	public void InitDontHaveSkill(Skill.SkillData skillData)
	{
		m_CurSlotType = eSlotType.DontHaveSkill;
		m_DontHaveSkillData = skillData;

		_UpdateDontHaveSkillUI ();

		AddEventListenerDontHaveSkill ();
	}

	public void ResetDontHaveSkill()
	{
		RemoveEventListenerDontHaveSkill ();
		// m_CurSlotType is left as it is; the caller either discards the slot or calls
		// InitHaveSkill next.
		m_DontHaveSkillData = null;
	}



	public void InitHaveSkill(SkillDynamicData skillData)
	{
		m_CurSlotType = eSlotType.HaveSkill;
		m_DontHaveSkillData = null;
		m_HaveSkillData = skillData;

		_UpdateHaveSkillUI ();

		AddEventListenerHaveSkill ();
	}

	/// <summary>
	/// Only the listeners are removed; m_HaveSkillData keeps its value.
	/// </summary>
	protected void ResetHaveSkill()
	{
		RemoveEventListenerHaveSkill ();
	}

	public void Reset()
	{
		_ResetCurrentSlotTypeState ();
	}

	/// <summary>
	/// Which listeners are removed depends on the slot type, matching the set that was added by the
	/// last Init.
	/// </summary>
	protected void _ResetCurrentSlotTypeState()
	{
		if( m_CurSlotType == eSlotType.MaxCount )
		{
			return;
		}

		//변경이 일어날 수 있는 몇개 개의 State 가 있다.

		if (m_CurSlotType == eSlotType.HaveSkill)
		{
			ResetHaveSkill ();
		}
		else
		{
			ResetDontHaveSkill ();
		}

	}




	/// <summary>
	/// Both icons are hidden first, then exactly one is shown. Owned slots always show the coin
	/// icon, because their upgrade is checked against gold.
	/// </summary>
	void SetCostType()
	{
		m_CostSprite[(int)eInvenCostSprite.CostCoin].alpha = 0.0f;
		m_CostSprite[(int)eInvenCostSprite.CostTrophy].alpha = 0.0f;

		if (m_CurSlotType == eSlotType.HaveSkill)
		{
			m_CostSprite[(int)eInvenCostSprite.CostCoin].alpha = 1.0f;
		}
		else
		{
			if (m_DontHaveSkillData.buyCostType == CRSystem.eCostType.Gold)
			{
				m_CostSprite[(int)eInvenCostSprite.CostCoin].alpha = 1.0f;
			}
			else
			{
				m_CostSprite[(int)eInvenCostSprite.CostTrophy].alpha = 1.0f;
			}
		}
	}

	void OnClickUpgrade()
	{
		if( m_CurSlotType == eSlotType.DontHaveSkill )
		{
			Debug.LogWarning ("call error");
			return;
		}

		m_HaveSkillData.netLinker.RequestLevelUpgrade ();
	}




	protected void _UpdateDontHaveSkillUI()
	{
		_UpdateStateDataUI (m_DontHaveSkillData);

		NGUITools.SetActive (m_InvenObjs [(int)eInvenObjs.BtnBuy], true);
		NGUITools.SetActive (m_InvenObjs [(int)eInvenObjs.BtnUpgrade], false);
		NGUITools.SetActive (m_InvenObjs [(int)eInvenObjs.EquipAltertBox], false);

		m_InvenLabels[(int)eInvenLabel.SkillMaxLv].alpha = 0.0f;

		// Unowned skills use the "_NoneLv" variant of the name key, which takes no level argument.
		string name = Localization.instance.Get (m_DontHaveSkillData.nameCode + "_NoneLv");
		m_InvenLabels [(int)eInvenLabel.SkillName].text = name;

		m_InvenLabels[(int)eInvenLabel.SkillCost].text			= m_DontHaveSkillData.buyCost.ToString();

		SetCostType ();
	}

	protected void _UpdateStateDataUI(Skill.SkillData skillData)
	{
		m_SkillSprite.spriteName = skillData.iconFileName;
		m_NewTagSprite.alpha = 0.0f;

		// The description comes from the first action result's ability type.
		string skill = SkillDefines.GetAbilityDescriptionCode(skillData.actionData.actionResultDataList[0].abilityType);
		string skillDesc = Localization.instance.Get(skill);
		m_InvenLabels[(int)eInvenLabel.SkillDesc].text = skillDesc;


		if (skillData.isNewSkill)
		{
			m_NewTagSprite.alpha = 1.0f;
		}
	}

	protected void _UpdateHaveSkillUI()
	{
		NGUITools.SetActive (m_InvenObjs [(int)eInvenObjs.BtnBuy], false);

		_UpdateStateDataUI (m_HaveSkillData.staticData);

		if (m_HaveSkillData.isEquipSkill)
		{
			NGUITools.SetActive(m_InvenObjs[(int)eInvenObjs.EquipAltertBox], true);
		}
		else
		{
			NGUITools.SetActive(m_InvenObjs[(int)eInvenObjs.EquipAltertBox], false);
		}


			
		string name_code		= string.Format(Localization.instance.Get(m_HaveSkillData.staticData.nameCode),m_HaveSkillData.level);
		m_InvenLabels[(int)eInvenLabel.SkillName].text				= name_code;

		// At max level the upgrade button is hidden, and the upgrade cost label keeps whatever
		// text it had before.
		if (m_HaveSkillData.IsMaxLevel())
		{
			NGUITools.SetActive(m_InvenObjs[(int)eInvenObjs.BtnUpgrade], false);
			m_InvenLabels[(int)eInvenLabel.SkillMaxLv].alpha = 1.0f;
		}
		else
		{
			NGUITools.SetActive(m_InvenObjs[(int)eInvenObjs.BtnUpgrade], true);
			m_InvenLabels[(int)eInvenLabel.SkillMaxLv].alpha = 0.0f;

			int level				= m_HaveSkillData.GetNextLevel();
			int cost				= m_HaveSkillData.staticData.GetUpgradeCost(level);
			m_InvenLabels[(int)eInvenLabel.SkillUpGradeCost].text = cost.ToString();
		}


		SetCostType ();
	}



	#region button evevnt


	/// <summary>
	/// The currency follows buyCostType. On a shortfall, a popup is shown whose OK calls OnBuyGold
	/// or OnBuyTrophy. Otherwise a confirmation popup is shown whose OK calls OnSkillBuyOK, which
	/// sends the buy request.
	/// </summary>
	void OnBuySkill()
	{
		if (m_CurSlotType == eSlotType.HaveSkill)
		{
			Debug.LogWarning("call error");
			return;
		}

		// 돈이나 트로피 체크.

		bool bInstall = true;

		// Purchase currency follows buyCostType: Gold means gold, anything else means
		// trophies.
		if (m_DontHaveSkillData.buyCostType == CRSystem.eCostType.Gold)
		{
			if (CRSystem.instance.myMoney < m_DontHaveSkillData.buyCost)
			{
				Vector3 vPos = new Vector3(0.0f, 0.0f, -450.0f);
				
				PopUp.Create(vPos, PopUp.eStyle.OkCancel, gameObject, "OnBuyGold", string.Empty, "GoldEmpty");
				bInstall = false;
			}
		}
		else
		{
			if (CRSystem.instance.myTrophy < m_DontHaveSkillData.buyCost)
			{
				Vector3 vPos = new Vector3(0.0f, 0.0f, -450.0f);
				
				PopUp.Create(vPos, PopUp.eStyle.OkCancel, gameObject, "OnBuyTrophy", string.Empty, "ShortTrophy");
				
				bInstall = false;
			}
		}
		
		if (bInstall)
		{
			//확인 되었습니다.
			string sMessage = Localization.instance.Get(m_DontHaveSkillData.nameCode + "_NoneLv");

			Vector3 vPos = new Vector3(0.0f, 0.0f, -450.0f);
			PopUp.Create(vPos, PopUp.eStyle.OkCancel, gameObject, "OnSkillBuyOK", string.Empty, "BuySkill",sMessage);
		}

		
	}

	void OnBuyTrophy()
	{
		Vector3 vPos = new Vector3(0.0f, 0.0f, -450.0f);
		ShopTrophy.Create(vPos);
	}

	void OnSkillBuyOK()
	{
		m_CarDynamicData.netLinker.RequestBuySkill (m_DontHaveSkillData);
	}

	void OnSkillUpgrade()
	{
		if (m_CurSlotType == eSlotType.DontHaveSkill)
		{
			Debug.LogWarning("call error");
			return;
		}

		string sMessage = Localization.instance.Get(m_HaveSkillData.staticData.nameCode + "_NoneLv");

		Vector3 vPos = new Vector3(0.0f, 0.0f, -450.0f);
		// OK leads to OnSkillUpgradeOK, which checks gold before sending the request.
		PopUp.Create(vPos, PopUp.eStyle.OkCancel, gameObject, "OnSkillUpgradeOK", string.Empty, "SkillUpgradeAlertMessage",sMessage);

	}

	void OnSkillUpgradeOK()
	{
		if (m_CurSlotType == eSlotType.DontHaveSkill)
		{
			Debug.LogWarning("call error");
			return;
		}

		// Gold is checked at confirmation time against the next level's cost, since the balance
		// may have changed while the popup was open.
		int level	= m_HaveSkillData.GetNextLevel();
		int cost	= m_HaveSkillData.staticData.GetUpgradeCost(level);

		if( CRSystem.instance.myMoney < cost)
		{
			Vector3 vPos		= new Vector3(0.0f, 0.0f, -450.0f);
			PopUp.Create(vPos,PopUp.eStyle.OkCancel, gameObject,"OnBuyGold",string.Empty,"GoldEmpty");
		}
		else
		{
			m_HaveSkillData.netLinker.RequestLevelUpgrade();
		}
	}

	void OnBuyGold()
	{
		Vector3	vPos		= new Vector3(0.0f, 0.0f, -400.0f);
		GoldMain.Create(vPos);
	}

	/// <summary>
	/// A double click on an unowned slot only shows a message. On an owned slot it toggles
	/// equipping: an equipped skill asks for confirmation before detaching through OnDetachOK, and
	/// an unequipped skill is attached at once.
	/// </summary>
	void OnDBClickUnit()
	{
		if (m_CurSlotType == eSlotType.DontHaveSkill)
		{
			Vector3 vPos		= new Vector3(0.0f, 0.0f, -450.0f);        
			PopUp.Create(vPos, PopUp.eStyle.Done, gameObject, string.Empty, string.Empty, "CantEquipSkill");
			return;
		}


		if (m_HaveSkillData.isEquipSkill)
		{
			string equiped_skill_name = Localization.instance.Get(m_HaveSkillData.staticData.nameCode);
			equiped_skill_name = string.Format(equiped_skill_name,m_HaveSkillData.level);

			Vector3 vPos		= new Vector3(0.0f, 0.0f, -450.0f);
			PopUp.Create(vPos,PopUp.eStyle.OkCancel, gameObject,"OnDetachOK",string.Empty,"DetachSkill", equiped_skill_name);
		}
		else
		{
			m_CarDynamicData.netLinker.RequestAttachSkill(m_HaveSkillData);
		}
	}

	void OnDetachOK()
	{
		m_CarDynamicData.netLinker.RequestDetachSkill(m_HaveSkillData);
	}

	void OnClickUnit()
	{
		if (m_CurSlotType == eSlotType.HaveSkill)
		{
			Rclass_DescPop.Create(m_HaveSkillData.staticData, m_HaveSkillData.level);
		}
		else
		{
			// Unowned skills are described at level 0.
			Rclass_DescPop.Create(m_DontHaveSkillData, 0);
		}
	}

	void OnSkillAttchOK()
	{
		// These handlers reject unowned slots, just as the upgrade handlers do.
		if (m_CurSlotType == eSlotType.DontHaveSkill)
		{
			Debug.LogWarning("call error");
			return;
		}

		m_CarDynamicData.netLinker.RequestAttachSkill(m_HaveSkillData);
	}

	void OnSkillDetachOK()
	{
		if (m_CurSlotType == eSlotType.DontHaveSkill)
		{
			Debug.LogWarning("call error");
			return;
		}

		m_CarDynamicData.netLinker.RequestDetachSkill(m_HaveSkillData);
	}

	#endregion

	#region network callback


	void OnCompleteBuySkill(DataNetLinkerResult result, Skill.SkillData skillDynamicData)
	{
		// The buy event belongs to the car, so every unowned slot receives it; the index check
		// keeps only this slot's skill.
		if (skillDynamicData.index != m_DontHaveSkillData.index)
		{
			return;
		}

		if (!result.isSuccess)
		{
			return;
		}


		//DontHaveSkillData->HaveSkillData로 변경.
		SkillDynamicData skillData =  m_CarDynamicData.skillData.GetInventorySkillData(m_DontHaveSkillData.index);

		ResetDontHaveSkill();
		InitHaveSkill(skillData);
	}

	void OnCompleteLevelUpgrade(DataNetLinkerResult result, SkillDynamicData skillDynamicData)
	{
		// No index check is needed here because this listener sits on this skill's own netLinker.
		if (!result.isSuccess)
		{
			return;
		}



		_UpdateHaveSkillUI();

	}

	void OnCompleteAttachSkill(DataNetLinkerResult result, SkillDynamicData skillDynamicData)
	{
		// Attach and detach events belong to the car, so only the event for this slot's skill
		// index redraws it.
		if (m_HaveSkillData.index != skillDynamicData.index)
		{
			return;
		}

		if (!result.isSuccess)
		{
			return;
		}

		_UpdateHaveSkillUI();
	}

	void OnCompleteDetachSkill(DataNetLinkerResult result, SkillDynamicData skillDynamicData)
	{
		if (m_HaveSkillData.index != skillDynamicData.index)
		{
			return;
		}

		if (!result.isSuccess)
		{
			return;
		}

		_UpdateHaveSkillUI();

	}

	#endregion


	private void AddEventListenerDontHaveSkill()
	{
		m_CarDynamicData.netLinker.Event_BuySkill += OnCompleteBuySkill;
	}

	private void RemoveEventListenerDontHaveSkill()
	{
		m_CarDynamicData.netLinker.Event_BuySkill -= OnCompleteBuySkill;
	}

	private void AddEventListenerHaveSkill()
	{
		// The level event is taken from the skill's linker, while attach and detach come from the
		// car's linker. RemoveEventListenerHaveSkill must undo the same three subscriptions.
		m_HaveSkillData.netLinker.Event_LevelUpgrade += OnCompleteLevelUpgrade;

		m_CarDynamicData.netLinker.Event_AttachSkill += OnCompleteAttachSkill;
		m_CarDynamicData.netLinker.Event_DetachSkill += OnCompleteDetachSkill;
	}

	private void RemoveEventListenerHaveSkill()
	{
		m_HaveSkillData.netLinker.Event_LevelUpgrade -= OnCompleteLevelUpgrade;

		m_CarDynamicData.netLinker.Event_AttachSkill -= OnCompleteAttachSkill;
		m_CarDynamicData.netLinker.Event_DetachSkill -= OnCompleteDetachSkill;
	}

}
