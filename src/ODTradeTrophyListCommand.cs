using UnityEngine;



/// <summary>
/// Requests the trophy trade list without parameters and maps the server's reply to the base
/// command's success, failure or network-error hook.
/// </summary>
public class ODTradeTrophyListCommand : OANetCommand
{
    public ODTradeTrophyListCommand()
	{

	}

	/// <summary>
	/// Nothing to store.
	/// </summary>
	public void Init()
	{
        
	}

	public override void Execute()
    {
        Generic_HTTP.TradeTrophyList(gameObject, HTTP_Recv.instance.WaitForTradeTrophyList);	
    }
    
	void CompleteTradeTrophyList()
	{
		OnNetResultSuccess();
	}

	void FailTradeTrophyList(string errorCode)
	{
		OnNetResultFail(errorCode);
	}

	void NetworkError()
	{
		OnNetError();
	}
}
