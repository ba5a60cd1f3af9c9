using UnityEngine;

/// <summary>
/// Sets whether this user accepts gift tires and forwards the server's answer to the base command's
/// success, failure and network-error hooks.
/// </summary>
public class ODSetAbleReciveTireCommand : OANetCommand 
{
	protected bool m_IsAble;

	public ODSetAbleReciveTireCommand()
	{}

	/// <summary>
	/// Call before Execute; otherwise false is sent.
	/// </summary>
	public void Init(bool isAble)
	{
		m_IsAble = isAble;
	}

	/// <summary>
	/// 명령어 실행
	/// </summary>
	public override void Execute()
	{
        Generic_HTTP.AbleRecvGift(gameObject, HTTP_Recv.instance.WaitForAbleGiftSetting, m_IsAble);
	}

	void GiftAbleCompleteServer()
	{
		OnNetResultSuccess();
	}
	
	void GiftAbleFailServer(string errorCode)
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
