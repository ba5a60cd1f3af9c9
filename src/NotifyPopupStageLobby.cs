/*
 * Runs the lobby's notify popups one after another. The constructor builds seven condition groups,
 * one per popup kind. _Execute runs five of the popup coroutines in a fixed order, each started by
 * name and awaited, so a popup cannot open before the previous one finishes. Every popup coroutine
 * follows one pattern: reset the shared state data and stop if its group's Check fails. Otherwise
 * it marks the condition passed, opens the popup with m_PopupResultHandle and waits on
 * PopupResultCheck. The daily trophy popup instead uses a generic PopUp whose callback writes the
 * result itself.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 로비 Notify PopUp 단계
/// </summary>
public class NotifyPopupStageLobby : NotifyPopupStage
{
	/// <summary>
	/// One condition group per popup kind; each group's Check decides whether its popup opens.
	/// </summary>
	public class PopupCondition
	{
		public NotifyPopupCondition.ConditionGroup m_LastWeekRank = new NotifyPopupCondition.ConditionGroup();
		public NotifyPopupCondition.ConditionGroup m_NoneBuyUser = new NotifyPopupCondition.ConditionGroup();
		public NotifyPopupCondition.ConditionGroup m_BuyUser = new NotifyPopupCondition.ConditionGroup();
		public NotifyPopupCondition.ConditionGroup m_SendTireEvent = new NotifyPopupCondition.ConditionGroup();
		public NotifyPopupCondition.ConditionGroup m_DormancyRewardUserEventNotify = new NotifyPopupCondition.ConditionGroup();
		public NotifyPopupCondition.ConditionGroup m_NewPresent = new NotifyPopupCondition.ConditionGroup();
		public NotifyPopupCondition.ConditionGroup m_DailyTrophyEvent = new NotifyPopupCondition.ConditionGroup();
	}

	private PopupCondition m_PopupCondition = new PopupCondition();

	public NotifyPopupStageLobby()
		: base()
	{
		// The build order here does not set the display order; _Execute does.
		m_eStageType = NotifyPopupDatabase.eStageType.Lobby;

		_BuildNoneBuyUserCondition();
		_BuildBuyUserCondition();
		_BuildSendTireEventCondition();
		_BuildLastWeekRankCondition();
		_BuildDormancyRewardUserEventNotifyCondition();
		_BuildNewPresentCondition();
		_BuildDailyTrophyEventCondition();
	}

	public static NotifyPopupStageLobby MakeInstance()
	{
		NotifyPopupStageLobby kInstance = null;
		// Same pattern as the other stages: a GameObject created with this component attached and
		// kept across scene loads.
		GameObject kObj = new GameObject("Temp Instance of " + typeof(NotifyPopupStageLobby).ToString(), typeof(NotifyPopupStageLobby));
		DontDestroyOnLoad(kObj);
		kInstance = kObj.GetComponent<NotifyPopupStageLobby>();
		return kInstance;
	}

	protected override IEnumerator _Execute()
	{
		// Order matters: last week's rank first, then the two buy offers, new gifts and the daily
		// trophy. The coroutine names are strings, so a renamed method is only caught at run time.
		yield return StartCoroutine("PopLastWeekRank");
		yield return StartCoroutine("PopNoneBuyUser");
		yield return StartCoroutine("PopBuyUserRebuy");
		yield return StartCoroutine("PopNewPresent");
		yield return StartCoroutine("PopDailyTrophyEvent");
	}

	#region PopupCoroutine

	private IEnumerator PopLastWeekRank()
	{
		ResetPopupStateData();

		// 조건에 맞는가?
		if (m_PopupCondition.m_LastWeekRank.Check())
		{
			m_PopupStateData.isPassCondition = true;
			
			// Created with the shared result handle just before PopupResultCheck is started.
			LastWeekRankBG.Create(m_PopupResultHandle);
			Debug.Log("PloLastWeekRank lss");

			yield return StartCoroutine("PopupResultCheck");
		}
	}
	
	private IEnumerator PopNoneBuyUser()
	{
		ResetPopupStateData();
		
		// 조건에 맞는가?
		if (m_PopupCondition.m_NoneBuyUser.Check())
		{
			m_PopupStateData.isPassCondition = true;
			
			NoneBuyUser.Create(m_PopupResultHandle);
			
			yield return StartCoroutine("PopupResultCheck");
		}
	}
	
	private IEnumerator PopBuyUserRebuy()
	{
		ResetPopupStateData();
		
		// 조건에 맞는가?
		if (m_PopupCondition.m_BuyUser.Check())
		{
			m_PopupStateData.isPassCondition = true;
			
			BuyUserRebuy.Create(m_PopupResultHandle);
			
			yield return StartCoroutine("PopupResultCheck");
		}
	}

	/// <summary>
	/// Opens only when its group passes; that group is a DormancyUserEnter condition keyed
	/// OpenDormancyUserRewardNotify.
	/// </summary>
	private IEnumerator PopDormancyRewardUserEventNotify()
	{
		ResetPopupStateData();

		// 조건에 맞는가?
		if (m_PopupCondition.m_DormancyRewardUserEventNotify.Check())
		{
			m_PopupStateData.isPassCondition = true;

			ComeBackUserEventNotify.Create(m_PopupResultHandle);

			yield return StartCoroutine("PopupResultCheck");
		}
	}
	
	/// <summary>
	/// Its only condition is LobbyFirstEnter.
	/// </summary>
	private IEnumerator PopSendTireEvent()
	{
		ResetPopupStateData();
		
		// 조건에 맞는가?
		if (m_PopupCondition.m_SendTireEvent.Check())
		{
			m_PopupStateData.isPassCondition = true;
			
			SendTireEvent.Create(m_PopupResultHandle);
			
			yield return StartCoroutine("PopupResultCheck");
		}
	}

	private IEnumerator PopNewPresent()
	{
		ResetPopupStateData();
		
		// 조건에 맞는가?
		if (m_PopupCondition.m_NewPresent.Check())
		{
			m_PopupStateData.isPassCondition = true;
			
			RecvGiftNotify.Create(m_PopupResultHandle);
			
			yield return StartCoroutine("PopupResultCheck");
		}
	}

	private IEnumerator PopDailyTrophyEvent()
	{
		ResetPopupStateData();
		
		// 조건에 맞는가?
		if (m_PopupCondition.m_DailyTrophyEvent.Check())
		{
			m_PopupStateData.isPassCondition = true;

			// The Done popup calls OnResultCheckDailyTrophEvent on this gameObject by name, so
			// that exact spelling must be kept.
			PopUp.Create(PopUp.eStyle.Done, gameObject, "OnResultCheckDailyTrophEvent", string.Empty, "TakeTrophy");

			yield return StartCoroutine("PopupResultCheck");
		}
	}

	private void OnResultCheckDailyTrophEvent()
	{
		// This popup has no m_PopupResultHandle, so the handler fills the state data itself: it
		// marks the data received and stores a new Done result.
		m_PopupStateData.isRecive = true;
		m_PopupStateData.result = new PopupResult();
		m_PopupStateData.result.resultType = PopupResult.eResultType.Done;
	}
	#endregion PopupCoroutine

	#region ConditionBuilder
	private void _BuildLastWeekRankCondition()
	{
		NotifyPopupCondition.LastWeekRank kElement = new NotifyPopupCondition.LastWeekRank();
		kElement.Init();
		m_PopupCondition.m_LastWeekRank.AddCondition(kElement);
	}

	private void _BuildNoneBuyUserCondition()
	{
		NotifyPopupCondition.NoneBuyUser kElement = new NotifyPopupCondition.NoneBuyUser();
		NotifyPopupCondition.OneDay kElement2 = new NotifyPopupCondition.OneDay();
		// OneDay key for the non-buyer offer. The buyer offer uses OpenedBuyUserRebuyPop, a
		// different key.
		kElement2.Init("OpenedNoneBuyUserBuyPop");
		NotifyPopupCondition.PlayCount kElement3 = new NotifyPopupCondition.PlayCount();
		kElement3.Init(2);
		m_PopupCondition.m_NoneBuyUser.AddCondition(kElement);
		m_PopupCondition.m_NoneBuyUser.AddCondition(kElement2);
		m_PopupCondition.m_NoneBuyUser.AddCondition(kElement3);
	}

	/// <summary>
	/// Both buy-offer groups combine a buyer-status condition, a OneDay key and PlayCount 2. They
	/// differ only in the first element and the key.
	/// </summary>
	private void _BuildBuyUserCondition()
	{
		NotifyPopupCondition.BuyUser kElement = new NotifyPopupCondition.BuyUser();
		NotifyPopupCondition.OneDay kElement2 = new NotifyPopupCondition.OneDay();
		kElement2.Init("OpenedBuyUserRebuyPop");
		NotifyPopupCondition.PlayCount kElement3 = new NotifyPopupCondition.PlayCount();
		kElement3.Init(2);
		m_PopupCondition.m_BuyUser.AddCondition(kElement);
		m_PopupCondition.m_BuyUser.AddCondition(kElement2);
		m_PopupCondition.m_BuyUser.AddCondition(kElement3);
	}

	private void _BuildSendTireEventCondition()
	{
		NotifyPopupCondition.LobbyFirstEnter kElement = new NotifyPopupCondition.LobbyFirstEnter();
		m_PopupCondition.m_SendTireEvent.AddCondition(kElement);
	}

	private void _BuildDormancyRewardUserEventNotifyCondition()
	{
		NotifyPopupCondition.DormancyUserEnter kElement = new NotifyPopupCondition.DormancyUserEnter();
		kElement.Init("OpenDormancyUserRewardNotify");
		m_PopupCondition.m_DormancyRewardUserEventNotify.AddCondition(kElement);
	}

	private void _BuildNewPresentCondition()
	{
		NotifyPopupCondition.NewPresent kElement = new NotifyPopupCondition.NewPresent();
		m_PopupCondition.m_NewPresent.AddCondition(kElement);
	}

	private void _BuildDailyTrophyEventCondition()
	{
		NotifyPopupCondition.DailyTrophyEvent kElement = new NotifyPopupCondition.DailyTrophyEvent();
		m_PopupCondition.m_DailyTrophyEvent.AddCondition(kElement);
	}
	#endregion ConditionBuilder
}
