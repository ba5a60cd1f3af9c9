/*
 * Prepares the POST request to /ladder/roulette/result/get. Build writes a ladderResultReq object
 * with the token, the account sequence, a fixed channel code, the second Build argument as
 * channelId, and a rouletteType field.
 */
using UnityEngine;

namespace NetQuery
{
	public class GlobalRankingRouletteResult : NetQueryData
	{
		public GlobalRankingRouletteResult()
		{
			Init("/ladder/roulette/result/get", new NetRecive.GlobalRankingRouletteResult(), NetDispatcher.eHTTPMethodType.POST );
		}

		public void Build( int rouletteType, string KakaoID)
		{
			m_QueryData.WriteObjectStart();
			m_QueryData.WritePropertyName("ladderResultReq");
			m_QueryData.WriteObjectStart();
			Generic_HTTP.PushToken( m_QueryData );
			Generic_HTTP.PushAccuntSeq( m_QueryData );
			m_QueryData.WritePropertyName("channelCd");
			m_QueryData.Write("003");
			m_QueryData.WritePropertyName("channelId");
			m_QueryData.Write(KakaoID);
			m_QueryData.WritePropertyName("rouletteType");
			m_QueryData.Write(2);
			m_QueryData.WriteObjectEnd();
			m_QueryData.WriteObjectEnd();
		}
	}
}
