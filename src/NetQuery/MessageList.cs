/*
 * Describes the request for the message delivery list: a POST whose body is an empty JSON object
 * and whose reply is parsed by NetRecive.MessageList.
 */
namespace NetQuery
{
	/// <summary>
	/// メッセージ配信一覧
	/// </summary>
	public class MessageList : NetQueryData
	{
		//コンストラクタ
		public MessageList()
		{
			Init( 
				 "/service/resource/messagelist",
				 new NetRecive.MessageList(),
				 NetDispatcher.eHTTPMethodType.POST
			);
		}
		
		public void Build()
		{
			m_QueryData.WriteObjectStart();
			m_QueryData.WriteObjectEnd();
		}
	}
}
