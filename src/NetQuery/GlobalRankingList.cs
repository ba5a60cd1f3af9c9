/*
 * Prepares the POST request to /ladder/get/myGroup. Build writes a ladderReq object holding the
 * session token, the account sequence, a fixed channel code, and the ladder class and group number
 * taken from GlobalRankingDataBase's common data.
 */
using UnityEngine;

namespace NetQuery
{
	public class GlobalRankingList : NetQueryData
	{
		public GlobalRankingList()
		{
			Init("/ladder/get/myGroup", new NetRecive.GlobalRankingList(), NetDispatcher.eHTTPMethodType.POST );
		}

		public void Build()
		{
			GlobalRankingCommonData commondata = GlobalRankingDataBase.instance.GetCommonData();

			m_QueryData.WriteObjectStart();
			m_QueryData.WritePropertyName("ladderReq");
			m_QueryData.WriteObjectStart();
			Generic_HTTP.PushToken( m_QueryData );
			Generic_HTTP.PushAccuntSeq( m_QueryData );
			m_QueryData.WritePropertyName("channelCd");
			m_QueryData.Write("003");
			m_QueryData.WritePropertyName("ladderClassNo");
			// The class enum is zero-based but is sent one-based, so an m_eClassType of 0 is
			// written as 1.
			m_QueryData.Write( ( int)commondata.m_eClassType + 1);
			m_QueryData.WritePropertyName("ladderGroupNo");
			m_QueryData.Write( commondata.m_GroupNum );
			m_QueryData.WriteObjectEnd();
			m_QueryData.WriteObjectEnd();
		}
	}
}
