/*
 * Keeps server-delivered template messages sorted into one list per message type and hands out a
 * random one of a requested type. The singleton lives on its own GameObject that survives scene
 * loads, and Init must create the lists before anything is stored. UpdateServerData reads each
 * packet entry and maps its code to a type. It drops unknown codes, appends the rest and then
 * marks the data as synced.
 */
using UnityEngine;
using System.Collections.Generic;

public class ServerNotifyMsgDataBase : MonoBehaviour
{
	private static ServerNotifyMsgDataBase ms_Instance;

	//サーバと同期済みフラグ
	private bool m_IsSyncServer = false;

	/// <summary>
	/// 配列をまとめて扱うための配列
	/// </summary>
	List<ServerNotifyMsgData>[] m_MsgDataListContainer = new List<ServerNotifyMsgData>[ (int)ServerNotifyMsgData.eMsgType.MaxCount ];

	/// <summary>
	/// シングルトン
	/// </summary>
	public static ServerNotifyMsgDataBase instance
	{
		get
		{
			if ( ms_Instance == null )
			{
				GameObject obj = new GameObject("ServerNotifyMsgDataBase");
				DontDestroyOnLoad( obj );
				ms_Instance = obj.AddComponent<ServerNotifyMsgDataBase>();    
				ms_Instance.Init();
			}
			
			return ms_Instance;
		}
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init( )
	{
		for ( int i = 0 ; i < (int)ServerNotifyMsgData.eMsgType.MaxCount ; i++ )
		{
			m_MsgDataListContainer[i] = new List<ServerNotifyMsgData>();
		}
	}

	/// <summary>
	/// サーバ情報で更新
	/// </summary>
	/// <param name="packet">返却されたサーバ情報</param>
	public void UpdateServerData( NetRecive.MessageList packet )
	{
		//DB更新
		_UpdateDataBase( packet );

		// Set only after the whole packet has been processed.
		m_IsSyncServer = true;
	}

	/// <summary>
	/// 指定された種別のメッセージからランダムで一つ返す
	/// </summary>
	/// <param name="msgType">検索対象の種別</param>
	/// <returns>指定された種別から抽出したメッセージ</returns>
	public string GetRandomMessage ( ServerNotifyMsgData.eMsgType msgType )
	{
        // エラー時は空文字を返す
        string resultMsg = string.Empty;

		//該当リストを取得
		List<ServerNotifyMsgData> targetData = GetMsgDataList( msgType );

		//該当リストがないまたはカウントが0だったら空文字
		if( targetData.Count == 0 )
		{
			// With nothing stored for the type, for example before the first server update, the
			// result is string.Empty.
			return resultMsg;
		}

		//ランダムで抽出
		int resultIndex = CustomRandom.Range( 0, targetData.Count );
		Debug.Log( targetData[resultIndex].message );
		resultMsg =  targetData[resultIndex].message;
	
		return resultMsg;
	
	}

	/// <summary>
	/// DBの中身を更新
	/// </summary>
	protected void _UpdateDataBase( NetRecive.MessageList packet )
	{
		// Entries are appended and no list is cleared here, so a second update adds to what is
		// already stored.
		for( int i = 0, e =packet.messageList.Length;i < e;i++ )
		{
			string serverCode = packet.code( i );

			// Unknown codes come back as MaxCount, which serves as the not-found marker.
			ServerNotifyMsgData.eMsgType msgType = _ServerCodeToMsgType( serverCode );

			string msg = packet.message( i );

			//見つからない場合スキップ
			if( msgType == ServerNotifyMsgData.eMsgType.MaxCount ) 
			{
				continue;
			}
		
			ServerNotifyMsgData msgData = new ServerNotifyMsgData();
			msgData.msgType = msgType;
			msgData.message = msg;
			_AddMsgData( msgData );
		}
	}

	/// <summary>
	/// msgDataを追加する
	/// </summary>
	/// <param name="msgData"></param>
	protected void _AddMsgData ( ServerNotifyMsgData msgData )
	{
		// A second guard against the MaxCount marker, which has no list.
		if( msgData.msgType == ServerNotifyMsgData.eMsgType.MaxCount ) 
		{
			return;
		}

		List<ServerNotifyMsgData>  data = GetMsgDataList ( msgData.msgType );
		data.Add( msgData );
	}

	/// <summary>
	/// 指定された種別からリストを返す
	/// </summary>
	/// <param name="msgType"></param>
	/// <returns></returns>
	private List<ServerNotifyMsgData> GetMsgDataList ( ServerNotifyMsgData.eMsgType msgType )
	{
		//指定された種別に応じた配列を返す
		return m_MsgDataListContainer[(int)msgType];
	}
	
	private ServerNotifyMsgData.eMsgType _ServerCodeToMsgType( string serverCode )
	{
		// Defaults to MaxCount, so the caller skips any code outside "001" to "008"; "003", for
		// example, becomes Boast.
		ServerNotifyMsgData.eMsgType msgType = ServerNotifyMsgData.eMsgType.MaxCount; 
		switch( serverCode )
		{
		case  "001" : 
			msgType = ServerNotifyMsgData.eMsgType.GiftTire; 
			break;
		case  "002" : 
			msgType = ServerNotifyMsgData.eMsgType.InviteFriend; 
			break;
		case  "003" : 
			msgType = ServerNotifyMsgData.eMsgType.Boast; 
			break;
		case  "004" : 
			msgType = ServerNotifyMsgData.eMsgType.GiftTrophy; 
			break;
		case  "005" : 
			msgType = ServerNotifyMsgData.eMsgType.PleaseTrophy; 
			break;
		case  "006" : 
			msgType = ServerNotifyMsgData.eMsgType.RequestVersus; 
			break;
		case  "007" : 
			msgType = ServerNotifyMsgData.eMsgType.LoadingTip; 
			break;
		case  "008" : 
			msgType = ServerNotifyMsgData.eMsgType.GiftTireToDormancyUser; 
			break;
		}
		
		return msgType;
	}

	/// <summary>
	/// サーバ同期済みを返す
	/// </summary>
	public bool isSyncServer 
	{ 
		get{ return m_IsSyncServer; }
	}
}
