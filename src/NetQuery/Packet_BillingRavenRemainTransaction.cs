/*
 * Queries /shop/billing/raven/remain/transaction with the token and account fields under
 * purchasesReq, a key spelled with an s unlike the other billing requests; the reply holds a
 * result array.
 */
using UnityEngine;

namespace NetQuery
{
	// 6.6.3 미소비 트랜잭션 조회
	public class Packet_BillingRavenRemainTransaction : NetQueryData
	{
	    public Packet_BillingRavenRemainTransaction()
        {
			Init("/shop/billing/raven/remain/transaction", new NetRecive.Packet_BillingRavenRemainTransaction(), NetDispatcher.eHTTPMethodType.POST);
		}

		public void Build()
		{
			m_QueryData.WriteObjectStart();

			m_QueryData.WritePropertyName("purchasesReq");
			m_QueryData.WriteObjectStart();
			
			Generic_HTTP.PushToken(m_QueryData);
			Generic_HTTP.PushAccuntSeq(m_QueryData);
			
			m_QueryData.WriteObjectEnd();
			
			m_QueryData.WriteObjectEnd();
		}
	}
}
