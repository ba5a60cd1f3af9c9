/*
 * Requests the user's info from the server with no arguments and reports the outcome through the
 * base command's hooks.
 */
using UnityEngine;

public class ODGetUserInfoCommand : OANetCommand 
{
	public ODGetUserInfoCommand()
	{

	}
	public void Init()
	{

	}

	public override void Execute()
	{
        Generic_HTTP.GetUserInfo(gameObject, HTTP_Recv.instance.WaitForUserInfo);
	}

	void GetUserInfoCompleteServer()
	{
		OnNetResultSuccess();
	}

	void GetUserInfoFailedServer(string errorCode)
	{
		OnNetResultFail(errorCode);
	}

	/// <summary>
	/// Named differently from the usual NetworkError handler.
	/// </summary>
	void GetUserInfoNetError()
	{
		OnNetError();
	}
}
