/*
 * Posts to /shop/billing/raven/confirm with the token, account fields and a transaction number
 * under purchaseReq; Packet_BillingRavenCancel builds the identical body for its own route.
 */
using UnityEngine;

namespace NetQuery
{
	// 6.6.2 빌링 아이템 구매 확정
	public class Packet_BillingRavenConfirm : NetQueryData
	{
	    public Packet_BillingRavenConfirm()
        {
			Init("/shop/billing/raven/confirm", new NetRecive.Packet_BillingRavenConfirm(), NetDispatcher.eHTTPMethodType.POST);
		}

		public void Build(long billingTransaction)
		{
			m_QueryData.WriteObjectStart();

			m_QueryData.WritePropertyName("purchaseReq");
			m_QueryData.WriteObjectStart();
			
			Generic_HTTP.PushToken(m_QueryData);
			Generic_HTTP.PushAccuntSeq(m_QueryData);
			
			// Sent as nonce, the key whose value Packet_BillingRavenRegist exposes through Nonce.
			m_QueryData.WritePropertyName("nonce");
			m_QueryData.Write(billingTransaction);
			
			m_QueryData.WriteObjectEnd();
			
			m_QueryData.WriteObjectEnd();
		}
	}
}
