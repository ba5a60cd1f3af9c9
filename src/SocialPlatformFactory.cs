/*
 * Picks a concrete factory from Glocalization.instance.socialPlatform on first access and caches
 * it. That factory's CreatePlatform builds the SocialPlatform singleton, and its helpers package
 * the data objects passed to SendMessage and InviteFriend.
 */
using UnityEngine;
using SocialPlatformData;

public class SocialPlatformFactory
{
	protected static SocialPlatformFactory	ms_Instance = null;
	static public SocialPlatformFactory		instance
	{
		get{
			if( ms_Instance == null )
			{
				SocialPlatformFactory Target = null;
				// 전역에 정의된 소셜 플랫폼 값을 받아서
				SocialPlatformDefines.eSocialPlatform platform = Glocalization.instance.socialPlatform;
				// 해당 모드에 맞게 객체를 초기화 해준다
				switch(platform)
				{
					case SocialPlatformDefines.eSocialPlatform.Kakao:
						Target = new SocialPlatformFactory_Kakao();
						break;
					case SocialPlatformDefines.eSocialPlatform.FenretoS360:
						Target = new SocialPlatformFactory_FenretoS360();
						break;
					case SocialPlatformDefines.eSocialPlatform.EditorMode:
						Target = new SocialPlatformFactory_Editor();
						break;
					case SocialPlatformDefines.eSocialPlatform.CustomMode:
						Target = new SocialPlatformFactory_Custom();
						break;
				}
				// Values without a case, FenretoS and MaxCount included, leave Target null, so
				// ms_Instance stays null and the switch runs again on the next access.
				ms_Instance = Target;
			}
			return ms_Instance;
		}
	}
	
	
	/// <summary>
	/// Returns null here, so SocialPlatform.instance stays null unless the chosen factory class
	/// returns an instance.
	/// </summary>
	public virtual SocialPlatform CreatePlatform()
	{
		return null;
	}
	
	/// <summary>
	/// Defaults the type to Chat; sending a Gift needs the three-argument overload.
	/// </summary>
	public virtual SendMessageData CreateSendMessageData( string message, SocialPlatformFriendData targetFriend )
	{
		return CreateSendMessageData( message, targetFriend, SocialPlatformDefines.eSendMessageType.Chat );
	}
	
	public virtual SendMessageData CreateSendMessageData( string message, SocialPlatformFriendData targetFriend, SocialPlatformDefines.eSendMessageType messageType )
	{
		return new SendMessageData()
		{
			message = message, 
			friendInfo = targetFriend, 
			messageType = messageType
		};
	}
	
	public virtual InviteFriendData CreateInviteFriendData( string message, SocialPlatformFriendData targetFriend )
	{
		return new InviteFriendData()
		{
			message = message, 
			friendInfo = targetFriend
		};
	}
	
}
