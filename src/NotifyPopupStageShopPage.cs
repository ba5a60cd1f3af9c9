/*
 * Runs the shop page's single notify popup. The constructor builds one condition group, a OneDay
 * check keyed OpenShopTutorial, and _Execute waits for the shop tutorial coroutine to finish.
 */
using System.Collections;
using UnityEngine;

public class NotifyPopupStageShopPage : NotifyPopupStage
{
	public class PopupCondition
	{
		public NotifyPopupCondition.ConditionGroup m_ShopTutorialPop = new NotifyPopupCondition.ConditionGroup();
	}

	private PopupCondition m_PopupCondition = new PopupCondition();

	public NotifyPopupStageShopPage()
		: base()
	{
		m_eStageType = NotifyPopupDatabase.eStageType.Shop;

		_BuildShopTutorialCondition();
	}

	public static NotifyPopupStageShopPage MakeInstance()
	{
		NotifyPopupStageShopPage kInstance = null;
		// Creates a GameObject with this component attached, keeps it across scene loads and
		// returns the component.
		GameObject kObj = new GameObject("Temp Instance of " + typeof(NotifyPopupStageShopPage).ToString(), typeof(NotifyPopupStageShopPage));
		DontDestroyOnLoad(kObj);
		kInstance = kObj.GetComponent<NotifyPopupStageShopPage>();
		return kInstance;
	}
	
	protected override IEnumerator _Execute()
	{
		yield return StartCoroutine("PopShopTutorial");
	}

	#region PopUpCoroutine
	private IEnumerator PopShopTutorial()
	{
		// Resets before the check so an earlier popup's result is not carried over. When the check
		// fails, the coroutine ends without a popup.
		ResetPopupStateData();
		
		// 조건에 맞는가?
		if (m_PopupCondition.m_ShopTutorialPop.Check())
		{
			m_PopupStateData.isPassCondition = true;
			
			ShopTutorialPop.Create(m_PopupResultHandle);
			
			yield return StartCoroutine("PopupResultCheck");
		}
	}
	#endregion PopUpCoroutine

	#region ConditionBuilder
	private void _BuildShopTutorialCondition()
	{
		NotifyPopupCondition.OneDay kOneday = new NotifyPopupCondition.OneDay();
		kOneday.Init("OpenShopTutorial");

		m_PopupCondition.m_ShopTutorialPop.AddCondition(kOneday);
	}
	#endregion ConditionBuilder
}
