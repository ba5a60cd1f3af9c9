/*
 * Logs in to the game server. Execute gathers the user ID, nickname and profile image from the
 * social data store, the access token and client ID from the social platform, and the channel code
 * from the server settings.
 */
using UnityEngine;

public class ODLoginCommand : OANetCommand 
{
	public ODLoginCommand()
	{

	}
	public void Init()
	{

	}

	public override void Execute()
	{
		// All values are read at Execute time, so they must be ready before Execute runs.
		SocialPlatformData.SocialPlatformUserData userdata = SocialPlatformDataBase.instance.userData;

        // The final argument is always the literal true.
        Generic_HTTP.Login(gameObject, 
								HTTP_Recv.instance.WaitForLogin,
								userdata.gameServerUserID,
								SocialPlatform.instance.GetAssessToken(),
								SocialPlatform.instance.GetClientID(),
                                Glocalization.instance.server.channeldCode,
								userdata.nickName,
								userdata.profileImageUrl,
								true);
	}

	void LoginCompleteServer()
	{
		OnNetResultSuccess();
	}

	void FailLogin(string errorCode)
	{
		OnNetResultFail(errorCode);
	}

	void NetworkError()
	{
		OnNetError();
	}
}
