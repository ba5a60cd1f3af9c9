/*
 * Stores the current player's ranking state and last week's result from one server packet. Init
 * overwrites every field except m_MyRank, which GlobalRankingDataBase sets after it ranks the
 * group list.
 */
using UnityEngine;

/// <summary>
/// グローバルランキング全体で保持するデータ
/// </summary>
public class GlobalRankingCommonData
{
	/// <summary>
	/// Stored as ladderClassNo - 1 because the server counts from 1; a server value of 3 becomes
	/// Legend_B.
	/// </summary>
	public GlobalRankingDefine.eClassType	m_eClassType;	// 現在プレイヤーのクラス
	public int    m_GroupNum;			// 現在プレイヤーの群
	public string m_MyRankPercent;		// 先週順位快勝情報
	public int    m_MyCurrentPoint;		// 現在のプレイヤーのレートポイント	
	/// <summary>
	/// Stays 0 until a group list containing the player has been ranked.
	/// </summary>
	public int	  m_MyRank = 0;			// プレイヤー順位

	// 先週のプレイヤー順位情報
	public RewardData m_RewardData = new RewardData();

	// プレイヤー順位情報
	public class RewardData
	{			
		public string m_LastWeekMyRankPercent;				// 先週順位快勝情報
		public GlobalRankingDefine.eClassType m_LastWeekMyClassNo;	// 先週所属クラス
		public int    m_LastWeekMyGroupNo;		// 先週所属グループ
	}

	public void Init( NetRecive.GlobalRankingCommon packet )
	{
		// サーバからは1から始まる都合上調整
		m_eClassType		 = (GlobalRankingDefine.eClassType)(packet.ladderClassNo - 1);
		m_GroupNum			 = packet.ladderGroupNo;
		m_MyRankPercent		 = packet.myLadderRate;
		m_MyCurrentPoint	 = packet.myPoint;
									
		m_RewardData.m_LastWeekMyRankPercent	= packet.lastWeekMyLadderRate;
		// Uses the same 1-based shift as the current class.
		m_RewardData.m_LastWeekMyClassNo		= (GlobalRankingDefine.eClassType)(packet.lastWeekLadderClassNo - 1);
		m_RewardData.m_LastWeekMyGroupNo		= packet.lastWeekLadderGroupNo;

		Debug.Log( "//////////////////// " + m_RewardData.m_LastWeekMyRankPercent + " , " + m_RewardData.m_LastWeekMyClassNo + " , " + m_RewardData.m_LastWeekMyGroupNo );
	}
}
