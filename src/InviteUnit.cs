/*
 * Shows one friend who does not have the app and lets the player invite them. Set binds the
 * friend's platform data, resets the picture, and uses the stored invite record to decide whether
 * a recent invite should disable the button. Inviting checks the tire cap, asks for confirmation,
 * then sends an invite command. On success the friend is marked as invited, a platform invite goes
 * out, and counters update. CheckEvent then looks up an invite-count reward and fetches whatever
 * data it needs before a notice popup.
 */
using UnityEngine;
using System.Collections;

public class InviteUnit : MonoBehaviour
{
	public UILabel userIdLabel;
	public UITexture userPicture;
	public UIButton inviteButton;
	
	private int _index;
	private SocialPlatformData.SocialPlatformNoneAppFriendData info = null;

	[HideInInspector]
	public ViewPortCar viewPortCar;
	[HideInInspector]
	public RankManager rankManager;
	[HideInInspector]
	public bool isLoadedUserPicture = false;

	/// <summary>
	/// Material captured in Awake so each Set can put it back on the picture.
	/// </summary>
	private Material defMaterial;

	private EventInviteFriendData m_CurrentRewardData;
	
	public int index
	{
		get
		{
			return _index;
		}
		
		set
		{
			_index = value;
		}
	}
	
	public string nickName
	{
		get
		{
			return this.userIdLabel.text;
		}
		
		set
		{
			this.userIdLabel.text = value;
		}
	}

	public string user_Id
	{
		get
		{
			return info.userID;
		}
	}
	
	public string imageURL
	{
		get
		{
			// Null until Set binds a friend.
			if( this.info == null )
				return null;
			
			return this.info.profileImageUrl;
		}
	}
	
	void Awake()
	{
		// Falls back to a UITexture on this object when none was assigned.
		if( this.userPicture == null )
			this.userPicture = GetComponent<UITexture>();

		if( userPicture != null )
          	this.defMaterial = this.userPicture.material;
	}

	private void SetEnableInviteButton()
	{
		// The button is disabled when the friend blocks messages or already counts as invited;
		// with no friend bound it is left as is.
		if( info != null )
		{
			if( this.info.isMessageBlocked || this.info.isSentInvitMessage )
				this.inviteButton.isEnabled = false;
			else
				this.inviteButton.isEnabled = true;
		}
	}

	/// <summary>
	/// A stored, enabled invite counts as sent until its age reaches the resend day from the spec,
	/// from which it can be sent again.
	/// </summary>
	private void CheckInviteList()
	{
		// With no stored record, or a disabled one, isSentInvitMessage keeps its current value.
		// With a resend day of 7, an invite 3 days old counts as sent and one 7 days old does not.
		CRSystem.InviteData _inviteData = CRSystem.instance.GetInviteUser(info.GetInviteUserKey());

		if( _inviteData != null )
		{
			if( _inviteData.enable == false )
				return;
			
			int _date = this.CheckInviteDate(_inviteData.inviteDate);
			
			if( _date < Glocalization.instance.spec.inviteFriendPosibleResendDay )
			{
				info.isSentInvitMessage = true;
			}
			else
			{
				info.isSentInvitMessage = false;
			}
		}
	}

	/// <summary>
	/// Text before the first U, T, C or '.' is parsed, moved forward nine hours, and subtracted
	/// from today's midnight, with Days truncated toward zero.
	/// </summary>
	private int CheckInviteDate(string date)
	{
		System.DateTime nowTime = System.DateTime.Today;
		
		char[] seperator = {'U','T','C','.'};
		string[] first = date.Split(seperator);

		System.DateTime regTime = System.DateTime.ParseExact(first[0], "yyyy-MM-dd HH:mm:ss", null);
		regTime = regTime.AddHours(9);
		System.TimeSpan comp =  nowTime - regTime;

		return comp.Days;
	}

	// Use this for initialization
	void Start()
	{
	
	}

	void OnInvite()
	{
		Debug.Log("[OnInvite]");
		
		// At or above the tire cap only an info popup appears. Otherwise the confirm popup names
		// SendInviteOk and InviteCancel as its handlers and shows the friend's name.
		if( PlayerDataBase.instance.tireCount >= PlayerDataBase.maxAllowHaveTireCount )
		{
			PopUp.Create(PopUp.eStyle.Done, this.gameObject, string.Empty, string.Empty, "OverInviteTire");
			return;
		}
		
		PopUp.Create(PopUp.eStyle.OkCancel, this.gameObject, "SendInviteOk", "InviteCancel", "InviteMessage", new object[]{this.info.nickName});
	}

	private void SendInviteOk()
	{
		StartCoroutine(this.DoInvite());
	}
	
