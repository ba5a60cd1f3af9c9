/*
 * Runs the car-house notify popups. The constructor builds six condition groups, but _Execute
 * shows only the tutorial and then the upgrade message, each awaited in turn, and ends after one
 * more frame. Each popup coroutine resets the shared state data and checks its group. If the check
 * passes, it marks the condition passed, opens the popup with m_PopupResultHandle and waits on
 * PopupResultCheck. PopEventSale skips the check entirely. _IsPassConditionAndResultOK reads the
 * same state data afterwards to tell whether a popup was both shown and answered with Ok.
 */
using System.Collections;
using UnityEngine;

public class NotifyPopupStageMyCarHouse : NotifyPopupStage
{
	public class PopupCondition
	{
		public NotifyPopupCondition.ConditionGroup m_UpdateNotifyPop = new NotifyPopupCondition.ConditionGroup();	
		public NotifyPopupCondition.ConditionGroup m_NewCar = new NotifyPopupCondition.ConditionGroup();
		public NotifyPopupCondition.ConditionGroup m_Tutorial = new NotifyPopupCondition.ConditionGroup();
		public NotifyPopupCondition.ConditionGroup m_GotyaNoneBuyUser = new NotifyPopupCondition.ConditionGroup();
		public NotifyPopupCondition.ConditionGroup m_DormancyRewardUserEvent = new NotifyPopupCondition.ConditionGroup();
		public NotifyPopupCondition.ConditionGroup m_UpgradeMessage = new NotifyPopupCondition.ConditionGroup();
	}

	private PopupCondition m_PopupCondition = new PopupCondition();

	public NotifyPopupStageMyCarHouse()
		: base()
	{
		m_eStageType = NotifyPopupDatabase.eStageType.MyCarHouse;

		_BuildTutorial();
		_BuildUpgradeMessageCondition();
		_BuildUpdateNotifyCondition();
		_BuildNewCarCondition();
		_BuildGotyaNoneBuyUserCondition();
		_BuildDormancyRewardUserEventCondition();
	}

	public static NotifyPopupStageMyCarHouse MakeInstance()
	{
		NotifyPopupStageMyCarHouse kInstance = null;
		// Unlike the other stages, GetComponent runs before DontDestroyOnLoad; the returned
		// component is the same either way.
		GameObject kObj = new GameObject("Temp Instance of " + typeof(NotifyPopupStageMyCarHouse).ToString(), typeof(NotifyPopupStageMyCarHouse));
		kInstance = kObj.GetComponent<NotifyPopupStageMyCarHouse>();
		DontDestroyOnLoad(kObj);
		return kInstance;
	}

	/// <summary>
	/// Three cases: if the condition did not pass, it returns false without reading the result. If
	/// the condition passed but the result is not Ok, it returns false. If it passed with Ok, it
	/// returns true. Call it only after a popup coroutine has finished, because each coroutine
	/// resets the state data first.
	/// </summary>
	protected bool _IsPassConditionAndResultOK()
	{
		if (!m_PopupStateData.isPassCondition)
		{
			return false;
		}
		else if (PopupResult.eResultType.Ok != m_PopupStateData.result.resultType)
		{
			return false;
		}
		return true;
	}

	protected override IEnumerator _Execute()
	{
		yield return StartCoroutine("PopTutorial");
		yield return StartCoroutine("PopUpgradeMessage");
		// Waits one extra frame after both popups before the stage ends.
		yield return null;
	}

	#region PopupCoroutine
	private IEnumerator PopupUpdateNotifyPop()
	{
		ResetPopupStateData();

		// 조건에 맞는가?
		if (m_PopupCondition.m_UpdateNotifyPop.Check())
		{
			m_PopupStateData.isPassCondition = true;

			UpdateNotifyPop.Create(m_PopupResultHandle);

			yield return StartCoroutine("PopupResultCheck");
		}
	}

	private IEnumerator PopUpgradeMessage()
	{
		ResetPopupStateData();

		if (m_PopupCondition.m_UpgradeMessage.Check())
		{
			m_PopupStateData.isPassCondition = true;

			UpgradeMessagePop.Create(m_PopupResultHandle);

			yield return StartCoroutine("PopupResultCheck");
		}
	}

	private IEnumerator PopNewCar()
	{
		ResetPopupStateData();

		// 조건에 맞는가?
		if (m_PopupCondition.m_NewCar.Check())
		{
			m_PopupStateData.isPassCondition = true;

			SuperCarPop.Create(m_PopupResultHandle);

			yield return StartCoroutine("PopupResultCheck");
		}
	}

	private IEnumerator PopTutorial()
	{
		ResetPopupStateData();

		// 조건에 맞는가?
		if (m_PopupCondition.m_Tutorial.Check())
		{
			m_PopupStateData.isPassCondition = true;

			MyCarHouseTutorialPop.Create(m_PopupResultHandle);

			yield return StartCoroutine("PopupResultCheck");
		}
	}

