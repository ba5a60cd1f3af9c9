/*
 * Posts the Generic_HTTP token and account fields under ladderReq to /ladder/roulette/resource and
 * parses the two product arrays with NetRecive.GlobalRankingGotyaInfo.
 */
using UnityEngine;

namespace NetQuery
{
	// 12.4.10 (레이팅 룰렛) 정보
	public class GlobalRankingGotyaInfo : NetQueryData
	{
	    public GlobalRankingGotyaInfo()
        {
			// The receiver is built as a local first so its isUpdateToken flag can be cleared
			// before Init takes it; most other queries here pass a fresh receiver straight into
			// Init.
			NetRecive.GlobalRankingGotyaInfo netRecive = new NetRecive.GlobalRankingGotyaInfo();
			netRecive.isUpdateToken = false;
			Init("/ladder/roulette/resource", netRecive, NetDispatcher.eHTTPMethodType.POST);
            
		}
        
		public void Build()
		{
			m_QueryData.WriteObjectStart();
			
			m_QueryData.WritePropertyName("ladderReq");
			m_QueryData.WriteObjectStart();
			
			Generic_HTTP.PushToken(m_QueryData);
			Generic_HTTP.PushAccuntSeq(m_QueryData);
			
			m_QueryData.WriteObjectEnd();
			
			m_QueryData.WriteObjectEnd();
		}
	}
}
