using UnityEngine;

/// <summary>
/// Accepts a single gift by its present sequence number and relays the server's reply as success, a
/// failure code or a network error.
/// </summary>
public class ODReciveGiftCommand : OANetCommand
{
	protected long m_PresentSequence;

	public ODReciveGiftCommand()
	{}
	
	/// <summary>
	/// Call before Execute; otherwise sequence 0 is sent.
	/// </summary>
	public void Init(long PresentSequence)
	{
		m_PresentSequence = PresentSequence;
	}

	/// <summary>
	/// 명령어 실행
	/// </summary>
	public override void Execute()
	{
        Generic_HTTP.RecvGiftTire(gameObject, HTTP_Recv.instance.WaitForRecvGift, m_PresentSequence);
	}
	
	void RecvGiftCompleteServer()
	{
		OnNetResultSuccess();
	}
	
	void RecvGiftFailServer(string errorCode)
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
