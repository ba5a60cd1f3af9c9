/*
 * Holds one ranked player's row as parsed from the group list: profile consent, picture URL, name,
 * score, car and skills. m_Rank is filled in later by the ranking code.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GlobalRankingUserData
{
	//プライバシー同意フラグ追加
	public bool		m_IsMe				= false;
	public bool		m_IsAgreementPrivacy;
	public string	m_picURL;
	public string	m_UserName;
	public int		m_Score;
	public int		m_Rank;
	public int		m_CarIndex;
	public CRSystem.eCarClassType		m_eCarClass;
	public Texture2D		m_Picture;
	public List<int> m_SkillList = new List<int>();

	//プライバシー情報表示のために引数にフラグ追加
	public void init( bool isAgreementPrivacy, string picURL, string userName, int score, int carNo, string carClass, string useSkillList, bool isMe )
	{
		m_IsAgreementPrivacy	= isAgreementPrivacy;
		// The picture texture is cleared; only the URL is kept.
		m_Picture				= null;
		m_picURL				= picURL;
		m_UserName 				= userName;
		m_Score 				= score;
		m_CarIndex				= carNo;
		m_eCarClass				= CRSystem.GetClassType( carClass );
		m_IsMe					= isMe;

		if ( String.IsNullOrEmpty( useSkillList ) == false )
		{
			// A list such as "3,12,7" appends 3, 12 and 7 to m_SkillList, which is not cleared
			// first; a non-numeric piece makes Convert.ToInt32 throw.
			string[] skillData = useSkillList.Split( new char[ 1 ] { ',' } );
			for ( int i = 0; i < skillData.Length; i++ )
			{
				m_SkillList.Add( Convert.ToInt32( skillData[i] ) );
			}
		}
	}
}
