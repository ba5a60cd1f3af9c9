/*
 * Enums shared by the social code: the platform choice the factory switches on, UI string codes,
 * and chat or gift message kinds.
 */
using UnityEngine;

using SocialPlatformResponseResult;
using SocialPlatformData;

public class SocialPlatformDefines
{
	public	enum	eSocialPlatform
	{
		Kakao = 0,
		FenretoS360,
		FenretoS,
		EditorMode,
		CustomMode,
		
		MaxCount
	}
	
	public	enum	eStringCode
	{
		Social_WaitLogin	 	= 0,
		Social_LoginFail		,
		Social_WaitGetUserInfo	,
		Social_WaitFriendsInfo	,
		Social_ConfirmLogout	,
		MaxCount
	}
	
	public enum		eSendMessageType
	{
		Chat = 0,
		Gift,
		MaxCount
	}
}
