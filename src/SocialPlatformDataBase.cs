/*
 * Keeps one lazily created store of the logged-in user's profile and friend lists. The platform
 * classes and the plugin purchase code all share it.
 */
using UnityEngine;

public class SocialPlatformDataBase
{
	static protected SocialPlatformDataBase ms_Instance = null;
	static public SocialPlatformDataBase instance
	{
		get
		{
			if(ms_Instance == null)
			{
				ms_Instance = new SocialPlatformDataBase();
			}
			return ms_Instance;
		}		
	}

	protected SocialPlatformData.SocialPlatformUserData m_UserData = new SocialPlatformData.SocialPlatformUserData();
	public SocialPlatformData.SocialPlatformUserData userData
	{
		get
		{
			return m_UserData;
		}
	}

	protected SocialPlatformData.SocialPlatformFriendDataList m_FriendDataList = new SocialPlatformData.SocialPlatformFriendDataList();
	public SocialPlatformData.SocialPlatformFriendDataList friendDataList
	{
		get { return m_FriendDataList; }
	}

	public void Reset()
	{
		// Replaces both objects instead of clearing them. References fetched earlier still point
		// at the old data.
		m_UserData = new SocialPlatformData.SocialPlatformUserData();
		m_FriendDataList = new SocialPlatformData.SocialPlatformFriendDataList();
	}
}
