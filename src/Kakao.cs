/*
 * Receives named string callbacks from the Kakao SDK on a persistent GameObject and forwards each
 * outcome as a ResponseResult. Results go to SocialPlatform, to its SocialPlatform_Kakao subclass
 * for payment info, or to OSPlatform for restart, background and resume events. The local-user and
 * friend callbacks parse JSON through the nested LocalUser, FriendList and FriendInfo wrappers,
 * write the shared SocialPlatformDataBase records and then signal success. Message and invite
 * results share one pair of callbacks, told apart by
 * SocialPlatform.instance.currentRequestCommand, so that field must hold the pending request when
 * the reply arrives.
 */
#region USING_STATEMENTS
using System;
using UnityEngine;
using System.Collections.Generic;
#endregion

/// <summary>
/// Receives KakaoTalk plugin callbacks and forwards the results to the social platform.
/// </summary>
/// 
/// <see cref="http://developers.kakao.com/docs/unity/talkapi"/>
public class Kakao : MonoBehaviour
{	
	[HideInInspector] public GameObject mTarget = null;	// Message reception Object

#region STATIC_VARIABLES
	/// <summary>
	/// Captured once, when the Kakao type is first initialized; nothing in this class updates it
	/// afterwards.
	/// </summary>
	public static System.DateTime realTime = System.DateTime.Now ;
	private static Kakao mInst = null;
#endregion

#region STATIC_PROPERTIES
	public static Kakao instance
	{
		get
		{
			// Unity's overloaded null check makes a destroyed component compare equal to null, so
			// the getter rebuilds the object named "Kakao" that the callbacks address.
			if (mInst == null)
			{
				GameObject go = new GameObject("Kakao");
				DontDestroyOnLoad(go);
				mInst = go.AddComponent<Kakao>();
			}

			return mInst;
		}
	}
#endregion

	//==========================================================================
	#region KAKAOTALK FUNCTION
	//==========================================================================
	// LoginAfter successful契機code
	private void SucceedLogin(string arg)
	{
		// Login success carries no payload; the user record is filled only by
		// CompletedRecvLocalUser.
		ResponseResult responseResult = new ResponseResult();
		responseResult.InitSuccess(null);
		SocialPlatform.instance.Login_Response(responseResult);
	}
	
	// Loginfailed时の契機
	private void FailedLogin(string arg)
	{
		ResponseResult responseResult = new ResponseResult();
		// The failure callbacks here report an empty message and drop arg, except
		// FailedSendPaymentInfo.
		responseResult.InitFail(string.Empty, null);
		SocialPlatform.instance.Login_Response(responseResult);
	}

    // local用户Query失败时的契机
    void FailedRecvLocalUser(string arg)
    {
        ResponseResult responseResult = new ResponseResult();
        responseResult.InitFail(string.Empty, null);
        SocialPlatform.instance.GetUserInfo_Response(responseResult);
    }

    // Friends Query失败时的契机
    void FailedRecvFriends(string arg)
    {
        ResponseResult responseResult = new ResponseResult();
        responseResult.InitFail(string.Empty, null);
        SocialPlatform.instance.GetAppFriends_Response(responseResult);
    }

    // local user Query successful时の契機
    void CompletedRecvLocalUser(string arg)
    {
        SocialPlatformData.SocialPlatformUserData socialUserData = SocialPlatformDataBase.instance.userData;
        socialUserData.Reset();

        // user_id is read as a JSON number and turned into text, e.g. 12345 becomes "12345". The
        // same value serves as both the social ID and the game server ID.
        LocalUser localUser = new LocalUser(arg);
        socialUserData.userID = localUser.user_id;
        socialUserData.gameServerUserID = localUser.user_id;
        socialUserData.nickName = localUser.nickname;
        socialUserData.profileImageUrl = localUser.profile_image_url;

        // The nickname is also saved in PlayerPrefs under "nickname", so it persists beyond this
        // session.
        PlayerPrefs.SetString("nickname", socialUserData.nickName);
        Debug.Log("user_id : " + socialUserData.userID);

        ResponseResult responseResult = new ResponseResult();
        responseResult.InitSuccess(null);
        SocialPlatform.instance.GetUserInfo_Response(responseResult);
    }

