/*
 * Requests /ladder/reward/resource/get with only the Generic_HTTP token and account fields under
 * ladderReq; the reply goes to NetRecive.GlobalRankingInfo.
 */
using UnityEngine;

namespace NetQuery
{
	// 12.4.8 (레이팅 룰렛) 정보
	public class GlobalRankingInfo : NetQueryData
	{
	    public GlobalRankingInfo()
        {
			Init("/ladder/reward/resource/get", new NetRecive.GlobalRankingInfo(), NetDispatcher.eHTTPMethodType.POST);
            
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
