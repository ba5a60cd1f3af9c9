/*
 * Simulates a social platform inside the editor. Each request calls the base method with its
 * handle, does its work locally and reports success at once through the matching *_Response
 * method, so the whole flow completes within the same call. The user and the app friends come from
 * the ChaConfiguration edit-mode login settings and are written into SocialPlatformDataBase.
 * Non-app friends are generated with random Korean names.
 */
using UnityEngine;


public class SocialPlatform_Editor : SocialPlatform
{		

	public SocialPlatform_Editor()
	{
	}
	
	/// <summary>
	/// 1. 초기화
	/// </summary>
	public override void Initialize(ResponseHandle.Handle handle)
	{
		base.Initialize( handle );	

        Debug.Log("SocialPlatform_Editor.Initialize");
		
		ResponseResult responseResult = new ResponseResult();
		SocialPlatformResponseResult.Initialize platformData = new SocialPlatformResponseResult.Initialize( SocialPlatformResponseResult.Initialize.eSuccessType.DoLogin );
		responseResult.InitSuccess( platformData );

        // The response goes to SocialPlatform.instance rather than to this object, so it reaches
        // whichever platform the singleton holds.
        SocialPlatform.instance.Initialize_Response( responseResult );
	}

	/// <summary>
	/// 2. 로그인할 때 호출.
	/// </summary>
	public override void Login(ResponseHandle.Handle handle)
	{
		base.Login( handle );	

        Debug.Log("SocialPlatform_Editor.Login");
		
		ResponseResult responseResult = new ResponseResult();
		responseResult.InitSuccess(null);
		
        SocialPlatform.instance.Login_Response( responseResult );
	}

	/// <summary>
	/// 3. 로그아웃 할 때 호출.
	/// </summary>
	public override void Logout(ResponseHandle.Handle handle)
	{
		base.Logout( handle );

        Debug.Log("SocialPlatform_Editor.Logout");
		
		ResponseResult responseResult = new ResponseResult();
		responseResult.InitSuccess(null);

        SocialPlatform.instance.Logout_Response( responseResult );
	}
		
	/// <summary>
	/// 4-1. 유저 정보를 얻으려 할 때 호출. 꼭 로그인 한 후 호출해야 유저 정보를 얻을 수 있다.
	/// </summary>
	public override void GetUserInfo(ResponseHandle.Handle handle)
	{
		base.GetUserInfo( handle );	

        Debug.Log("SocialPlatform_Editor.GetUserInfo");
		
		SocialPlatformData.SocialPlatformUserData userData = SocialPlatformDataBase.instance.userData;
		// The platform ID and the game server ID are both set to the configured login ID, so
		// lookups by either one work. The nickname appends m_EditModeLoginIndex, so index 2 gives
		// "Me EM_2".
		userData.userID = ChaConfiguration.instance.editModeLoginID;
		userData.gameServerUserID = ChaConfiguration.instance.editModeLoginID;
		userData.nickName = "Me EM_" + ChaConfiguration.instance.m_EditModeLoginIndex;
		userData.profileImageUrl = string.Empty;
		
		ResponseResult responseResult = new ResponseResult();
		responseResult.InitSuccess(null);

		SocialPlatform.instance.GetUserInfo_Response( responseResult );
		
	}

