/*
 * Fetches the gift list from the server and maps the reply to success, a failure code or a network
 * error on the base command.
 */
using UnityEngine;

public class ODGiftListCommand : OANetCommand 
{
	public ODGiftListCommand()
	{}
	
	/// <summary>
	/// Empty; the request takes no parameters.
	/// </summary>
	public void Init()
	{}
	
	/// <summary>
	/// 명령어 실행
	/// </summary>
	public override void Execute()
	{
        Generic_HTTP.GiftList(gameObject, HTTP_Recv.instance.WaitForGiftList);
	}
	
	void GiftListCompleteServer()
	{
		OnNetResultSuccess();
	}
	
	void GiftListFailServer(string errorCode)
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
