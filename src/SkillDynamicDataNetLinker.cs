/*
 * Connects one SkillDynamicData to level-up requests. RequestLevelUpgrade either fails locally
 * when the skill is at max level or hands the request to a new SkillDynamicDataNetProcessor.
 * Results reach subscribers of Event_LevelUpgrade through SendLevelUpgrade. Init must be called
 * first, as SkillDynamicData.Build does, and carData is set separately.
 */
using UnityEngine;


/// <summary>
/// スキル動的データのネット通信リンカ
/// </summary>
public class SkillDynamicDataNetLinker
{
	#region "delegate"
	// レベルアップの結果
	public delegate void EventHandle_LevelUpgrade( DataNetLinkerResult result, SkillDynamicData skillDynamicData );
	#endregion

	#region "event"
	// レベルアップ
	public event EventHandle_LevelUpgrade Event_LevelUpgrade;
	#endregion

	// リンクするスキル
	protected SkillDynamicData m_SkillData;
	
	// リンクする車のデータ
	protected CarDynamicData m_CarData;

	//init
	public void Init( SkillDynamicData skillData )
	{
		m_SkillData = skillData;
	}

	/// <summary>
	/// サーバに「スキルレベルアップ」をリクエスト
	/// </summary>
	public void RequestLevelUpgrade( )
	{
		// At max level no request is made, and subscribers get a failure result right away.
		if( m_SkillData.IsMaxLevel() )
		{
			// レベル上限の場合はエラーで返す
			SendLevelUpgrade( DataNetLinkerResult.Make( false, "ER_XXXX" ), m_SkillData );
			return;
		}

		SkillDynamicDataNetProcessor proc = SkillDynamicDataNetProcessor.MakeInstance();
		proc.RequestLevelUpgrade(this);
	}

	/// <summary>
	/// イベントハンドラの起動
	/// </summary>
	/// <param name="result">リクエスト結果</param>
	/// <param name="skillDynamicData">動的なスキルデータ</param>
	public void SendLevelUpgrade( DataNetLinkerResult result, SkillDynamicData skillDynamicData )
	{
		// With no subscribers, the result is dropped.
		if( Event_LevelUpgrade != null )
		{
			Event_LevelUpgrade( result, skillDynamicData );
		}
	}

	/// <summary>
	/// スキルデータ取得
	/// </summary>
	public SkillDynamicData skillData
	{
		get{ return m_SkillData; }
	}

	/// <summary>
	/// 車データ取得
	/// </summary>
	public CarDynamicData carData
	{
		get{ return m_CarData; }
		set{ m_CarData = value; }
	}
}
