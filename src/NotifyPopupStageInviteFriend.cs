/*
 * Runs the invite-friend notify stage. The constructor sets the stage type and builds two
 * condition groups. When the friend-invite content is enabled, _Execute waits for the invite event
 * popup to finish. Each popup coroutine resets the shared state data, checks its group, marks the
 * condition as passed, opens the popup with m_PopupResultHandle and then waits on
 * PopupResultCheck.
 */
using System.Collections;
using UnityEngine;

public class NotifyPopupStageInviteFriend : NotifyPopupStage
{
	public class PopupCondition
	{
		public NotifyPopupCondition.ConditionGroup m_InviteFriendEvent = new NotifyPopupCondition.ConditionGroup();
		public NotifyPopupCondition.ConditionGroup m_AcceptAccessPoneBook = new NotifyPopupCondition.ConditionGroup();
	}

	private PopupCondition m_PopupCondition = new PopupCondition();

	public NotifyPopupStageInviteFriend()
		: base()
	{
		m_eStageType = NotifyPopupDatabase.eStageType.InviteFriend;

		_BuildInviteCondition();
		_BuildAcceptAccessPoneBook();
	}

	public static NotifyPopupStageInviteFriend MakeInstance()
	{
		NotifyPopupStageInviteFriend kInstance = null;
		// Creates a named GameObject with this component already attached and keeps it across
		// scene loads. Callers receive the component, not the object.
		GameObject kObj = new GameObject("Temp Instance of " + typeof(NotifyPopupStageInviteFriend).ToString(), typeof(NotifyPopupStageInviteFriend));
		DontDestroyOnLoad(kObj);
		kInstance = kObj.GetComponent<NotifyPopupStageInviteFriend>();
		return kInstance;
	}

	protected override IEnumerator _Execute()
	{
		// With the content disabled, the stage finishes at once and shows nothing.
		if (ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.FriendInviteEvent))
		{
			yield return StartCoroutine(PopInviteFriendEvent());
		}
		yield break;
	}

	#region PopupCoroutine

	private IEnumerator PopInviteFriendEvent()
	{
		// Resets first so a result left from an earlier popup is not read as this one's.
		ResetPopupStateData();
		if (m_PopupCondition.m_InviteFriendEvent.Check())
		{
			m_PopupStateData.isPassCondition = true;
			InviteEventPopup.Create(m_PopupResultHandle);
			// Started by name, so the target method must keep exactly this name.
			yield return StartCoroutine("PopupResultCheck");
		}
	}
	
	private IEnumerator PopAcceptAccessPoneBook()
	{
		ResetPopupStateData();
		if (m_PopupCondition.m_AcceptAccessPoneBook.Check())
		{
			Debug.Log("DoShow AcceptAccessPoneBook Popup");
			m_PopupStateData.isPassCondition = true;
			AcceptAccessPoneBookPopup.Create(m_PopupResultHandle);
			yield return StartCoroutine("PopupResultCheck");
		}
	}
	#endregion PopupCoroutine

	#region ConditionBuilder

	private void _BuildInviteCondition()
	{
		NotifyPopupCondition.InviteCountLess kElement = new NotifyPopupCondition.InviteCountLess();
		// The last reward invite count is read while the stage is being constructed, so
		// EventDataBase must already be usable at that point.
		kElement.Init(EventDataBase.instance.inviteFriendDataBase.lastRewardInviteCount);
		m_PopupCondition.m_InviteFriendEvent.AddCondition(kElement);
	}

	private void _BuildAcceptAccessPoneBook()
	{
		// This group holds only the phone-book access condition.
		NotifyPopupCondition.AcceptAccessPoneBook kElement = new NotifyPopupCondition.AcceptAccessPoneBook();
		m_PopupCondition.m_AcceptAccessPoneBook.AddCondition(kElement);
	}
	#endregion ConditionBuilder
}
