/*
 * Reads the message list reply, in which each entry has a code and a message text; the eType names
 * are used as the JSON keys.
 */
using UnityEngine;

namespace NetRecive
{
	/// <summary>
	/// メッセージ配信一覧
	/// </summary>
	public class MessageList : NetReciveData
	{
		public enum eType
		{
			messages = 0,
			code = 1,
			message = 2,

			MaxCount
		}
		
		//コンストラクタ
		public MessageList()
		{
			isUpdateToken = false;
		}

		public JSONObject[] messageList
		{
			get
			{
				return jsonData.GetJSONArray( eType.messages.ToString() );
			}
		}

		public string code( int index )
		{
			if( !validMessagelList( index ) ) 
				return string.Empty;
			return messageList[index].GetString( eType.code.ToString() );
		}

		public string message( int index )
		{
			if( !validMessagelList( index ) ) 
				return string.Empty;
			return messageList[index].GetString( eType.message.ToString() );
		}
		
		protected bool validMessagelList( int index )
		{
			// At or past the end of the array, code and message log a warning and return
			// string.Empty instead of throwing.
			if( messageList.Length <= index )
			{
				Debug.LogWarning("invelid index");
				return false;
			}
			return true;
		}
	}
}
