/*
 * Sends a buy-item request for one item type and forwards the server's answer to the base
 * command's hooks.
 */
using UnityEngine;

public class ODBuyItemCommand : OANetCommand
{
	protected CRSystem.eItemType m_ItemType;

	public ODBuyItemCommand()
	{

	}
	
	public void Init( CRSystem.eItemType itemType)
	{
		m_ItemType = itemType;
	}

	public override void Execute()
	{
        // The enum is sent as its underlying integer value, so renumbering eItemType changes what
        // the server receives.
        Generic_HTTP.BuyItem(gameObject, HTTP_Recv.instance.WaitForBuyItem, (int)m_ItemType);

	}

	void BuyItemCompleteSever()
	{
		OnNetResultSuccess();
	}

	void BuyItemFailSever(string errorCode)
	{
		OnNetResultFail(errorCode);
	}

	void NetworkError()
	{
		OnNetError();
	}

}
