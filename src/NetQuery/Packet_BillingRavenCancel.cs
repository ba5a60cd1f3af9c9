/*
 * Posts to /shop/billing/raven/cancel with the token, account fields and a transaction number
 * under purchaseReq; the paired reply class reads no fields of its own.
 */
using UnityEngine;

namespace NetQuery
{
	// 6.6.2 빌링 아이템 구매 취소
	public class Packet_BillingRavenCancel : NetQueryData
	{
	    public Packet_BillingRavenCancel()
        {
			Init("/shop/billing/raven/cancel", new NetRecive.Packet_BillingRavenCancel(), NetDispatcher.eHTTPMethodType.POST);
		}

		public void Build(long billingTransaction)
		{
			m_QueryData.WriteObjectStart();

			m_QueryData.WritePropertyName("purchaseReq");
			m_QueryData.WriteObjectStart();
			
			Generic_HTTP.PushToken(m_QueryData);
			Generic_HTTP.PushAccuntSeq(m_QueryData);
			
			// The parameter is written under the key nonce, the same key Packet_BillingRavenRegist
			// reads back through its Nonce property.
			m_QueryData.WritePropertyName("nonce");
			m_QueryData.Write(billingTransaction);
			
			m_QueryData.WriteObjectEnd();
			
			m_QueryData.WriteObjectEnd();
		}
	}
}
