using UnityEngine;

/// <summary>
/// 一つ一つの定型文のデータ
/// </summary>
public class ServerNotifyMsgData
{
	/// <summary>
	/// メッセージの種別
	/// </summary>
	public enum eMsgType
	{
		/// <summary>
		/// Order sets the index into the per-type lists in ServerNotifyMsgDataBase.
		/// </summary>
		GiftTire,   // タイヤをプレゼントする
		InviteFriend,// 友人を招待する
		Boast,//自慢する
		GiftTrophy,//トロフィーを送る
		PleaseTrophy,// 首狩りトロフィーの協力依頼
		RequestVersus,//夢対決依頼
		LoadingTip,//ローディング画面用Tips
		GiftTireToDormancyUser,	//タイヤ送信（休眠ユーザ）
		
		/// <summary>
		/// Also used as the "unknown code" marker.
		/// </summary>
		MaxCount
	}

	protected eMsgType m_eMsgType;
	protected string m_Message;

	public eMsgType msgType
	{
		get { return m_eMsgType; }
		set { m_eMsgType = value; }
	}

	public string message
	{
		get { return m_Message; }
		set { m_Message = value; }
	}
}
