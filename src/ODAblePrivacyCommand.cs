/*
 * Sends the on/off privacy-agreement value to the server and relays the server's answer through
 * the base command's success, failure and network-error hooks.
 */
using UnityEngine;

public class ODAblePrivacyCommand : OANetCommand 
{
	protected bool m_IsAble;

	public ODAblePrivacyCommand()
	{}

	/// <summary>
	/// Call before Execute; otherwise m_IsAble keeps its default of false.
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
        Generic_HTTP.AblePrivacyAgree(gameObject, HTTP_Recv.instance.WaitForPrivacyAgreeSetting, m_IsAble);
	}

	void PrivacyAgreeCompleteServer()
	{
		OnNetResultSuccess();
	}

	void PrivacyAgreeFailServer(string errorCode)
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
