using UnityEngine;

/// <summary>
/// Unlocks and buys a car by index on the server, then passes success, a failure code or a network
/// error to the base command.
/// </summary>
public class ODUnlockBuyCarCommand : OANetCommand 
{
	protected int m_CarIndex;

	public ODUnlockBuyCarCommand()
	{}
	
	/// <summary>
	/// Call before Execute, or index 0 is sent.
	/// </summary>
	public void Init(int carIndex)
	{
		m_CarIndex = carIndex;
	}

	/// <summary>
	/// 명령어 실행
	/// </summary>
	public override void Execute()
	{
        Generic_HTTP.UnLockBuyCar(gameObject, HTTP_Recv.instance.WaitForUnlockBuyCar, m_CarIndex);
	}

	void UnlockBuyCompleteServer()
	{
		OnNetResultSuccess();
	}
	
	void UnlockBuyFailServer(string errorCode)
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
