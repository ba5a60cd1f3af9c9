/*
 * Reports the result of a finished race to the server. Init copies the run's statistics into
 * fields. Execute reads the client code and picks one of two request forms, then sends those
 * fields in a fixed positional order. Korean clients use the Season2 form, which also carries
 * m_rivalWinCount. All other clients use the older form, which ends at m_matchNo. The server's
 * reply is then routed to the base command's success, failure or network-error hook.
 */
using UnityEngine;

//-------------------------------------------------------------------------------------
/**
@brief		게임종료시 한번 요청를 보낸다.
@date		2012.07.09
*/
//-------------------------------------------------------------------------------------
public class ODGameEndCommand : OANetCommand
{
	/// <summary>
	/// These fields are set only by Init and read only by Execute, so Init must run first. If it
	/// does not, every number is sent as 0 and both strings as null.
	/// </summary>
	private string m_gameMode;
	private int m_carNo;
	private long m_distance;
	private long m_speed;
	private long m_point;
	private long m_combo;
	private long m_gold;
	private long m_score;
	private long m_raceValue;
	private long m_crashCnt;
	private long m_maxSpeedCrashCnt;
	private long m_carDestroyCnt;
	private long m_jumpCnt;
	/// <summary>
	/// Sent exactly as the caller built it; no format is checked here.
	/// </summary>
	private string m_useSkillListNo;
	private long m_chacha;
	private long m_versusAccountSeq;
	private long m_matchNo;
	/// <summary>
	/// Sent only by the Korean-client branch; the other branch ignores it.
	/// </summary>
	private int m_rivalWinCount;


	public ODGameEndCommand()
	{

	}


	/// <summary>
	/// Each argument is copied verbatim into its field, with no range checks or clamping.
	/// </summary>
	public void Init(
		string gameMode,
		int carNo,
		long distance,
		long speed,
		long point,
		long combo,
		long gold,
		long score,
		long raceValue,
		long crashCnt,
		long maxSpeedCrashCnt,
		long carDestroyCnt,
		long jumpCnt,
		string useSkillListNo,
		long chacha,
		long versusAccountSeq,
		long matchNo,
		int rivalWinCount
	)
	{
		m_gameMode = gameMode;
		m_carNo = carNo;
		m_distance = distance;
		m_speed = speed;
		m_point = point;
		m_combo = combo;
		m_gold = gold;
		m_score = score;
		m_raceValue = raceValue;
		m_crashCnt = crashCnt;
		m_maxSpeedCrashCnt = maxSpeedCrashCnt;
		m_carDestroyCnt = carDestroyCnt;
		m_jumpCnt = jumpCnt;
		m_useSkillListNo = useSkillListNo;
		m_chacha = chacha;
		m_versusAccountSeq = versusAccountSeq;
		m_matchNo = matchNo;
		m_rivalWinCount = rivalWinCount;
	}

	public override void Execute()
	{
        // The client code is read when Execute runs, not when Init runs, so a change between the
        // two calls affects which form is sent.
        if (Glocalization.instance.clientCode == Glocalization.eClientCode.Kor)
        {
            // The two literal zeros after m_carNo are sent in both branches and never come from
            // Init. The arguments are positional, so moving one changes which server slot it
            // fills.
            Generic_HTTP.GameEnd_Season2(gameObject, HTTP_Recv.instance.WaitForGameFinish,
                                                     m_gameMode,
                                                     m_carNo,
                                                     0,
                                                     0,
                                                     m_distance,
                                                     m_speed,
                                                     m_point,
                                                     m_combo,
                                                     m_gold,
                                                     m_score,
                                                     m_raceValue,
                                                     m_crashCnt,
                                                     m_maxSpeedCrashCnt,
                                                     m_carDestroyCnt,
                                                     m_jumpCnt,
                                                     m_useSkillListNo,
                                                     m_chacha,
                                                     m_versusAccountSeq,
                                                     m_matchNo,
                                                     m_rivalWinCount
                                                     );
        }
        else
        {
            // Same order as the Season2 call up to m_matchNo; m_rivalWinCount is left out.
            Generic_HTTP.GameEnd(gameObject, HTTP_Recv.instance.WaitForGameFinish,
                                                     m_gameMode,
                                                     m_carNo,
                                                     0,
                                                     0,
                                                     m_distance,
                                                     m_speed,
                                                     m_point,
                                                     m_combo,
                                                     m_gold,
                                                     m_score,
                                                     m_raceValue,
                                                     m_crashCnt,
                                                     m_maxSpeedCrashCnt,
                                                     m_carDestroyCnt,
                                                     m_jumpCnt,
                                                     m_useSkillListNo,
                                                     m_chacha,
                                                     m_versusAccountSeq,
                                                     m_matchNo
                                                     );
        }
	}

	/// <summary>
	/// This handler and the two below only forward to the base class; their names must stay stable.
	/// </summary>
	void GameEndCompleteServer()
	{
		OnNetResultSuccess();
	}

	void GameEndFailServer( string errorCode )
	{
		OnNetResultFail(errorCode);
	}

	void NetworkError()
	{
		OnNetError();
	}

}
