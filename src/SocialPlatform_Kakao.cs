using UnityEngine;

/// <summary>
/// Each request only starts a native call. The result comes back later through the matching
/// response method, which uses the handle stored by the base call.
/// </summary>
public class SocialPlatform_Kakao : SocialPlatform
{
	/// <summary>
	/// 1. 초기화
	/// </summary>
	public override void Initialize(ResponseHandle.Handle handle)
	{
		base.Initialize( handle );	
		Plugins.InitializeKakao();		
	}

	/// <summary>
	/// 2. 로그인할 때 호출.
	/// </summary>
	public override void Login(ResponseHandle.Handle handle)
	{
		base.Login( handle );	
		
		Plugins.LoginKakao();
	}

	/// <summary>
	/// 3. 로그아웃 할 때 호출.
	/// </summary>
	public override void Logout(ResponseHandle.Handle handle)
	{
		base.Logout( handle );
		
		Plugins.LogoutKakao();
	}

	/// <summary>
	/// 4-1. 유저 정보를 얻으려 할 때 호출. 꼭 로그인 한 후 호출해야 유저 정보를 얻을 수 있다.
	/// </summary>
	public override void GetUserInfo(ResponseHandle.Handle handle)
	{
		base.GetUserInfo( handle );	

		Plugins.LocalUserKakao();		
	}

	/// <summary>
	/// 4-2. 앱 친구 정보를 얻으려 할 때 호출. 
	/// </summary>
	public override void GetAppFriends(ResponseHandle.Handle handle)
	{
		base.GetAppFriends( handle );	
		
		Plugins.FriendsKakao();
	}

	/// <summary>
	/// 4-3. 비앱 친구 정보를 얻으려 할 때 호출.
	/// </summary>
	public override void GetNoneAppFriends(ResponseHandle.Handle handle)
	{
		base.GetNoneAppFriends( handle );
		
		// Kakao can't get friendlist.
		
		ResponseResult responseResult = new ResponseResult();
		responseResult.InitSuccess(null);
		
		GetNoneAppFriends_Response( responseResult );

	}	

/// <summary>
	/// 5-1. 데이터를 전송할 때 호출.이미 친구목록을 가지고 있는 상태이다.
	/// </summary>
	public override void SendMessage(ResponseHandle.Handle handle, SocialPlatformData.SendMessageData param)		
	{
		base.SendMessage( handle, param );

		Plugins.SendMessageKakao(param.message, param.friendInfo.userID);		
	}

	/// <summary>
	/// 5-2. 데이터를 전송할 때 호출.이미 친구목록을 가지고 있는 상태이다.
	/// </summary>
	public override void InviteFriend(ResponseHandle.Handle handle, SocialPlatformData.InviteFriendData param)		
	{
		base.InviteFriend( handle, param );

		// On this platform an invite is sent as a normal Kakao message to the friend's userID.
		Plugins.SendMessageKakao(param.message, param.friendInfo.userID);		
	}

/// <summary>
	/// 6. 게임서버에 자신의 정보를 등록해제 할 때 호출.
	/// </summary>

	public override void Unregister(ResponseHandle.Handle handle)
	{
		base.Unregister( handle );	
		Plugins.UnregisterKakao();
	}

	/// <summary>
	/// Stores the handle directly instead of calling a base method. SendPaymentInfo_Response then
	/// dispatches to this handle.
	/// </summary>
	public virtual void SendPaymentInfo(ResponseHandle.Handle handle, StorePayData payData)
	{
		m_CurrentRequestHandle = handle;		
		Plugins.SendPaymentInfoKakao(payData);
	}

	public override string GetAssessToken()
	{
		return Plugins.GetKakaoAccessToken();
	}
	
	public override string GetClientID()
	{
		return Plugins.GetKakaoClientID();
	}


	 
	public void SendPaymentInfo_Response(ResponseResult result)
	{
		// When CheckHack reports true, the response is dropped and the stored handle never gets a
		// reply.
		if(CheckHack())
			  return;
		DispatchResponse( result );
	}
}