	/// <summary>
	/// 4-2. 앱 친구 정보를 얻으려 할 때 호출. 
	/// </summary>
	public override void GetAppFriends(ResponseHandle.Handle handle)
	{
		base.GetAppFriends( handle );	

        Debug.Log("SocialPlatform_Editor.GetFriends");

		SocialPlatformData.SocialPlatformFriendDataList friendDataList = SocialPlatformDataBase.instance.friendDataList;
		SocialPlatformData.SocialPlatformUserData userData = SocialPlatformDataBase.instance.userData;
		
		// Each configured ID becomes an app friend, except empty entries and the user's own ID.
		// The nickname uses the array index, so skipped entries leave gaps: IDs a, b, c with user
		// b give EM_0 and EM_2. The list is not cleared first, so calling this again adds the same
		// IDs again.
		for( int i=0; i<ChaConfiguration.instance.m_EditModeLoginIDArray.Length; ++i)
		{
			string editModeLoginID = ChaConfiguration.instance.m_EditModeLoginIDArray[i];
			
			if(string.IsNullOrEmpty(editModeLoginID))
			{
				continue;
			}
			
			if(editModeLoginID == userData.userID)
			{
				continue;
			}
			
			SocialPlatformData.SocialPlatformFriendData friendData = new SocialPlatformData.SocialPlatformFriendData();
			friendData.userID = editModeLoginID;
			friendData.gameServerUserID = editModeLoginID;
			friendData.nickName = "EM_" + i;
			friendData.profileImageUrl = string.Empty;
			
			friendDataList.AddFriendData(true, friendData);
		}
		
		ResponseResult responseResult = new ResponseResult();
		responseResult.InitSuccess(null);

		SocialPlatform.instance.GetAppFriends_Response( responseResult );
	}

	/// <summary>
	/// 4-3. 비앱 친구 정보를 얻으려 할 때 호출.
	/// </summary>
	public override void GetNoneAppFriends(ResponseHandle.Handle handle)
	{		
		base.GetNoneAppFriends( handle );	
		
		Debug.Log("SocialPlatform_Editor.GetNoneAppFriends");
		
		SocialPlatformData.SocialPlatformFriendDataList friendDataList = SocialPlatformDataBase.instance.friendDataList;
		
		// Adds 100 non-app friends with IDs "0" to "99". Like GetAppFriends, it adds to whatever
		// the list already holds.
		for( int i = 0; i < 100; ++i )
		{
			SocialPlatformData.SocialPlatformNoneAppFriendData friendData = new SocialPlatformData.SocialPlatformNoneAppFriendData();
			friendData.userID = i.ToString();
			friendData.nickName = _GetRandomName();
			friendData.profileImageUrl = string.Empty;
			friendData.isSupportedDevice = true;
			friendDataList.AddFriendData(false, friendData);
		}

		ResponseResult responseResult = new ResponseResult();
		responseResult.InitSuccess(null);
		
		SocialPlatform.instance.GetNoneAppFriends_Response( responseResult );
	}

	/// <summary>
	/// 5. 게임서버에 자신의 정보를 등록해제 할 때 호출.
	/// </summary>

	public override void Unregister(ResponseHandle.Handle handle)
	{
		base.Unregister( handle );	

        Debug.Log("SocialPlatform_Editor.Unregister");

		ResponseResult responseResult = new ResponseResult();
		responseResult.InitSuccess(null);
		
        SocialPlatform.instance.Unregister_Response( responseResult );		
	}


	/// <summary>
	/// 6-1. 인증키.
	/// </summary>
	public override string GetAssessToken()
	{
	    // Returns the base class value, with nothing specific to the editor.
	    return base.GetAssessToken();
	}

	/// <summary>
	/// 6-2. 인증키.
	/// </summary>    
	public override string GetClientID()
	{
	    return base.GetClientID();
	}

	/// <summary>
	/// Builds a three-character name from one surname syllable and two given-name syllables. The
	/// indices come from UnityEngine.Random.Range, whose integer form excludes the upper bound.
	/// </summary>
	public string _GetRandomName()
	{
		string[] lastName = { "이", "김", "윤", "박", "홍", "유", "장", "노", "강", "최", "우", "정", "하", "민", "임" };
		string[] name = { "수", "화", "준", "인", "정", "술", "경", "옥", "민", "주", "현", "찬", "상", "섭", "종", "환" };
		
		int lastNameIndex = Random.Range(0, lastName.Length);
		int nameIndex1 = Random.Range(0, name.Length);
		int nameIndex2 = 0;
		// Draws the second index again until it differs from the first, so the two given-name
		// syllables never come from the same index.
		while(true)
		{
			nameIndex2 = Random.Range(0, name.Length - 1);
			if(nameIndex2 != nameIndex1)
			{
				break;
			}
		}

		string resultName = string.Format("{0}{1}{2}", lastName[lastNameIndex], name[nameIndex1], name[nameIndex2]);
		
		return resultName;
	}
}
