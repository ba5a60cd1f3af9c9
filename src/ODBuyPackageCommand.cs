/*
 * Requests the purchase of a package by index and relays the result to the base command's success,
 * failure or network-error hook.
 */
using UnityEngine;

public class ODBuyPackageCommand : OANetCommand
{
    protected int m_PackageIndex;

    public ODBuyPackageCommand()
	{

	}
	
	/// <summary>
	/// Set this before Execute; otherwise package 0 is sent.
	/// </summary>
	public void Init( int packageIndex )
	{
        m_PackageIndex = packageIndex;
	}

	public override void Execute()
	{
        Generic_HTTP.BuyPackage(gameObject, HTTP_Recv.instance.WaitForBuyPackage, m_PackageIndex);
	}

	void CompleteBuyPackageServer()
	{
		OnNetResultSuccess();
	}

	void FailBuyPackageServer(string errorCode)
	{
		OnNetResultFail(errorCode);
	}

	void NetworkError()
	{
		OnNetError();
	}
}