    // Friends successful Query時の契機
    void CompletedRecvFriends(string arg)
    {
        // One reply carries both lists: "app_friends_info" feeds app friends and "friends_info"
        // feeds non-app friends, so this single callback fills both.
        FriendList friendList = new FriendList(arg);

        SocialPlatformData.SocialPlatformFriendDataList socialFriendDataList = SocialPlatformDataBase.instance.friendDataList;
        // The list is cleared once, then both loops add to it, app friends first.
        socialFriendDataList.Reset();

        for (int i = 0; i < friendList.appFriendList.Count; ++i)
        {
            FriendInfo kakaoAppFriendData = friendList.appFriendList[i];

            SocialPlatformData.SocialPlatformFriendData socialAppFriendData = new SocialPlatformData.SocialPlatformFriendData();
            socialAppFriendData.userID = kakaoAppFriendData.user_id;
            socialAppFriendData.gameServerUserID = kakaoAppFriendData.user_id;
            socialAppFriendData.nickName = kakaoAppFriendData.nickname;
            socialAppFriendData.profileImageUrl = kakaoAppFriendData.profile_image_url;
            // Unlike the FenretoS receiver, device support and message blocking come from each
            // friend's JSON flags.
            socialAppFriendData.isSupportedDevice = kakaoAppFriendData.supported_device;
            socialAppFriendData.isMessageBlocked = kakaoAppFriendData.message_blocked;

            socialFriendDataList.AddFriendData(true, socialAppFriendData);
        }

        for (int i = 0; i < friendList.nonfriendList.Count; ++i)
        {
            FriendInfo kakaoNonAppFriendData = friendList.nonfriendList[i];

            // Non-app entries get no game server ID; only the user ID, nickname, image and flags
            // are copied.
            SocialPlatformData.SocialPlatformNoneAppFriendData socialNonAppFriendData = new SocialPlatformData.SocialPlatformNoneAppFriendData();
            socialNonAppFriendData.userID = kakaoNonAppFriendData.user_id;
            socialNonAppFriendData.nickName = kakaoNonAppFriendData.nickname;
            socialNonAppFriendData.profileImageUrl = kakaoNonAppFriendData.profile_image_url;
            socialNonAppFriendData.isSupportedDevice = kakaoNonAppFriendData.supported_device;
            socialNonAppFriendData.isMessageBlocked = kakaoNonAppFriendData.message_blocked;

            socialFriendDataList.AddFriendData(false, socialNonAppFriendData);
        }

        socialFriendDataList.DebugPrint();

        ResponseResult responseResult = new ResponseResult();
        responseResult.InitSuccess(null);
        // Only GetAppFriends_Response is signaled, even though the non-app friends were loaded by
        // the same call.
        SocialPlatform.instance.GetAppFriends_Response(responseResult);
    }

    void FailedLogout(string arg)
    {
        ResponseResult responseResult = new ResponseResult();
        responseResult.InitFail(string.Empty, null);
        SocialPlatform.instance.Logout_Response(responseResult);
    }

    void SucceedLogout(string arg)
    {
        ResponseResult responseResult = new ResponseResult();
        responseResult.InitSuccess(null);
        SocialPlatform.instance.Logout_Response(responseResult);
    }

    void FailedUnregister(string arg)
    {
        ResponseResult responseResult = new ResponseResult();
        responseResult.InitFail(string.Empty, null);
        SocialPlatform.instance.Unregister_Response(responseResult);
    }

    void SucceedUnregister(string arg)
    {
        ResponseResult responseResult = new ResponseResult();
        responseResult.InitSuccess(null);
        SocialPlatform.instance.Unregister_Response(responseResult);
    }

