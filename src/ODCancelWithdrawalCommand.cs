/*
 * Sends a parameterless cancel-withdrawal request and maps the server's reply to the base
 * command's success, failure or network-error hook.
 */
using UnityEngine;

public class ODCancelWithdrawalCommand : OANetCommand 
{
	public ODCancelWithdrawalCommand()
	{

	}
	/// <summary>
	/// Nothing to store; kept for the same call pattern as the other commands.
	/// </summary>
	public void Init()
	{

	}
	
	public override void Execute()
	{
		Generic_HTTP.CancelWithDrawal(gameObject, HTTP_Recv.instance.WaitForCancelWithdrawal);
	}
	
	void CancelWithDrawalCompleteServer()
	{
		OnNetResultSuccess();
	}
	
	void CancelWithDrawalFailServer(string errorCode)
	{
		OnNetResultFail(errorCode);
	}
	
	void NetworkError()
	{
		OnNetError();
	}
}
