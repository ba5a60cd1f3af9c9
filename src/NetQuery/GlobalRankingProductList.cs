/*
 * Prepares the POST request to /ladder/roulette/winner/info. Build writes a body whose
 * ladderAgreeReq object carries only the session token and account sequence pushed by
 * Generic_HTTP.
 */
using UnityEngine;

namespace NetQuery
{
	public class GlobalRankingProductList : NetQueryData
	{
		public GlobalRankingProductList()
		{
			Init("/ladder/roulette/winner/info", new NetRecive.GlobalRankingProductList(), NetDispatcher.eHTTPMethodType.POST );
		}

		public void Build()
		{
			m_QueryData.WriteObjectStart();
			{
				m_QueryData.WritePropertyName("ladderAgreeReq");
				m_QueryData.WriteObjectStart();
				Generic_HTTP.PushToken( m_QueryData );
				Generic_HTTP.PushAccuntSeq( m_QueryData );
				m_QueryData.WriteObjectEnd();
			}
			m_QueryData.WriteObjectEnd();
		}
	}
}
