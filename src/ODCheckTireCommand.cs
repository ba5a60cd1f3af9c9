/*
 * Sends a tire-check request with no arguments and relays the outcome through the base command's
 * success, failure and network-error hooks.
 */
using UnityEngine;

public class ODCheckTireCommand : OANetCommand 
{
	public ODCheckTireCommand()
	{}
	
	/// <summary>
	/// No state to set.
	/// </summary>
	public void Init()
	{}
	
	public override void Execute()
	{
        Generic_HTTP.TireCheckReq(gameObject, HTTP_Recv.instance.WaitForCheckTire);
	}
	
	void CheckTireCompleteServer()
	{
		OnNetResultSuccess();
	}
	
	void CheckTireFailServer(string errorCode)
	{
		OnNetResultFail(errorCode);
	}

	void NetworkError()
	{
		OnNetError();
	}
}
