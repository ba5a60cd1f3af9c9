/*
 * Fills the ready button's labels: the tire count, the name of one owned tool-box item, and either
 * the normal-mode message or the versus background with two versus messages. SetNormalMode and
 * SetVersusMode switch between those groups, and both refresh item and tire count afterwards.
 */
using UnityEngine;

public class ViewPortCarGameReadyButton : MonoBehaviour
{
	public UILabel m_ItemLabel;			// 아이템 이름
	public UILabel m_TireCountLabel;	// 타이어 갯수
	public UILabel	m_NormalModeMsgLabel;	// 일반 모드 메시지
	public UILabel	m_VersusModeMsgLabel1;	// 대전 모드 메시지1
	public UILabel	m_VersusModeMsgLabel2;	// 대전 모드 메시지2
	
	public UISprite m_VersusModeBg;	// 대전 모드 백그라운드 이미지
	
	void Start()
	{
	}
	
	void Update()
	{
	}
	
	/// <summary>
	/// Reads the global tire count, not ViewPortCar's cached value.
	/// </summary>
	public void UpdateTireCount()
	{
		long tireCount = CRSystem.instance.tireCount;
		m_TireCountLabel.text = tireCount.ToString();
	}
	
	/// <summary>
	/// Shows the localized name of the first item code from TB_BestOil upward with a count of at
	/// least 1, but only if a ToolBox is owned; in any other case, including missing item info, the
	/// label is hidden.
	/// </summary>
	public void UpdateItem()
	{
		bool isDisplay = false;

		if( null != CRSystem.instance.itemInfo ) 
		{
			//tool box를 가지고 있어야한다.
			int __toolBoxItemCount = CRSystem.instance.itemInfo.GetItemCount(CRSystem.eItemCode.ToolBox);
			if(__toolBoxItemCount >= 1)
			{
				// The upper bound is exclusive, so codes TB_BestOil to TB_Emergency are checked in that order.
				for(int i = (int)CRSystem.eItemCode.TB_BestOil; i < (int)CRSystem.eItemCode.MAX_COUNT_ITEM_CODE; i++)
				{
					int __itemCount = CRSystem.instance.itemInfo.GetItemCount((CRSystem.eItemCode)i);
					if(__itemCount >= 1)
					{
						m_ItemLabel.alpha = 1f;

						string __itemName = Localization.instance.Get(((CRSystem.eItemCode)i).ToString());
						m_ItemLabel.text = __itemName;
						isDisplay = true;
						break;
					}
				}
			}
		}

		if(isDisplay == false) m_ItemLabel.alpha = 0f;
	}

	// 일반 모드
	public void SetNormalMode()
	{
		NGUITools.SetActive(m_VersusModeBg.gameObject,false);
		NGUITools.SetActive(m_VersusModeMsgLabel1.gameObject,false);		
		NGUITools.SetActive(m_VersusModeMsgLabel2.gameObject,false);
		
		NGUITools.SetActive(m_NormalModeMsgLabel.gameObject,true);
		
		UpdateItem();
		UpdateTireCount();
	}
	
	// 대전 모드
	public void SetVersusMode()
	{
		NGUITools.SetActive(m_NormalModeMsgLabel.gameObject,false);
		
		NGUITools.SetActive(m_VersusModeBg.gameObject,true);
		NGUITools.SetActive(m_VersusModeMsgLabel1.gameObject,true);		
		NGUITools.SetActive(m_VersusModeMsgLabel2.gameObject,true);
		
		// xx 차량과 대전을 시작합니다.
		CRSystem.RankData __rankData = CRSystem.instance.GetRankInfo(CRSystem.instance.currentRankType, CRSystem.instance.versusAccountSeq);
		// Without rank data for the versus opponent, both versus labels keep their previous text
		// and alpha.
		if(null != __rankData)
		{
			string __text = Localization.instance.Get("VersusTargetName");
			string __versusStartMsg = Localization.instance.Get("VersusTargetMessage_1");
			// The localized template receives the opponent's nickname as its first argument.
			__text = string.Format(__text, __rankData.nickname);
			
			m_VersusModeMsgLabel1.alpha = 1f;
			m_VersusModeMsgLabel1.text = __text;
			
			m_VersusModeMsgLabel2.alpha = 1f;
			m_VersusModeMsgLabel2.text = __versusStartMsg;
		}
		
		UpdateItem();
		UpdateTireCount();
	}
}
