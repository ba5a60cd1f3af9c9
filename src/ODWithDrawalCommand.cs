using UnityEngine;

/// <summary>
/// Sends a withdrawal request with no parameters and forwards the reply to the base command's
/// success, failure or error hook.
/// </summary>
public class ODWithDrawalCommand : OANetCommand 
{
	public ODWithDrawalCommand()
	{

	}
	public void Init()
	{

	}
	
	public override void Execute()
	{
		Generic_HTTP.WithDrawal(gameObject, HTTP_Recv.instance.WaitForWithdrawal);
	}
	
	void WithDrawalCompleteServer()
	{
		OnNetResultSuccess();
	}
	
	void WithDrawalFailServer(string errorCode)
	{
		OnNetResultFail(errorCode);
	}
	
	void NetworkError()
	{
		OnNetError();
	}
}
