/*
 * Prepares the POST request to /ladder/reward/resource/get. Its body is a ladderReq object
 * carrying only the session token and account sequence, and the matching reply type defines no
 * accessors.
 */
using UnityEngine;

namespace NetQuery
{
	public class GlobalRankingRoulletResource : NetQueryData
	{
		public GlobalRankingRoulletResource()
		{
			Init("/ladder/reward/resource/get", new NetRecive.GlobalRankingRoulletResource(), NetDispatcher.eHTTPMethodType.POST );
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
