using UnityEngine;

/// <summary>
/// Sends an update-user-info request with no arguments and relays the result to the base command's
/// hooks.
/// </summary>
public class ODUpdateUserInfoCommand : OANetCommand 
{
	public ODUpdateUserInfoCommand()
	{}

	/// <summary>
	/// No state to prepare.
	/// </summary>
	public void Init()
	{}

	public override void Execute()
	{
        Generic_HTTP.UpdateUserInfo(gameObject, HTTP_Recv.instance.WaitForUpdateUserInfo);
	}

	void UpdateUserInfoCompleteServer()
	{
		OnNetResultSuccess();
	}

	void UpdateUserInfoFailServer(string errorCode)
	{
		OnNetResultFail(errorCode);
	}

	void NetworkError()
	{
		OnNetError();
	}
}
