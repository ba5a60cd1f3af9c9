using UnityEngine;

/// <summary>
/// スキルの動的なデータ
/// </summary>
public class SkillDynamicData
{
	/// <summary>
	/// Per-player state of a skill on top of its static definition.
	/// </summary>
	protected Skill.SkillData m_StaticData;

	// 装備しているかどうか
	protected bool	m_IsEquipSkill = false;

	// NEWスキルかどうか
	protected bool	m_IsNewSkill   = false;

	// 現在のレベル
	protected int	m_Level		   = 1;

	// 配列生成に置けるindex
	private int m_ArrayIndex = -1;
	
	// リンカ
	private SkillDynamicDataNetLinker m_NetLinker = new SkillDynamicDataNetLinker();

	//=============================================================
	/// <summary>
	/// 静的データからBUILD.
	/// </summary>
	/// <param name="StaticData">Static data.</param>
	public bool Build( Skill.SkillData StaticData )
	{
		// Must be called before index, level checks or upgrade requests, which read m_StaticData.
		m_StaticData = StaticData;

		// リンカ初期化
		m_NetLinker.Init( this );
		return true;
	}

	//============================================================
	/// <summary>
	///スキルインデックス
	/// </summary>
	public int index
	{
		get { return m_StaticData.index; }
	}

	/// <summary>
	/// レベル取得
	/// </summary>
	/// <value>スキルレベル</value>
	public int level
	{
		get { return m_Level; }
		set { m_Level = value; }
	}
	
	/// <summary>
	/// 最大レベル有無
	/// </summary>
	public bool IsMaxLevel()
	{
		// A level above maxLevel also counts as max.
		if( m_Level < m_StaticData.maxLevel )
			return false;

		return true;
	}

	/// <summary>
	/// 次のレベルを取得
	/// </summary>
	public int GetNextLevel()
	{
		// 現在最大レベルなら現在のレベルを返す
		if( m_Level >= m_StaticData.maxLevel )
		{
			return m_Level;
		}
		
		return m_Level + 1;
	}

	/// <summary>
	/// 次のレベルをセット
	/// </summary>
	public void IncrementLevel()
	{
		m_Level = GetNextLevel();
	}

	//============================================================
	/// <summary>
	/// 静的のデータを取得する.
	/// </summary>
	/// <value>The static data.</value>
	public Skill.SkillData staticData
	{
		get
		{
			return m_StaticData;
		}
	}

	//============================================================
	/// <summary>
	///配列作成時に置ける番号
	/// </summary>
	public int arrayIndex
	{
		get{ return m_ArrayIndex; }
		set{ m_ArrayIndex = value; }
	}

	//============================================================
	/// <summary>
	/// ネット通信リンカ
	/// </summary>	
	public SkillDynamicDataNetLinker netLinker
	{
		get{ return m_NetLinker; }
	}

	//============================================================
	/// <summary>
	/// 装備スキルかを取得します。
	/// </summary>
	/// <value><c>true</c> if this instance is equip skill; otherwise, <c>false</c>.</value>
	public bool isEquipSkill
	{
		get
		{
			// Reads and writes m_IsNewSkill, not m_IsEquipSkill.
			return m_IsNewSkill;
		}
		set
		{
			m_IsNewSkill = value;
		}
	}
}
