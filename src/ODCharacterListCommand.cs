/*
 * Fetches the character list from the server with no parameters and reports success, a failure
 * code or a network error through the base command.
 */
using UnityEngine;

public class ODCharacterListCommand : OANetCommand 
{
    public ODCharacterListCommand()
	{}
	
	/// <summary>
	/// Empty, so calling Execute without it changes nothing.
	/// </summary>
	public void Init()
	{
		
	}

	/// <summary>
	/// 명령어 실행
	/// </summary>
	public override void Execute()
    {
        Generic_HTTP.CharacterList(gameObject, HTTP_Recv.instance.WaitForGetCharacterList);
	}

	void GetCharacterListCompleteServer()
	{
		OnNetResultSuccess();
	}

    /// <summary>
    /// The error code is passed on unchanged.
    /// </summary>
    void GetCharacterListFailServer(string errorCode)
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
