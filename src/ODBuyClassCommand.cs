/*
 * Buys a class entry on the server from an index and a class-type string. The result goes to the
 * base command's success, failure or error hook.
 */
using UnityEngine;

public class ODBuyClassCommand : OANetCommand
{
	protected int m_Index;
	protected string m_ClassType;

	public ODBuyClassCommand()
	{

	}

	/// <summary>
	/// classType is stored and sent as given; a null is not replaced.
	/// </summary>
	public void Init( int index, string classType )
	{
		m_Index = index;
		m_ClassType = classType;
	}

	public override void Execute()
	{
        Generic_HTTP.BuyClass(gameObject, HTTP_Recv.instance.WaitForBuyClass, m_Index, m_ClassType);	
    }
    
	void CompleteBuyClassServer()
	{
		OnNetResultSuccess();
	}

	void FailBuyClassServer(string errorCode)
	{
		OnNetResultFail(errorCode);
	}

	void NetworkError()
	{
		OnNetError();
	}
}
