using UnityEngine;

/// <summary>
/// Registers a grand-prix entry. Init keeps the entry index and the current Player instance, and
/// Execute sends that player's scores and records.
/// </summary>
public class ODGrandPrixRegistCommand : OANetCommand
{
	protected Player m_Player;
	protected int m_Index;

	public ODGrandPrixRegistCommand()
	{

	}

	public void Init( int _index )
	{
		// Only the reference is cached; the stats are read at Execute time.
		m_Player = Player.instance;
		m_Index = _index;
	}

	public override void Execute()
	{
        // The move length is doubled and cast to int, which drops the fraction: 123.7 becomes
        // 247.4, then 247.
        Generic_HTTP.GrandPrixRegist(gameObject, HTTP_Recv.instance.WaitForGrandPrixRegist,
																			m_Index,
																			m_Player.resultScore,
																			m_Player.slashCountRecord,
																			m_Player.coin,
																			m_Player.nitroDestroyRecord,
        																	(int)(m_Player.totalMoveLength * 2f)
																			);	
	}
	
	void CompleteGranPrixRegistServer()
	{
		OnNetResultSuccess();
	}

	void FailGrandPrixRegistServer(string errorCode)
	{
		OnNetResultFail(errorCode);
	}

	void NetworkError()
	{
		OnNetError();
	}

}
