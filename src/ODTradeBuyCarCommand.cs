using UnityEngine;

/// <summary>
/// 차량 교환 리스판스 오브젝트 디맨드 커멘드
/// </summary>
public class ODTradeBuyCarCommand : OANetCommand
{
	/// <summary>
	/// The car to buy, identified by number.
	/// </summary>
	protected int m_BuyCarNo;
	/// <summary>
	/// The car traded in, identified by both its number and its sequence.
	/// </summary>
	protected int m_JunkCarNo;
	protected long m_JunkCarSeq;
	/// <summary>
	/// Sent as it is to the server.
	/// </summary>
	protected string m_compensateClass;

	public ODTradeBuyCarCommand()
	{}

	public void Init(int _buyCarNo, int _junkCarNo, long _junkCarSeq, string _compensateClass )
	{
		m_BuyCarNo = _buyCarNo;
		m_JunkCarNo = _junkCarNo;
		m_JunkCarSeq = _junkCarSeq;
		m_compensateClass = _compensateClass;
	}

	/// <summary>
	/// 명령어 실행
	/// </summary>
	public override void Execute()
	{
		// Argument order: buy car number, junk car number, junk car sequence, compensation class.
		Generic_HTTP.TradeBuyCar(gameObject, HTTP_Recv.instance.WaitForTradeBuyCar, m_BuyCarNo, m_JunkCarNo, m_JunkCarSeq, m_compensateClass);
    }

	/// <summary>
	/// 차량 교환 처리 성공
	/// </summary>
	void TradeBuyCarCompleteServer()
	{
		OnNetResultSuccess();
	}

	/// <summary>
	/// 차량 교환 처리 실패
	/// </summary>
	/// <param name="errorCode">실패코드</param>
	void TradeBuyCarFailServer(string errorCode)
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
