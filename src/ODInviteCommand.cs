using UnityEngine;

/// <summary>
/// Sends an invitation for one friend who does not yet use the app. Init stores the target. Execute
/// picks a request form by social platform: either the invite key alone, or the invite key plus a
/// channel code. The reply goes to the base command's hooks.
/// </summary>
public class ODInviteCommand : OANetCommand 
{
	SocialPlatformData.SocialPlatformNoneAppFriendData m_TargetData = null;

	public ODInviteCommand()
	{}

	/// <summary>
	/// Execute dereferences the target in both branches, so a non-null target must be set first.
	/// </summary>
	public void Init(SocialPlatformData.SocialPlatformNoneAppFriendData targetData)
	{
		m_TargetData = targetData;
	}

	/// <summary>
	/// 명령어 실행
	/// </summary>
	public override void Execute()
	{
        // Every platform except FenretoS360 sends only the invite user key.
        if (Glocalization.instance.socialPlatform != SocialPlatformDefines.eSocialPlatform.FenretoS360)
        {
            Generic_HTTP.Invite(gameObject, 
                                HTTP_Recv.instance.WaitForInvite,
                                m_TargetData.GetInviteUserKey());
        }
        else
        {
            // Starts from the server's own channel code. A target with a null or empty userID gets
            // the fixed code "999" instead.
            string targetChannelCode = Glocalization.instance.server.channeldCode;
            if (string.IsNullOrEmpty(m_TargetData.userID))
            {
                targetChannelCode = "999";
            }

            Generic_HTTP.InviteFor360(gameObject,
                                HTTP_Recv.instance.WaitForInvite,
								m_TargetData.GetInviteUserKey(),
								targetChannelCode);
								
        }
	}
	
	void InviteRecvCompleteServer()
	{
		OnNetResultSuccess();
	}
	
	void InviteRecvFailServer(string errorCode)
	{
		OnNetResultFail(errorCode);
	}

	/// <summary>
	/// 네트워크 에러
	/// </summary>
	void InviteRecvNetError()
	{
		OnNetError();
	}
}
