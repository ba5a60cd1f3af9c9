/*
 * Sends a request that buys an item and uses it in the same call, identified by an item code. The
 * outcome goes to the base command's success, failure or network-error hook.
 */
using UnityEngine;

/// <summary>
/// 아이템 구매 후 사용 Output Command
/// </summary>
public class ODBuyUseItemCommand : OANetCommand
{

    protected CRSystem.eItemCode m_eItemCode;

    public ODBuyUseItemCommand()
	{

	}

    public void Init(CRSystem.eItemCode eItemCode)
    {
        m_eItemCode = eItemCode;
	}

	public override void Execute()
    {
        // The server receives the enum's integer value, not its name.
        Generic_HTTP.BuyUseItem(gameObject, HTTP_Recv.instance.WaitForBuyUseItem, (int)m_eItemCode);
    }

    void BuyUseItemCompleteServer()
    {
        OnNetResultSuccess();
    }

    /// <summary>
    /// errorCode is passed to the base unchanged.
    /// </summary>
    void BuyUseItemFailServer(string errorCode)
    {
        OnNetResultFail(errorCode);
    }

    void NetworkError()
    {
        OnNetError();
    }
}
