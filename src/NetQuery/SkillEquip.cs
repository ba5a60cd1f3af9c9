/*
 * Prepares the POST request to /skill/equip. Build sends the skill, the one-based car number and
 * an equipFlag string inside a skillReq object, together with the session token and account
 * sequence.
 */
using UnityEngine;

namespace NetQuery
{
	public class SkillEquip : NetQueryData
	{
		public SkillEquip()
		{
			Init ("/skill/equip", new NetRecive.SkillEquip(), NetDispatcher.eHTTPMethodType.POST);
		}

		public void Build(int skillIndex, int carIndex, bool isAttach)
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
				m_QueryData.Write(carIndex + 1);
				m_QueryData.WritePropertyName("equipFlag");
				// The flag is sent as the string Y when attaching and N when detaching, not as a
				// JSON boolean.
				if(isAttach) m_QueryData.Write("Y");
				else m_QueryData.Write("N");
				m_QueryData.WriteObjectEnd();
			}
			m_QueryData.WriteObjectEnd();
		}
	}
}
