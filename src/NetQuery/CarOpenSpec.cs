/*
 * Requests the car list from /service/resource/carlist with a body holding only the Generic_HTTP
 * token and account fields under resourceReq; NetRecive.CarOpenSpec reads the cars array.
 */
using UnityEngine;

namespace NetQuery
{
	// 11.2.5 차량 오픈 정보
	public class CarOpenSpec : NetQueryData
	{
	    public CarOpenSpec()
        {
			Init("/service/resource/carlist", new NetRecive.CarOpenSpec(), NetDispatcher.eHTTPMethodType.POST);
		}
        
		public void Build()
		{
			m_QueryData.WriteObjectStart();
			
			m_QueryData.WritePropertyName("resourceReq");
			m_QueryData.WriteObjectStart();

			Generic_HTTP.PushToken(m_QueryData);
			Generic_HTTP.PushAccuntSeq(m_QueryData);
			
			m_QueryData.WriteObjectEnd();
			
			m_QueryData.WriteObjectEnd();
		}
	}
}
