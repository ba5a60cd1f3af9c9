/*
 * Runs the invite-friends screen: it toggles the shared panels with the screen and fills the
 * invite list in the rank viewport. When the phone-book mode is on and the non-app friend list has
 * not yet arrived, filling waits until every notify popup has finished. It then requests those
 * friends from the social platform and builds the list only if that request succeeds. Hiding the
 * screen removes the invite units.
 */
using UnityEngine;
using System.Collections;

public class Generic_InviteFriend : MonoBehaviour {
	[HideInInspector]		public ViewPortCar viewPortCar = null;
	[HideInInspector]		public ViewPortRank viewPortRank = null;
	[HideInInspector]		public TitleMenu titleMenu = null;
	[HideInInspector]		public MoneyInfo moneyInfo = null;
	[HideInInspector]		public TireBoard tireBoard = null;
	[HideInInspector]		public MainMenu mainMenu = null;
	
	void Start () {

	}
	
	public void Visible(bool flag) {
		NGUITools.SetActive (gameObject, flag);
	
		NGUITools.SetActive(viewPortRank.gameObject, flag);
		NGUITools.SetActive(viewPortCar.gameObject, flag);
		// Init and the money and trophy setup run on both show and hide.
		viewPortCar.Init(ViewPortCar.eUseViewPort.Invite);

		moneyInfo.Init(flag);
		moneyInfo.myMoney = CRSystem.instance.myMoney;
		moneyInfo.myTrophy = CRSystem.instance.myTrophy;
		
		if(flag) {
			titleMenu.title = "Invite";
			titleMenu.comment = "EmptyKey";
			titleMenu.clockSprite.enabled = false;
	
			NGUITools.SetActive(tireBoard.gameObject, false);
			
			mainMenu.VisibleOptionButton(false);

			if (Glocalization.instance.system.usingPoneBookBase) {
				if (SocialPlatformDataBase.instance.friendDataList.isRecivedNoneAppFriendList) {
					UpdateInviteScrollList();
				}
				else {
					// The handler is attached before Execute runs below, and it detaches itself
					// when it fires, so each show triggers at most one fetch.
					NotifyPopupManager.instance.OnNotifyPopupAllFinishEvent += OnEventNotifyPopupManagerAllFinish;
				}
			}
			else {
				UpdateInviteScrollList();
			}

			NotifyPopupManager.instance.Execute( NotifyPopupDatabase.eStageType.InviteFriend );			
		}
		else {
			viewPortRank.rankManager.RemoveInviteUnitList();
		}
	}


	protected void OnEventNotifyPopupManagerAllFinish() {		
		NotifyPopupManager.instance.OnNotifyPopupAllFinishEvent -= OnEventNotifyPopupManagerAllFinish;
		StartCoroutine(ReciveNoneAppFriendsInfo());
	}


	/// <summary>
	/// On failure an error popup is shown and the coroutine waits until it is answered. The invite
	/// list is not built and the load mark stays as it was.
	/// </summary>
	private IEnumerator ReciveNoneAppFriendsInfo() {
		string		stringCode = SocialPlatformDefines.eStringCode.Social_WaitFriendsInfo.ToString();
		Loading.Create(stringCode);

		ResponseSyncReciver		Reciver = ResponseSyncReciver.MakeInstance();
		SocialPlatform.instance.GetNoneAppFriends( Reciver.responseHandle );

		// The reply is read only after the platform callback completes the receiver.
		yield return StartCoroutine(Reciver.WaitForRecive());

		ResponseResult	result = Reciver.result;
		Reciver.DestroyInstance();

		Loading.ReleaseObject();
		
		if( result.isSuccess )
		{
			UpdateInviteScrollList();
		}
		else {

			ResponseSyncReciver	reciver	= ResponseSyncReciver.MakeInstance();
			PopUp.CreateByHandle( PopUp.eStyle.Done,  reciver.responseHandle, string.Empty, string.Empty, result.errorCode );
			yield return StartCoroutine(reciver.WaitForRecive());
		}
		
	}

	/// <summary>
	/// Shared by every path that has friend data ready: it builds the invite units, then hides the
	/// loading mark.
	/// </summary>
	protected void UpdateInviteScrollList()
	{
		viewPortRank.rankManager.CreateInvite();
		viewPortRank.VisibleLoadMark( false );	
	}
	
}
