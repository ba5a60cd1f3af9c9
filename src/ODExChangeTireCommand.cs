using UnityEngine;

/// <summary>
/// 타이어교환 리스판스 오브젝트 디맨드 커멘드
/// </summary>
public class ODExChangeTireCommand : OANetCommand 
{
	/// <summary>
	/// The item code of the exchange, sent as it is.
	/// </summary>
	protected int m_ExchageItemCode;
	
	public ODExChangeTireCommand()
	{}
	
	public void Init(int exchageItemCode)
	{
		m_ExchageItemCode = exchageItemCode;
	}

	/// <summary>
	/// 명령어 실행
	/// </summary>
	public override void Execute()
	{
        // WaitForExchangeTire is the receiver for this request.
        Generic_HTTP.ExChangeTire(gameObject, HTTP_Recv.instance.WaitForExchangeTire, m_ExchageItemCode);
	}

	/// <summary>
	/// 타이어교환 처리 성공
	/// </summary>
	void ExchangeTireCompleteServer()
	{
		OnNetResultSuccess();
	}
	
	/// <summary>
	/// 타이어교환 처리 실패
	/// </summary>
	/// <param name="errorCode">실패코드</param>
	void ExchangeTireFailServer(string errorCode)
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