    void AreadyKakaoLogin(string arg)
    {
        ResponseResult responseResult = new ResponseResult();
        SocialPlatformResponseResult.Initialize initializeResult = new SocialPlatformResponseResult.Initialize(
            SocialPlatformResponseResult.Initialize.eSuccessType.AreadyLogin
        );
        responseResult.InitSuccess(initializeResult);
        // Both the already-logged-in and the set-login results go through Login_Response, with the
        // Initialize flag as payload.
        SocialPlatform.instance.Login_Response(responseResult);
    }

    void SetKakaoLogin(string arg)
    {
        ResponseResult responseResult = new ResponseResult();
        SocialPlatformResponseResult.Initialize initializeResult = new SocialPlatformResponseResult.Initialize(
            SocialPlatformResponseResult.Initialize.eSuccessType.DoLogin
        );
        responseResult.InitSuccess(initializeResult);
        SocialPlatform.instance.Login_Response(responseResult);
    }

    void SucceedSendMessage(string arg)
    {
        ResponseResult responseResult = new ResponseResult();
        responseResult.InitSuccess(null);
        // Any command other than Command_SendMessage, not only an invite, sends the result to
        // InviteFriend_Response.
        if (SocialPlatform.instance.currentRequestCommand == SocialPlatform.eCurrnetRequestCommand.Command_SendMessage)
        {
            SocialPlatform.instance.SendMessage_Response(responseResult);
        }
        else
        {
            SocialPlatform.instance.InviteFriend_Response(responseResult);
        }
    }

    void FailedSendMessage(string arg)
    {
        ResponseResult responseResult = new ResponseResult();
        responseResult.InitFail(string.Empty, null);
        if (SocialPlatform.instance.currentRequestCommand == SocialPlatform.eCurrnetRequestCommand.Command_SendMessage)
        {
            SocialPlatform.instance.SendMessage_Response(responseResult);
        }
        else
        {
            SocialPlatform.instance.InviteFriend_Response(responseResult);
        }
    }

    // 購入者informationsend successful時の契機
    private void SucceedSendPaymentInfo(string arg)
    {
        ResponseResult responseResult = new ResponseResult();
        responseResult.InitSuccess(null);
        // The as cast yields null when the active platform is not SocialPlatform_Kakao, and the
        // next line then throws NullReferenceException. These payment callbacks need the Kakao
        // platform to be active.
        SocialPlatform_Kakao kakaoPlatform = SocialPlatform.instance as SocialPlatform_Kakao;
        kakaoPlatform.SendPaymentInfo_Response(responseResult);
    }

    // 購入者informationsend failed時の契機
    private void FailedSendPaymentInfo(string arg)
    {
        ResponseResult responseResult = new ResponseResult();
        // Unlike the other failures here, arg is forwarded as the message.
        responseResult.InitFail(arg, null);
        SocialPlatform_Kakao kakaoPlatform = SocialPlatform.instance as SocialPlatform_Kakao;
        kakaoPlatform.SendPaymentInfo_Response(responseResult);
    }

    // Restart 요청
    private void RestartGame(string arg)
    {
        // arg should be a JSON object; only its "message" value reaches OSPlatform.
        JSONObject json = new JSONObject(arg);
        OSPlatform.instance.OnRequestRestart(json.GetString("message"));
    }

    // App Background authorized时の契機
    private void GoBackground()
    {
        OSPlatform.instance.OnBackground();
    }

    // App resume notification
    public void ResumeKakao(string arg)
    {
        // Public, and arg is ignored; the method only relays the resume event.
        OSPlatform.instance.OnResum();
    }
    #endregion

    /// <summary>
    /// User정보 출력
    /// </summary>
    /// <see cref="http://developers.kakao.com/docs/restapi/user"/>
    [System.Serializable]
    public class LocalUser
    {
        /// <summary>
        /// JSON Parser
        /// </summary>
		private readonly JSONObject mJson;

