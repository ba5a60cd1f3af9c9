/*
 * Answers user info and friend requests at once, without a network. It fills the shared user data
 * with a fixed nickname and a login ID, which falls back to the configured edit mode ID when none
 * was set. Both requests store the handle and then report success through SocialPlatform.instance.
 */
using UnityEngine;

public class SocialPlatform_Editor_Custom : SocialPlatform_Editor
{
	protected string m_LoginID = string.Empty;

	public SocialPlatform_Editor_Custom() : base() { }

    public string loginID
    {
        get { return m_LoginID; }
        set { m_LoginID = value; }
    }

	public override void GetUserInfo(ResponseHandle.Handle handle)
	{
		m_CurrentRequestHandle = handle;
		
		Debug.Log("SocialPlatform_Editor_Custom.GetUserInfo");
		
		SocialPlatformData.SocialPlatformUserData socialUserData = SocialPlatformDataBase.instance.userData;

        // An empty ID is replaced once and kept, so later calls reuse that value even if the
        // configuration changes.
        if(string.IsNullOrEmpty(m_LoginID))
        {
            m_LoginID = ChaConfiguration.instance.editModeLoginID;
        }

		socialUserData.userID = loginID;
		socialUserData.nickName = "測試帳戶";
		socialUserData.profileImageUrl = string.Empty;

		ResponseResult responseResult = new ResponseResult();
		responseResult.InitSuccess(null);
		
		SocialPlatform.instance.GetUserInfo_Response(responseResult);
	}

	public override void GetAppFriends(ResponseHandle.Handle handle)
	{
		m_CurrentRequestHandle = handle;
		
		Debug.Log("SocialPlatform_Editor_Custom.GetFriends");
		
		SocialPlatformData.SocialPlatformFriendDataList socialFriendDataList = SocialPlatformDataBase.instance.friendDataList;
		SocialPlatformData.SocialPlatformUserData socialUserData = SocialPlatformDataBase.instance.userData;
	
		ResponseResult responseResult = new ResponseResult();
		responseResult.InitSuccess(null);
		
		SocialPlatform.instance.GetAppFriends_Response(responseResult);
	}
}
