/*
 * Prepares the POST request to /ladder/reward. Its body is a ladderReq object holding only the
 * session token and account sequence, and NetRecive.GlobalRankingResult parses the reply.
 */
using UnityEngine;

namespace NetQuery
{
	public class GlobalRankingResult : NetQueryData
	{
		public GlobalRankingResult()
		{
			Init("/ladder/reward", new NetRecive.GlobalRankingResult(), NetDispatcher.eHTTPMethodType.POST );
		}

		public void Build()
		{
			m_QueryData.WriteObjectStart();
			m_QueryData.WritePropertyName("ladderReq");
			m_QueryData.WriteObjectStart();
			Generic_HTTP.PushToken( m_QueryData );
			Generic_HTTP.PushAccuntSeq( m_QueryData );
			m_QueryData.WriteObjectEnd();
			m_QueryData.WriteObjectEnd();
		}

	}
}
