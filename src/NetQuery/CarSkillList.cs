/*
 * Posts to /skill/get/list with only the Generic_HTTP token and account fields wrapped in
 * skillReq, and hands the reply to NetRecive.CarSkillList for per-skill lookups.
 */
using UnityEngine;

namespace NetQuery
{
	// 11.2.7 스킬 리스트 요청
	public class CarSkillList : NetQueryData
	{
	    public CarSkillList()
        {
			Init("/skill/get/list", new NetRecive.CarSkillList(), NetDispatcher.eHTTPMethodType.POST);
		}
        
		public void Build()
		{
			m_QueryData.WriteObjectStart();
			
			m_QueryData.WritePropertyName("skillReq");
			m_QueryData.WriteObjectStart();

			Generic_HTTP.PushToken(m_QueryData);
			Generic_HTTP.PushAccuntSeq(m_QueryData);
			
			m_QueryData.WriteObjectEnd();
			
			m_QueryData.WriteObjectEnd();
		}
	}
}
