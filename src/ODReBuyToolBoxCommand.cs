/*
 * Rebuys a toolbox identified by an item code and relays the server's answer to the base command's
 * success, failure or network-error hook.
 */
using UnityEngine;

public class ODReBuyToolBoxCommand : OANetCommand
{
    protected CRSystem.eItemCode m_ItemCode; 


    public ODReBuyToolBoxCommand()
	{

	}

	public void Init( CRSystem.eItemCode itemCode )
	{
        m_ItemCode = itemCode;

	}

	public override void Execute()
    {
        // The item code is sent as its integer value, so renumbering eItemCode changes the
        // request.
        Generic_HTTP.ReBuyToolBox(gameObject, HTTP_Recv.instance.WaitForReBuyToolBox, (int)m_ItemCode);
    }
    
	void ReBuyToolBoxCompleteServer()
	{
		OnNetResultSuccess();
	}

	void ReBuyToolBoxFailServer(string errorCode)
	{
		OnNetResultFail(errorCode);
	}

	void NetworkError()
	{
		OnNetError();
	}
}