	private IEnumerator PopGotyaNoneBuyUser()
	{
		ResetPopupStateData();

		// 조건에 맞는가?
		if (m_PopupCondition.m_GotyaNoneBuyUser.Check())
		{
			m_PopupStateData.isPassCondition = true;

			GotyaNoneBuyUser.Create(m_PopupResultHandle);

			yield return StartCoroutine("PopupResultCheck");
		}
	}

	private IEnumerator PopEventSale()
	{
		ResetPopupStateData();

		// No condition group here: whenever this coroutine runs, the sale popup opens.
		m_PopupStateData.isPassCondition = true;

		EventSale.Create(m_PopupResultHandle);

		yield return StartCoroutine("PopupResultCheck");
	}

	private IEnumerator PopDormancyRewardUserEvent()
	{
		ResetPopupStateData();

		// 조건에 맞는가?
		if (m_PopupCondition.m_DormancyRewardUserEvent.Check())
		{
			m_PopupStateData.isPassCondition = true;

			ComeBackUserEvent.Create(m_PopupResultHandle);

			yield return StartCoroutine("PopupResultCheck");
		}
	}
	#endregion PopupCoroutine

	#region ConditionBuilder
	/// <summary>
	/// OneDay, keyed OpenedCarHouseTutorial, is added before the first-enter check. The new-car
	/// group uses the same two kinds of condition with its own key.
	/// </summary>
	private void _BuildTutorial()
	{
		NotifyPopupCondition.MyCarhouseFirstEnter kElement = new NotifyPopupCondition.MyCarhouseFirstEnter();
		NotifyPopupCondition.OneDay kOneday = new NotifyPopupCondition.OneDay();
		kOneday.Init("OpenedCarHouseTutorial");
		m_PopupCondition.m_Tutorial.AddCondition(kOneday);
		m_PopupCondition.m_Tutorial.AddCondition(kElement);
	}

	private void _BuildUpdateNotifyCondition()
	{
		// Each group gets its own MyCarhouseFirstEnter instance instead of sharing one.
		NotifyPopupCondition.MyCarhouseFirstEnter kElement = new NotifyPopupCondition.MyCarhouseFirstEnter();
		m_PopupCondition.m_UpdateNotifyPop.AddCondition(kElement);
	}

	private void _BuildNewCarCondition()
	{
		NotifyPopupCondition.MyCarhouseFirstEnter kElement = new NotifyPopupCondition.MyCarhouseFirstEnter();
		NotifyPopupCondition.OneDay kOneday = new NotifyPopupCondition.OneDay();
		kOneday.Init("OpenedNewCarPop");
		m_PopupCondition.m_NewCar.AddCondition(kOneday);
		m_PopupCondition.m_NewCar.AddCondition(kElement);
	}

	/// <summary>
	/// Three conditions: OneDay with key OpenedGotyaNoneBuyUser, non-buyer status, and PlayCount 1,
	/// where the lobby's buy offers use 2.
	/// </summary>
	private void _BuildGotyaNoneBuyUserCondition()
	{
		NotifyPopupCondition.OneDay kElement = new NotifyPopupCondition.OneDay();
		kElement.Init("OpenedGotyaNoneBuyUser");

		m_PopupCondition.m_GotyaNoneBuyUser.AddCondition(kElement);

		NotifyPopupCondition.NoneBuyUser kNoneBuyUser = new NotifyPopupCondition.NoneBuyUser();
		m_PopupCondition.m_GotyaNoneBuyUser.AddCondition(kNoneBuyUser);

		NotifyPopupCondition.PlayCount kElement3 = new NotifyPopupCondition.PlayCount();
		kElement3.Init(1);
		m_PopupCondition.m_GotyaNoneBuyUser.AddCondition(kElement3);
	}

	/// <summary>
	/// The upgrade message needs only OneDay, keyed OpenUpgradeMessage, and PlayCount 1.
	/// </summary>
	private void _BuildUpgradeMessageCondition()
	{
		NotifyPopupCondition.OneDay kOneday = new NotifyPopupCondition.OneDay();
		kOneday.Init("OpenUpgradeMessage");

		NotifyPopupCondition.PlayCount kPlayCount = new NotifyPopupCondition.PlayCount();
		kPlayCount.Init(1);

		m_PopupCondition.m_UpgradeMessage.AddCondition(kOneday);
		m_PopupCondition.m_UpgradeMessage.AddCondition(kPlayCount);
	}

	private void _BuildDormancyRewardUserEventCondition()
	{
		NotifyPopupCondition.DormancyUserEnter kElement = new NotifyPopupCondition.DormancyUserEnter();
		// Its key, OpenDormancyUserReward, differs from the lobby's OpenDormancyUserRewardNotify
		// key.
		kElement.Init("OpenDormancyUserReward");
		m_PopupCondition.m_DormancyRewardUserEvent.AddCondition(kElement);

		NotifyPopupCondition.PlayCount kElement3 = new NotifyPopupCondition.PlayCount();
		kElement3.Init(1);
		m_PopupCondition.m_DormancyRewardUserEvent.AddCondition(kElement3);
	}
	#endregion ConditionBuilder
}
