/*
 * Requests the notice from the server and passes success, a failure code or a network error to the
 * base command.
 */
using UnityEngine;

public class ODNoticeCommand : OANetCommand 
{
	public ODNoticeCommand()
	{

	}
	public void Init()
	{

	}

	public override void Execute()
	{
        Generic_HTTP.Notice(gameObject, HTTP_Recv.instance.WaitForCheckNotice);
	}

	/// <summary>
	/// Forwards to the base success hook.
	/// </summary>
	void CompleteNoticeService()
	{
		OnNetResultSuccess();
	}

	void FailNotice(string errorCode)
	{
		OnNetResultFail(errorCode);
	}

	void NetworkError()
	{
		OnNetError();
	}
}
