using UnityEngine;

/// <summary>
/// 아이템 사용 Output Command
/// 인게임에서 사용하지 않고 서버에 명령을 내리기 때문에 OANetCommand상속
/// </summary>
public class ODUseItemCommand : OANetCommand
{
    

    /// <summary>
    /// Stored as an enum and sent to the server as an int.
    /// </summary>
    protected CRSystem.eItemCode m_eItemCode;

    public ODUseItemCommand()
	{

	}

    public void Init(CRSystem.eItemCode eItemCode)
    {
        m_eItemCode = eItemCode;
	}

	public override void Execute()
    {
        // The item code is sent as its int value.
        Generic_HTTP.UseItem(gameObject, HTTP_Recv.instance.WaitForUseItem, (int)m_eItemCode);
    }

    void UseItemCompleteServer()
    {
        OnNetResultSuccess();
    }

    void UseItemFailServer(string errorCode)
    {
        OnNetResultFail(errorCode);
    }

    void NetworkError()
    {
        OnNetError();
    }
}
