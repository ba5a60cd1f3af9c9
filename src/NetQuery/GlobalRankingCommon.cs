/*
 * Asks /ladder/get/myInfo for the ladder standing, sending only the Generic_HTTP token and account
 * fields under ladderReq; NetRecive.GlobalRankingCommon exposes the returned fields.
 */
using UnityEngine;

namespace NetQuery
{
	// 12.4.3 내 레이팅 정보
	public class GlobalRankingCommon : NetQueryData
	{
	    public GlobalRankingCommon()
        {
			Init("/ladder/get/myInfo", new NetRecive.GlobalRankingCommon(), NetDispatcher.eHTTPMethodType.POST);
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
