using UnityEngine;

/// <summary>
/// Requests the invitation list from the server and relays success, a failure code or a network
/// error to the base command.
/// </summary>
public class ODInvitationListCommand : OANetCommand
{

	public ODInvitationListCommand()
	{}

	public void Init()
	{
		
	}
	
	/// <summary>
	/// 명령어 실행
	/// </summary>
	public override void Execute()
	{
        Generic_HTTP.InvitationList(gameObject, HTTP_Recv.instance.WaitForInviteList);
	}
	
	void InviteListCompleteServer()
	{
		OnNetResultSuccess();
	}
	
	/// <summary>
	/// The error code is forwarded unchanged.
	/// </summary>
	void InviteListFailerver(string errorCode)
	{
		OnNetResultFail(errorCode);
	}
	
	/// <summary>
	/// 네트워크 에러
	/// </summary>
	void NetworkError()
	{
		OnNetError();
	}


}
