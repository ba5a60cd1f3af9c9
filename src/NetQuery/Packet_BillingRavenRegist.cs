/*
 * Starts an in-app purchase at /shop/billing/raven/register: Build sends a market item id, and
 * BuildForSendPresent sends the same id plus a target account sequence. Both write the same
 * purchaseReq shape after the Generic_HTTP fields, and NetRecive.Packet_BillingRavenRegist reads
 * the nonce and billing settings from the reply.
 */
using UnityEngine;

namespace NetQuery
{
	// 6.6.1 INAPP PRODUCT 결제
	public class Packet_BillingRavenRegist : NetQueryData
	{
	    public Packet_BillingRavenRegist()
        {
			Init("/shop/billing/raven/register", new NetRecive.Packet_BillingRavenRegist(), NetDispatcher.eHTTPMethodType.POST);
		}
		
		public void Build(string ItemProductName)
		{
			m_QueryData.WriteObjectStart();

			m_QueryData.WritePropertyName("purchaseReq");
			m_QueryData.WriteObjectStart();
			
			Generic_HTTP.PushToken(m_QueryData);
			Generic_HTTP.PushAccuntSeq(m_QueryData);

			m_QueryData.WritePropertyName("marketItemId");
			m_QueryData.Write(ItemProductName);
			
			m_QueryData.WriteObjectEnd();
			
			m_QueryData.WriteObjectEnd();
		}

        /// <summary>
        /// Same body as Build with targetAccountSeq appended last; only this builder writes that
        /// key.
        /// </summary>
        public void BuildForSendPresent(string ItemProductName,long targetAcountSequence)
		{
			m_QueryData.WriteObjectStart();

			m_QueryData.WritePropertyName("purchaseReq");
			m_QueryData.WriteObjectStart();
			
			Generic_HTTP.PushToken(m_QueryData);
			Generic_HTTP.PushAccuntSeq(m_QueryData);

			m_QueryData.WritePropertyName("marketItemId");
			m_QueryData.Write(ItemProductName);
			
            m_QueryData.WritePropertyName("targetAccountSeq");
            m_QueryData.Write(targetAcountSequence);

			m_QueryData.WriteObjectEnd();
			
			m_QueryData.WriteObjectEnd();
		}

	}
}
