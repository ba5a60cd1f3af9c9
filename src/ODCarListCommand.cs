using UnityEngine;

/// <summary>
/// 차량 리스트 오브젝트 디맨드 커멘드
/// </summary>
public class ODCarListCommand : OANetCommand 
{
	public ODCarListCommand()
	{}
	
	public void Init()
	{
		
	}

	/// <summary>
	/// 명령어 실행
	/// </summary>
	public override void Execute()
	{
        Generic_HTTP.CarReq(gameObject, HTTP_Recv.instance.WaitForGetCarList);
	}

	/// <summary>
	/// Passes the car list result on as success.
	/// </summary>
	void CarListCompleteServer()
	{
		OnNetResultSuccess();
	}

	void CarListFailServer(string errorCode)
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
