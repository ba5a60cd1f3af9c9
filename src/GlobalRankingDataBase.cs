/*
 * Caches the global ranking data received from the server in one lazily created singleton: the
 * shared player state, the ranked group list, class definitions keyed by class type and the
 * roulette product data. Each Update method replaces its part wholesale from a packet. The getters
 * return the live objects, so callers see later updates and any change they make. isDBUpdateTime
 * and ResetUpdateTime gate when a refresh is due.
 */
using System;
using System.Collections.Generic;

public class GlobalRankingDataBase
{
	private static GlobalRankingDataBase ms_Instance;
	
	protected GlobalRankingCommonData								  m_CommonData    = new GlobalRankingCommonData( );
	protected List<GlobalRankingUserData>							  m_UserDataList  = new List<GlobalRankingUserData>( );
	protected Dictionary<GlobalRankingDefine.eClassType, GlobalRankingClassData>		  m_ClassDataList = new Dictionary<GlobalRankingDefine.eClassType, GlobalRankingClassData>( );
	protected GlobalRankingGotyaData								  m_GotyaData     = new GlobalRankingGotyaData( );

	public DateTime m_LastDBUpdateTime        = DateTime.MinValue;
	protected static int ms_DBUpdateDelayMinute = 5;
	
	//============================================================
	//singleton
	//============================================================
	public static GlobalRankingDataBase instance
	{
		get
		{
			if ( ms_Instance == null )
			{
				ms_Instance = new GlobalRankingDataBase( );
				ms_Instance.Init();
			}
			return ms_Instance;
		}
	}

	protected void Init( )
	{
	}

	public void UpdateCommonData( NetRecive.GlobalRankingCommon packet )
	{
		m_CommonData.Init( packet );
	}

	public void UpdateGroupData( NetRecive.GlobalRankingList packet )
	{
		// A packet without a group list leaves the previous list and rank untouched.
		if ( packet.groupList == null )
		{
			return;
		}
		m_UserDataList.Clear( );
		for ( int i = 0; i < packet.groupList.Length; i++ )
		{
			bool isMe = false;
			// The player's row is found by matching the game server user id against each entry's
			// channel user id.
			if ( SocialPlatformDataBase.instance.userData.gameServerUserID == packet.channelUserId( i ) )
			{
				isMe = true;
			}
			GlobalRankingUserData userData = new GlobalRankingUserData( );
			userData.init( packet.isProfileDisplayAgreement( i ), packet.pictureUrl( i ), packet.nickName( i ), packet.score( i ), packet.carNo( i ), packet.carClass( i ), packet.useSkillList( i ), isMe );
			m_UserDataList.Add( userData );
		}

		// Sorting ascending and then reversing puts the highest score first; scores 300, 500, 100
		// end as 500, 300, 100 with ranks 1, 2, 3.
		m_UserDataList.Sort( ( x, y ) => { return x.m_Score.CompareTo( y.m_Score ); } ); // ラムダ式
		m_UserDataList.Reverse();
		for ( int i = 0; i < m_UserDataList.Count; i++ )
		{
			// Ranks are list positions, so equal scores still get distinct ranks.
			m_UserDataList[i].m_Rank = i + 1;
			if ( m_UserDataList[i].m_IsMe == true )
			{
				// If no entry is the player, m_MyRank keeps its earlier value.
				m_CommonData.m_MyRank = m_UserDataList[i].m_Rank;
			}
		}
	}

	public void UpdateClassData( NetRecive.GlobalRankingInfo packet )
	{
		m_ClassDataList.Clear( );
		for ( int i = 0; i < packet.classList.Length; i++ )
		{
			GlobalRankingClassData classData = new GlobalRankingClassData( );
			classData.init( packet.ladderClassNo( i ), packet.startValue( i ), packet.endValue( i ), packet.standType( i ), packet.upgradeRange( i ), packet.downGradeRange( i ), packet.rewardQuantity( i ), packet.rewardTypeName( i ) );
			// Dictionary.Add throws if two classes map to the same class type.
			m_ClassDataList.Add( classData.m_eClassType, classData );
		}
	}

	public void UpdateGotyaData( NetRecive.GlobalRankingGotyaInfo packet )
	{
		m_GotyaData.init( packet );
	}

	public GlobalRankingCommonData GetCommonData()
	{
		return m_CommonData;
	}

	public List<GlobalRankingUserData> GetUserDataList()
	{
		return m_UserDataList;
	}

	public GlobalRankingClassData GetClassData( GlobalRankingDefine.eClassType classType )
	{
		if ( m_ClassDataList.ContainsKey( classType ) == false )
		{
			// Null when the last class packet had no entry for this type.
			return null;
		}
		return m_ClassDataList[classType];
	}

	public GlobalRankingGotyaData GetGotyaData()
	{
		return m_GotyaData;
	}

	//==========================================
	//最終更新時間
	//==========================================
	public bool isDBUpdateTime 
	{
		get
		{
			if ( m_LastDBUpdateTime == DateTime.MinValue )
			{
				return true;			
			}
			// Due when never updated or when at least ms_DBUpdateDelayMinute (5) minutes have
			// passed; 4.9 minutes after the last update this is false.
			if ( ( DateTime.Now - m_LastDBUpdateTime).TotalMinutes >= ms_DBUpdateDelayMinute )
			{
				return true;
			}

			return false;
		}
	}

	/// <summary>
	/// DB更新タイミングをリセットさせます。
	/// </summary>
	public void ResetUpdateTime( )
	{
		m_LastDBUpdateTime = DateTime.MinValue;
	}
}
