/*
 * Notifies the server that a race is starting, sending the chosen car's index and sequence number.
 * The server's reply is passed to the base command's hooks.
 */
using UnityEngine;

//-------------------------------------------------------------------------------------
/**
@brief		게임시작시 한번 요청를 보낸다.
@date		2012.07.09
*/
//-------------------------------------------------------------------------------------
public class ODGameStartCommand : OANetCommand
{
	protected int m_CarIndex;
	protected long m_CarSequence;
    
    
	public ODGameStartCommand()
	{

	}

	/// <summary>
	/// Takes the index first and then the sequence.
	/// </summary>
	public void Init(int carIndex, long carSequence )
	{
        m_CarIndex = carIndex;
		m_CarSequence = carSequence;

	}

	public override void Execute()
	{
        // The request takes them in the opposite order to Init: the sequence first, then the
        // index. Keep this order if either side changes.
        Generic_HTTP.GameStart(gameObject, HTTP_Recv.instance.WaitForGameStart, m_CarSequence, m_CarIndex);
	}

	void GameStartCompleteServer()
	{
		OnNetResultSuccess();
	}

	void GameStartFailServer(string errorCode)
	{
		OnNetResultFail(errorCode);
	}

	void NetworkError()
	{
		OnNetError();
	}

}