	private IEnumerator DoInvite()
	{
		Loading.Create();
		
		ODInviteCommand command = OANetCommand.MakeInstance<ODInviteCommand>();
		command.Init(this.info);
		
		yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));
		
		ResponseResult result = command.responseResult;
		command.DestroyInstance();

		Loading.ReleaseObject();
		
		if( result.isSuccess )
		{
			this.InviteRecvCompleteServer();
		}
		else
		{
			PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, result.errorCode);
		}
	}
	
	private void InviteRecvCompleteServer()
	{
		Debug.Log("[InviteUnit::InviteRecvCompleteServer]");

		Generic_HTTP_Log.InviteFriend(info.GetInviteUserKey());

		string message = ServerNotifyMsgDataBase.instance.GetRandomMessage(ServerNotifyMsgData.eMsgType.InviteFriend);

		// The friend is marked as invited and the button refreshed before the platform invite is
		// sent. The server message template is filled with the player's own nickname.
		info.isSentInvitMessage = true;
		this.SetEnableInviteButton();

		string strMessage = string.Format(message, SocialPlatformDataBase.instance.userData.nickName);

		SocialPlatformData.InviteFriendData _inviteData = SocialPlatformFactory.instance.CreateInviteFriendData(strMessage, info);
		SocialPlatform.instance.InviteFriend(null, _inviteData);

		HTTP_Invite _inviteRecv = (HTTP_Invite)HTTP_Recv.instance.GetRecvData("HTTP_Invite");

		// The local tire count rises by one and the invite count is taken from the server reply.
		++PlayerDataBase.instance.tireCount;
		CRSystem.instance.inviteCount = _inviteRecv.inviteCnt;
		this.viewPortCar.tireCount = CRSystem.instance.tireCount;

		// In a recycling event, reaching the last reward count resets the stored invite count to
		// 0. CheckEvent still looks up the reward by the count in the reply packet.
		if( EventDataBase.instance.inviteFriendDataBase.isRecycleEvent == true && CRSystem.instance.inviteCount >= EventDataBase.instance.inviteFriendDataBase.lastRewardInviteCount )
		{
			CRSystem.instance.inviteCount = 0;
		}

		{
			StartCoroutine( this.CheckEvent(_inviteRecv) );
		}
	}

	private IEnumerator CheckEvent(HTTP_Invite invitePacket)
	{
		bool eventResult = true;

		// The loop runs once and is left by break. With no event database or no reward for the
		// count, a plain invite-complete popup is shown instead.
		while( true )
		{
			this.m_CurrentRewardData = null;

			if( EventDataBase.instance.inviteFriendDataBase == null )
			{
				eventResult = false;
				break;
			}

			this.m_CurrentRewardData = EventDataBase.instance.inviteFriendDataBase.GetData(invitePacket.inviteCnt);

			if( this.m_CurrentRewardData == null )
			{
				eventResult = false;
				break;
			}
			
			yield return StartCoroutine( this._GetRewardItem( this.m_CurrentRewardData, invitePacket) );

			break;
		}

		if( eventResult == false  )
		{
			PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "RecvInviteComplete");
		}
	}

	private IEnumerator _GetRewardItem(EventInviteFriendData rewardData, HTTP_Invite invitePacket)
	{
		// Item rewards refetch the item list, trophy, gold and tire rewards refetch user info, and
		// unlisted types do nothing.
		switch(rewardData.inviteType)
		{
		case EventInviteFriendDefines.eInviteType.Item:
			{
				yield return StartCoroutine(this.GetItemList(rewardData));
			}
			break;

		case EventInviteFriendDefines.eInviteType.Trophy:
			{
				yield return StartCoroutine(this.WaitForGetUserInfo(rewardData));
			}
			break;

		case EventInviteFriendDefines.eInviteType.Gold:
			{
				yield return StartCoroutine(this.WaitForGetUserInfo(rewardData));
			}
			break;

		case EventInviteFriendDefines.eInviteType.Tire:
			{
				yield return StartCoroutine(this.WaitForGetUserInfo(rewardData));
			}
			break;

		case EventInviteFriendDefines.eInviteType.Car:
			{
				// The car index comes from param. An existing unowned car is granted with the
				// reply's carSeq and missions; otherwise the sub-reward, if any, is handled
				// recursively.
				int carIndex = (int)rewardData.param;

				CarDynamicData carData = CarInfoManager.instance.GetCarDataByIndex(carIndex);

				if( carData != null && carData.isHaveCar == false )
				{
					carData.isHaveCar = true;
					carData.carSeq = invitePacket.carSeq;

					CarInfoManager.UpdateMission(invitePacket.missions);
					this.OpenNotifyRewardDialog(rewardData);
				}
				else
				{
					EventInviteFriendData subRewardData = rewardData.subRewardData;

					if( subRewardData != null )
					{
						yield return StartCoroutine(this._GetRewardItem(subRewardData, invitePacket));
					}
				}
			}
			break;
		}
	}

	private IEnumerator GetItemList(EventInviteFriendData rewardData)
	{
		Loading.Create();
		
		ODGetItemListCommand command = OANetCommand.MakeInstance<ODGetItemListCommand>();
		command.Init();
		
		yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));
		
		ResponseResult result = command.responseResult;
		command.DestroyInstance();
		
		Loading.ReleaseObject();
		
		if( result.isSuccess )
		{
			this.GetItemListCompleteServer(rewardData);
		}
		else
		{
			// A failed fetch here shows the reboot popup rather than an error message.
			RebootApplicationPopup.Create();
		}
	}

	private void GetItemListCompleteServer(EventInviteFriendData rewardData)
	{
		Debug.Log("[InviteUnit::GetItemListcompleteServer]");
		
		Loading.ReleaseObject();
		
		HTTP_GetItemList getItem = (HTTP_GetItemList)HTTP_Recv.instance.GetRecvData("HTTP_GetItemList");

		// The item info is created if missing, then cleared and refilled from the reply. If the
		// reply is absent, the counts are untouched but the reward notice still opens.
		if( getItem != null )
		{
			if( CRSystem.instance.itemInfo == null )
			{
				CRSystem.instance.itemInfo = new CRSystem.ItemInfo();
			}

			CRSystem.instance.itemInfo.ClearData();
			CRSystem.instance.RemoveItemList();

			for( int j=0; j<getItem.itemsCount; ++j )
			{
				CRSystem.eItemCode code = (CRSystem.eItemCode)getItem.itemCode(j);
				int count = getItem.itemCount(j);
				
				CRSystem.instance.itemInfo.SetItemCount(code, count);

				// Any item code from TB_BestOil up also sets the toolbox count to 1.
				if( getItem.itemCode(j) >= (int)CRSystem.eItemCode.TB_BestOil )
				{
					CRSystem.instance.itemInfo.SetItemCount(CRSystem.eItemCode.ToolBox, 1);
				}
			}
		}

		this.OpenNotifyRewardDialog(rewardData);
	}

	private IEnumerator WaitForGetUserInfo(EventInviteFriendData rewardData)
	{
		Loading.Create();
		
		ODGetUserInfoCommand command = OANetCommand.MakeInstance<ODGetUserInfoCommand>();
		command.Init();
		
		yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));
		
		ResponseResult result = command.responseResult;
		command.DestroyInstance();
		
		Loading.ReleaseObject();
		
		if( result.isSuccess )
		{
			HTTP_UserInfo userInfo = (HTTP_UserInfo)HTTP_Recv.instance.GetRecvData("HTTP_UserInfo");
			CRSystem.instance.SetUserInfo(userInfo, false);

			this.OpenNotifyRewardDialog(rewardData);
		}
		else
		{
			RebootApplicationPopup.Create();
		}
	}

	private void OpenNotifyRewardDialog(EventInviteFriendData rewardData)
	{
		// The count line and the reward message are joined with a newline; an inviteCount of 5
		// fills the achieve format with 5.
		string strCountMsg = string.Format(Localization.instance.Get("Event1Achieve"), rewardData.inviteCount);
		string strRewardMsg = strCountMsg + "\n" + rewardData.rewardNotifyMessage;

		PopUp.Create(PopUp.eStyle.Done, this.gameObject, "CloseNotifyRewardDialog", string.Empty, strRewardMsg);
	}
	
	/// <summary>
	/// Named as the notice popup's handler, so closing the popup runs no further action.
	/// </summary>
	private void CloseNotifyRewardDialog()
	{
	}
	
	public void Set( int idx, SocialPlatformData.SocialPlatformNoneAppFriendData data)
	{
		this._index = idx;
		this.info = data;
		this.nickName = data.nickName;
		this.userPicture.enabled = true;
		// The default material replaces any earlier picture and isLoadedUserPicture is cleared, so
		// a rebound unit starts from the default picture.
		this.userPicture.material = this.defMaterial;
		this.isLoadedUserPicture = false;
		this.CheckInviteList();
		this.SetEnableInviteButton();
	}

	public void SetEmpty()
	{
		// Hides the picture and clears the name; the bound friend data is kept.
		this.nickName = string.Empty;
		this.userPicture.enabled = false;
		this.isLoadedUserPicture = false;
	}
}
