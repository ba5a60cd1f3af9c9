/*
 * Builds the JSON body for a POST to /shop/character/random/buy and pairs it with a
 * NetRecive.BuyRandomDriver that reads the reply.
 */
using UnityEngine;

namespace NetQuery
{
	// 11.1.7 기어 봅기
	public class BuyRandomDriver : NetQueryData
	{
	    public BuyRandomDriver()
        {
			Init("/shop/character/random/buy", new NetRecive.BuyRandomDriver(), NetDispatcher.eHTTPMethodType.POST);
		}
		
		public void Build(bool retry)
		{
			m_QueryData.WriteObjectStart();

			// The Generic_HTTP helpers write their fields into shopReq first, and retry is
			// appended after them, giving {"shopReq":{...,"retry":retry}}.
			m_QueryData.WritePropertyName("shopReq");
			m_QueryData.WriteObjectStart();
			
			Generic_HTTP.PushToken(m_QueryData);
			Generic_HTTP.PushAccuntSeq(m_QueryData);

			m_QueryData.WritePropertyName("retry");
			m_QueryData.Write(retry);
			
			m_QueryData.WriteObjectEnd();
			
			m_QueryData.WriteObjectEnd();
		}
	}
}
