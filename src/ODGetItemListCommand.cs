/*
 * Requests the item list from the server and relays success, a failure code or a network error to
 * the base command.
 */
using UnityEngine;

public class ODGetItemListCommand : OANetCommand
{
    public ODGetItemListCommand()
	{

	}

	public void Init()
    {
    
	}

	public override void Execute()
    {
        Generic_HTTP.GetItemList(gameObject, HTTP_Recv.instance.WaitForGetItemList);
    }
    
	void GetItemListCompleteServer()
	{
		OnNetResultSuccess();
	}

	void GetItemListFailServer(string errorCode)
	{
		OnNetResultFail(errorCode);
	}

	/// <summary>
	/// The network-error handler has a different name here than in most sibling commands.
	/// </summary>
	void GetItemListNetError()
	{
		OnNetError();
	}
}
