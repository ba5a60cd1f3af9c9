using UnityEngine;

/// <summary>
/// Each request only starts a native call and logs it. The results come back asynchronously through
/// the base class response path.
/// </summary>
public class SocialPlatform_FenretoS360 : SocialPlatform
{		
	
	/// <summary>
	/// 1. 초기화
	/// </summary>
	public override void Initialize(ResponseHandle.Handle handle)
	{
		base.Initialize( handle );	
		
		Plugins.InitializeFenretoS();
		Debug.Log("SocialPlatform_FenretoS360.cs InitializeFenretoS");
	}
	
	/// <summary>
	/// 2. 로그인할 때 호출.
	/// </summary>
	public override void Login(ResponseHandle.Handle handle)
	{
		Debug.Log("lss SocialPlatform_FenretoS360.cs Login");
		base.Login( handle );	
		
		
		Plugins.LoginFenretoS();		
		
		Debug.Log("SocialPlatform_FenretoS360.cs LoginFenretoS");

	}
	
	/// <summary>
	/// 3. 로그아웃 할 때 호출.
	/// </summary>
	public override void Logout(ResponseHandle.Handle handle)
	{
		base.Logout( handle );
		
		Plugins.LogoutFenretoS();
		
		Debug.Log("SocialPlatform_FenretoS360.cs LogoutFenretoS");
	}
		
	/// <summary>
	/// 4-1. 유저 정보를 얻으려 할 때 호출. 꼭 로그인 한 후 호출해야 유저 정보를 얻을 수 있다.
	/// </summary>
	public override void GetUserInfo(ResponseHandle.Handle handle)
	{
		base.GetUserInfo( handle );	
	
		Plugins.LocalUserFenretoS();	
		
		Debug.Log("SocialPlatform_FenretoS360.cs LocalUserFenretoS");
	}
	
	/// <summary>
	/// 4-2. 앱 친구 정보를 얻으려 할 때 호출. 
	/// </summary>
	public override void GetAppFriends(ResponseHandle.Handle handle)
	{
		base.GetAppFriends( handle );	
		
		Plugins.AppFriendsFenretoS();
		
		Debug.Log("SocialPlatform_FenretoS360.cs AppFriendsFenretoS");

	}
	
	/// <summary>
	/// 4-3. 비앱 친구 정보를 얻으려 할 때 호출.
	/// </summary>
	public override void GetNoneAppFriends(ResponseHandle.Handle handle)
	{		
		base.GetNoneAppFriends( handle );	
		
		Plugins.NoneAppFriendsFenretoS();
		
		Debug.Log("SocialPlatform_FenretoS360.cs NoneAppFriendsFenretoS");
	}
	
	/// <summary>
	/// 5. 게임서버에 자신의 정보를 등록해제 할 때 호출.
	/// </summary>
	
	public override void Unregister(ResponseHandle.Handle handle)
	{
		base.Unregister( handle );	
		
		Plugins.UnregisterFenretoS();

		Debug.Log("SocialPlatform_FenretoS360.cs UnregisterFenretoS");
	}

	/// <summary>
	/// 6-1. 인증키.
	/// </summary>
	public override string GetAssessToken()
	{
		Debug.Log("SocialPlatform_FenretoS360.cs GetFenretoSAccessToken");
	    return Plugins.GetFenretoSAccessToken();
	}

	/// <summary>
	/// 6-2. 인증키.
	/// </summary>    
	public override string GetClientID()
	{
		Debug.Log("SocialPlatform_FenretoS360.cs GetFenretoSClientID");
	    return Plugins.GetFenretoSClientID();
	}
	
	
	/// <summary>
	/// 7. 초대하기
	/// </summary>
	public override void InviteFriend(ResponseHandle.Handle handle, SocialPlatformData.InviteFriendData param)
	{
		base.InviteFriend(handle, param);
		
		Debug.Log("SocialPlatform_FenretoS360.cs InviteFriend");
		// The invite's friendInfo must be a FenretoS360 NoneAppFriendData, because the plugin
		// casts it and reads phoneNumber.
		Plugins.InviteFriendFenretoS(param);
	}
		
	/// <summary>
	/// 8. 메시지 보내기
	/// </summary>
	public override void SendMessage(ResponseHandle.Handle handle, SocialPlatformData.SendMessageData param)
	{
		base.SendMessage(handle, param);

		Debug.Log("SocialPlatform_FenretoS360.cs SendMessage");

		// The plugin reads friendInfo.userID, so friendInfo must not be null.
		Plugins.SendMessageFenretoS(param);				
	}

	
	/// <summary>
	/// 9. 점수 기록하기
	/// </summary>
	public override void SendGameScore(ResponseHandle.Handle handle, long score)
	{
		base.SendGameScore(handle, score);

		Debug.Log("SocialPlatform_FenretoS360.cs SendGameScore");

		Plugins.SendGameScore(score);		
	}	
}
