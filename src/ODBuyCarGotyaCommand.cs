/*
 * Starts a server draw for a car, sending the car index and a retry flag. The handlers relay the
 * outcome to the base command's hooks.
 */
using UnityEngine;

public class ODBuyCarGotyaCommand : OANetCommand
{
	protected int m_CarIndex;
	protected bool m_IsRetry;

	public ODBuyCarGotyaCommand()
	{}

	/// <summary>
	/// Both values are sent unchanged, so call this before Execute. If it is skipped, the request
	/// sends 0 and false.
	/// </summary>
	public void Init(int carIndex, bool isRetry)
	{
		m_CarIndex = carIndex;
		m_IsRetry = isRetry;
	}

	/// <summary>
	/// 명령어 실행
	/// </summary>
	public override void Execute()
    {
        Generic_HTTP.GotYa_EventCarStart(gameObject, HTTP_Recv.instance.WairForGotYa_EventCar, m_CarIndex, m_IsRetry);
    }

	void BuyCarGotyaCompleteServer()
	{
		OnNetResultSuccess();
	}

	void BuyCarGotyaFailServer(string errorCode)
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
