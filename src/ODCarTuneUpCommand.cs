using UnityEngine;

/// <summary>
/// Requests a tune-up of one owned car. Init turns the tuning enum into the server's index, and
/// Execute sends that index with the car's sequence number. Replies go to the base command's hooks.
/// </summary>
public class ODCarTuneUpCommand : OANetCommand
{
    protected long m_CarSequence;
	protected int m_TurnTypeServerIndex;

	public ODCarTuneUpCommand()
	{}
	
	public void Init(long carSequence, CRSystem.eTurningType eTurnType)
	{
		m_CarSequence = carSequence;
		// The conversion happens once, at Init, so Execute always sends the value computed then.
		m_TurnTypeServerIndex = CRSystem.GetTurningTypeToServer(eTurnType);
	}

	/// <summary>
	/// 명령어 실행
	/// </summary>
	public override void Execute()
	{
		// The sequence is a long and the tuning index an int.
		Generic_HTTP.Tune(gameObject, HTTP_Recv.instance.WaitForTuneCar, m_CarSequence, m_TurnTypeServerIndex);
	}

	void TuneCompleteServer()
	{
		OnNetResultSuccess();
	}
	
	void TuneFailServer(string errorCode)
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
