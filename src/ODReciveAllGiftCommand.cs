/*
 * Accepts several gifts in one request, each named by a present sequence number, and forwards the
 * result to the base command's hooks.
 */
using UnityEngine;

public class ODReciveAllGiftCommand : OANetCommand 
{
	protected long[] m_PresentSequenceArray;

	public ODReciveAllGiftCommand()
	{}
	
	public void Init(long[] PresentSequenceArray)
	{
		// Only the array reference is stored. Changes the caller makes to the array before Execute
		// are included in the request.
		m_PresentSequenceArray = PresentSequenceArray;
	}

	/// <summary>
	/// 명령어 실행
	/// </summary>
	public override void Execute()
	{
        Generic_HTTP.RecvAllTire(gameObject, HTTP_Recv.instance.WaitForRecvAllGiftTire, m_PresentSequenceArray);
	}

	void RecvAllGiftCompleteServer()
	{
		OnNetResultSuccess();
	}
	
	void RecvAllGiftFailServer(string errorCode)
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
