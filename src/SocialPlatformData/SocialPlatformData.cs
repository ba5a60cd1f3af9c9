/*
 * Holds the social data shared by all platforms: the user's own profile, friends split into app
 * and non-app users, and the request objects for sending a message or an invite. UserDataElement
 * supplies ID, nickname and profile image URL to both the user and friend types. Platform-specific
 * subclasses extend the friend types. SocialPlatformFriendDataList keeps the two friend lists and
 * finds app friends by platform ID or by game server ID.
 */
using UnityEngine;
using System.Collections.Generic;


namespace SocialPlatformData
{
// 플랫폼별로 다른 유저 정보 표현을 위해서.
	public class UserDataElement
	{
		protected string m_UserID;
			public string userID { get{ return m_UserID; } set{ m_UserID = value; } }
			
		protected string m_NickName;
			public string nickName { get{ return m_NickName; } set{ m_NickName = value; } }
			
		protected string m_ProfileImageUrl;
			public string profileImageUrl { get{ return m_ProfileImageUrl; } set{ m_ProfileImageUrl = value; } }

		public UserDataElement()
		{
		}
		
		public virtual void Reset()
		{
			// Sets the three profile fields to null, not to empty strings.
			this.m_UserID         = null;
			this.m_NickName       = null;
			this.m_ProfileImageUrl = null;
		}
	}
	
	/// <summary>
	/// Request passed to SendMessage. The FenretoS plugin reads friendInfo.userID, message and
	/// messageType from it.
	/// </summary>
	public class SendMessageData
	{
		protected SocialPlatformFriendData m_FriendInfo;
		protected string m_Message;
		protected SocialPlatformDefines.eSendMessageType m_eMessageType;
			
			public SocialPlatformFriendData friendInfo { get{ return m_FriendInfo; } set{ m_FriendInfo = value; } }
			public string message { get{ return m_Message; } set{ m_Message = value; } }
			public SocialPlatformDefines.eSendMessageType messageType { 
				get{ return m_eMessageType; } 
				set{ m_eMessageType = value; } }		
	}
		
	public class InviteFriendData
	{
		protected SocialPlatformFriendData m_FriendInfo;
		protected string m_Message;

		public SocialPlatformFriendData friendInfo { get{ return m_FriendInfo; } set{ m_FriendInfo = value; } }
		public string message { get{ return m_Message; } set{ m_Message = value; } }

	}


	
	// 친구 정보.
	public class SocialPlatformFriendData : UserDataElement
	{
		protected bool m_IsMessageBlocked;
			
		// supported device.
		protected bool m_IsSupportedDevice = true;
			/// <summary>
			/// Defaults to true, so a friend counts as being on a supported device unless a
			/// platform clears the flag.
			/// </summary>
			public bool isSupportedDevice { get{ return m_IsSupportedDevice; } set{ m_IsSupportedDevice = value; } }

		public bool isMessageBlocked { get{ return m_IsMessageBlocked; } set { m_IsMessageBlocked = value; } }
		
		protected string m_GameServerUserID;
			/// <summary>
			/// The game server ID is kept separate from the platform userID.
			/// GetAppFriendDataForGameServerID searches by this one.
			/// </summary>
			public virtual string gameServerUserID { get{ return m_GameServerUserID; } set{ m_GameServerUserID = value; } }
		
		protected bool m_IsSentInvitMessage;
			public bool isSentInvitMessage { get{ return m_IsSentInvitMessage; }
			   											   set{ m_IsSentInvitMessage = value; } }
			
		public SocialPlatformFriendData()
		{
		}

		public virtual void DebugPrint()
		{
			Debug.Log(">> FriendData");
			Debug.Log("UserID : "+userID.ToString()+"NickName : "+nickName);
			Debug.Log("<< FriendData");				
		}
	}
	
	public class SocialPlatformNoneAppFriendData : SocialPlatformFriendData
	{
		/// <summary>
		/// Key used to invite a non-app friend. It defaults to userID and is overridden where a
		/// platform invites by another value.
		/// </summary>
		public virtual string GetInviteUserKey()
		{
			return this.userID;
		}		
	}

// 전체 유저 목록.
	public class SocialPlatformFriendDataList
	{
		/// <summary>
		/// Flags that callers set once each list has arrived. Reset does not change them.
		/// </summary>
		protected bool m_IsRecivedAppFriendList;
			public bool isRecivedAppFriendList { get{ return m_IsRecivedAppFriendList; }
	   											 set{ m_IsRecivedAppFriendList = value; } }	  
		protected bool m_IsRecivedNoneAppFriendList;
			public bool isRecivedNoneAppFriendList { get{ return m_IsRecivedNoneAppFriendList; }
	   											 set{ m_IsRecivedNoneAppFriendList = value; } }	
		
