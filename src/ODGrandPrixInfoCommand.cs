/*
 * Requests grand-prix info from the server without parameters and forwards the server's reply to
 * the base command's hooks.
 */
using UnityEngine;

public class ODGrandPrixInfoCommand : OANetCommand
{
	public ODGrandPrixInfoCommand()
	{

	}

	/// <summary>
	/// Nothing to prepare.
	/// </summary>
	public void Init()
	{
        
	}

	public override void Execute()
    {
        Generic_HTTP.GrandPrixInfo(gameObject, HTTP_Recv.instance.WaitForGrandPrixInfo);	
    }
    
	void CompleteGrandPrixInfoServer()
	{
		OnNetResultSuccess();
	}

	void FailGrandPrixInfoServer(string errorCode)
	{
		OnNetResultFail(errorCode);
	}

	void NetworkError()
	{
		OnNetError();
	}
}
