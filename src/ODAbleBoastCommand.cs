/*
 * Sends a request that switches one on/off setting on the server and passes the outcome to the
 * base command's success, failure or network-error hook.
 */
using UnityEngine;

public class ODAbleBoastCommand : OANetCommand 
{
	protected bool m_IsAble;

	public ODAbleBoastCommand()
	{ }

	/// <summary>
	/// Call before Execute, or the request sends false.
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
        Generic_HTTP.AbleBoast(gameObject, HTTP_Recv.instance.WatitForBoastAble, m_IsAble);
	}

	/// <summary>
	/// Private with no caller in this class, so whatever invokes it must find it by name.
	/// </summary>
	void BoastAbleCompleteServer()
	{
		OnNetResultSuccess();
	}

	void BoastAbleFailServer(string errorCode)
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
