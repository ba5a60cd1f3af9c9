/*
 * Builds the POST to /user/car/upgrade for one car; the reply, read by NetRecive.CarUpgrade, gives
 * remaining gold, a skill number and mission ids.
 */
using UnityEngine;

namespace NetQuery
{
	// 11.2.3 차량 업그레이드
	public class CarUpgrade : NetQueryData
	{
	    public CarUpgrade()
        {
			Init("/user/car/upgrade", new NetRecive.CarUpgrade(), NetDispatcher.eHTTPMethodType.POST);
		}
        
		public void Build(long carSequence)
		{
			m_QueryData.WriteObjectStart();
			
			m_QueryData.WritePropertyName("carReq");
			m_QueryData.WriteObjectStart();
			
			Generic_HTTP.PushToken(m_QueryData);
			Generic_HTTP.PushAccuntSeq(m_QueryData);
			
			// The caller's long sequence is sent unchanged under the key carSeq.
			m_QueryData.WritePropertyName("carSeq");
			m_QueryData.Write(carSequence);
			
			m_QueryData.WriteObjectEnd();
			
			m_QueryData.WriteObjectEnd();
		}
	}
}
