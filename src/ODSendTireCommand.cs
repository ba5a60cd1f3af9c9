using UnityEngine;

/// <summary>
/// Sends a gift tire to another account, together with a dormancy flag, and reports the server's
/// reply through the base command's hooks.
/// </summary>
public class ODSendTireCommand : OANetCommand 
{
	protected long m_TargetAccountSeq;
    protected bool m_IsDormancy;

	public ODSendTireCommand()
	{}

	/// <summary>
	/// Both values go to the server unchanged. If Init is skipped, account 0 and false are sent.
	/// </summary>
	public void Init(long targetAccountSeq, bool isDormancy)
	{
		m_TargetAccountSeq = targetAccountSeq;
        m_IsDormancy = isDormancy;
	}

	/// <summary>
	/// 명령어 실행
	/// </summary>
	public override void Execute()
	{
        Generic_HTTP.SendGiftTire(gameObject, HTTP_Recv.instance.WaitForSendGiftTire, m_TargetAccountSeq, m_IsDormancy);
	}

	void SendGiftCompleteServer()
	{
		OnNetResultSuccess();
	}
	
	void SendGiftFailServer(string errorCode)
	{
		OnNetResultFail(errorCode);
	}

	/// <summary>
	/// 네트워크 에러
	/// </summary>
	void NetworkError()
	{
		OnNetError();
	}
}