	protected List<SocialPlatformFriendData> m_AppFriendList = new List<SocialPlatformFriendData>();
		public List<SocialPlatformFriendData> appFriendList { get{ return m_AppFriendList; } }
	
	protected List<SocialPlatformNoneAppFriendData> m_NoneAppFriendList = new List<SocialPlatformNoneAppFriendData>();
	public List<SocialPlatformNoneAppFriendData> noneAppFriendList { get{ return m_NoneAppFriendList; } }
		
		public SocialPlatformFriendDataList()
		{
		}
		
		/// <summary>
		/// Puts the data in one of the two lists. Non-app data is stored after an as-cast to
		/// SocialPlatformNoneAppFriendData, so callers must pass that type. No duplicate check is
		/// made.
		/// </summary>
		public void AddFriendData( bool isAppFriend, SocialPlatformFriendData data )
		{
			if(isAppFriend)
			{
				m_AppFriendList.Add(data);
			}
			else
			{
				SocialPlatformNoneAppFriendData castData = data as SocialPlatformNoneAppFriendData;
				m_NoneAppFriendList.Add(castData);				
			}
		}
		
		/// <summary>
		/// Scans the app friends in order and returns the first whose userID equals the argument by
		/// ordinal string comparison, or null when none match. The non-app list is not searched.
		/// </summary>
		public SocialPlatformFriendData GetAppFriendData(string userID)
		{
			foreach(SocialPlatformFriendData friendData in m_AppFriendList)
			{
				if(friendData.userID == userID)
				{
					return friendData;
				}
			}
			return null;
		}
		
		/// <summary>
		/// The same scan over the app friends, matching gameServerUserID instead of userID.
		/// </summary>
		public SocialPlatformFriendData GetAppFriendDataForGameServerID(string gameServerID)
		{
			foreach(SocialPlatformFriendData friendData in m_AppFriendList)
			{
				if(friendData.gameServerUserID == gameServerID)
				{
					return friendData;
				}
			}
			return null;
		}

		/// <summary>
		/// Empties both lists but leaves the received flags as they are.
		/// </summary>
		public void Reset()
		{
			m_AppFriendList.Clear();
			m_NoneAppFriendList.Clear();
		}
			
		public void DebugPrint()
		{
			Debug.Log(">> SocialPlatformFriendDataList.DebugPrint.");
			Debug.Log("------------------------------------------------------------");
			Debug.Log(">> AppFriendList");
			_DebugPrintAppFriend();
			Debug.Log("<< AppFriendList");
			Debug.Log("------------------------------------------------------------");
		
			Debug.Log(">> NoneAppFriendList");
			_DebugPrintNoneAppFriend();
			Debug.Log("<< NoneAppFriendList");
			Debug.Log("------------------------------------------------------------");
			Debug.Log("<< SocialPlatformFriendDataList.DebugPrint.");
		}
		
		/// <summary>
		/// Calls each friend's DebugPrint, which is virtual, so subclasses can print extra fields.
		/// </summary>
		public void _DebugPrintAppFriend()
		{
			for(int i=0; i<m_AppFriendList.Count; ++i)
			{
				m_AppFriendList[i].DebugPrint();
			}
		}

		public void _DebugPrintNoneAppFriend()
		{
			for(int i=0; i<m_NoneAppFriendList.Count; ++i)
			{
				m_NoneAppFriendList[i].DebugPrint();
			}
		}		
	}

// User Data.
	public class SocialPlatformUserData : UserDataElement
	{
		/// <summary>
		/// Declared again on the user type because it derives from UserDataElement, not from the
		/// friend type.
		/// </summary>
		protected string m_GameServerUserID;
			public virtual string gameServerUserID { get{ return m_GameServerUserID; } set{ m_GameServerUserID = value; } }

		public SocialPlatformUserData()
		{
		}
	}
	
}
