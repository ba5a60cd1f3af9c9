/*
 * Builds the POST body for /shop/item/buy/season2 and registers NetRecive.BuyShopItem to parse the
 * reply, which carries an item number and gold amounts.
 */
using UnityEngine;

namespace NetQuery
{
	// 11.1.4 아이템 구매
	public class BuyShopItem : NetQueryData
	{
	    public BuyShopItem()
        {
			Init("/shop/item/buy/season2", new NetRecive.BuyShopItem(), NetDispatcher.eHTTPMethodType.POST);
		}
		
		public void Build(int itemCode, bool retry)
		{
			m_QueryData.WriteObjectStart();

			m_QueryData.WritePropertyName("shopReq");
			m_QueryData.WriteObjectStart();
			
			Generic_HTTP.PushToken(m_QueryData);
			Generic_HTTP.PushAccuntSeq(m_QueryData);
			
			// itemCode and retry follow the Generic_HTTP fields inside the same shopReq object.
			m_QueryData.WritePropertyName("itemCode");
			m_QueryData.Write(itemCode);

			m_QueryData.WritePropertyName("retry");
			m_QueryData.Write(retry);
			
			m_QueryData.WriteObjectEnd();
			
			m_QueryData.WriteObjectEnd();
		}
	}
}
