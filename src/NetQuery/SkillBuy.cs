/*
 * Prepares the POST request to /skill/buy. Its skillReq body holds the token, the account
 * sequence, the skill number and the car number.
 */
using UnityEngine;

namespace NetQuery
{
	public class SkillBuy : NetQueryData
	{
		public SkillBuy()
		{
			Init ("/skill/buy", new NetRecive.SkillBuy(), NetDispatcher.eHTTPMethodType.POST);
		}

		public void Build(int skillIndex, int carIndex)
		{
			m_QueryData.WriteObjectStart();
			{
				m_QueryData.WritePropertyName("skillReq");
				m_QueryData.WriteObjectStart();
				Generic_HTTP.PushToken(m_QueryData);
				Generic_HTTP.PushAccuntSeq(m_QueryData);
				m_QueryData.WritePropertyName("skillNo");
				m_QueryData.Write(skillIndex);
				m_QueryData.WritePropertyName("carNo");
				// Only the car index is shifted to one-based; the skill index is sent unchanged.
				// For example, Build(4, 0) sends skillNo 4 and carNo 1.
				m_QueryData.Write(carIndex + 1);
				m_QueryData.WriteObjectEnd();
			}
			m_QueryData.WriteObjectEnd();
		}
	}
}