        /// <summary>
        /// Constructors
        /// </summary>
        /// <param name="jsonString">JSON String</param>
        public LocalUser(string jsonString)
        {
            if (string.IsNullOrEmpty(jsonString))
            {
                Debug.LogError("jsonString is empty.");
                Debug.Break();
            }

            // Debug.Break does not halt the constructor, so empty input is still parsed.
            this.mJson = new JSONObject(jsonString);
        }

		/// <summary>
		/// user table ID
		/// </summary>
		public string user_id { get { return mJson.GetLong("user_id").ToString(); } }

		/// <summary>
		/// user nickname
		/// </summary>
		public string nickname { get { return mJson.GetString("nickname"); } }

		/// <summary>
		/// user profile Image URL
		/// </summary>
		public string profile_image_url { get { return mJson.GetString("profile_image_url"); } }
	}	// Class End - UserInfo

    /// <summary>
    /// 친구List 出力
    /// </summary>
    /// <see cref="http://developers.kakao.com/docs/restapi"/>
    [System.Serializable]
	public class FriendList{
          /// <summary>
        /// JSON Parser
        /// </summary>
		private readonly JSONObject mJson;

		/// <summary>
		/// Friends who use the app
		/// </summary>
        public List<FriendInfo> appFriendList = new List<FriendInfo>();

		/// <summary>
		/// Friends who do not use the app
		/// </summary>
		public List<FriendInfo> nonfriendList = new List<FriendInfo>();

        /// <summary>
        /// Constructors
        /// </summary>
        /// <param name="jsonString">JSON String</param>
        public FriendList(string jsonString)
        {
            if (string.IsNullOrEmpty(jsonString))
            {
                Debug.LogError("jsonString is empty.");
                Debug.Break();
            }

            this.mJson = new JSONObject(jsonString);

            // Either array may be absent. In that case the matching list stays empty, and the
            // other list is unaffected.
            JSONObject[] appFriendsInfos    = mJson.GetJSONArray("app_friends_info");
			JSONObject[] friendsInfo        = mJson.GetJSONArray("friends_info");

			appFriendList.Clear();
			if (appFriendsInfos != null)
			{
				foreach (JSONObject obj in appFriendsInfos)
				{
					appFriendList.Add(new FriendInfo(obj));
				}
			}

			nonfriendList.Clear();
			if (friendsInfo != null)
			{
				foreach (JSONObject obj in friendsInfo)
				{
					nonfriendList.Add(new FriendInfo(obj));
				}
			}
		}
	}	//Class End - FriendList

    /// <summary>
    /// 친구 정보
    /// </summary>
    /// <see cref="http://developers.kakao.com/docs/restapi"/>
    [System.Serializable]
	public class FriendInfo{
          /// <summary>
        /// JSON Parser
        /// </summary>
		private readonly JSONObject mJson;

		/// <summary>
		/// Constructors
		/// </summary>
		/// <param name="jsonObject">JSONObject</param>
		public FriendInfo(JSONObject jsonObject){
			if (jsonObject == null){
                Debug.LogError("jsonObject is null.");
                Debug.Break();
            }

			this.mJson = jsonObject;
		}

		/// <summary>
		/// user objects고유number
		/// </summary>
		public string user_id { get { return mJson.GetLong("user_id").ToString(); } }

		/// <summary>
		/// user nickname
		/// </summary>
		public string nickname { get { return mJson.GetString("nickname"); } }

		/// <summary>
		/// user profile Image URL
		/// </summary>
		public string profile_image_url { get { return mJson.GetString("profile_image_url"); } }

		/// <summary>
		/// friend nickname
		/// </summary>
		public string friend_nickname { get { return mJson.GetString("friend_nickname"); } }

		/// <summary>
		/// 메시지 received 가능 device 여부
		/// </summary>
		public bool supported_device { get { return mJson.GetBoolean("supported_device"); } }

		/// <summary>
		/// 메시지 blocked state
		/// </summary>
		public bool message_blocked { get { return mJson.GetBoolean("message_blocked"); } }
	}	// Class End - FriendInfo
}
