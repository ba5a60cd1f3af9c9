/*
 * Prepares the POST request to /skill/upgrade. Build writes a skillReq object with the token, the
 * account sequence, the unchanged skill index, the one-based car number and a skillType code
 * chosen from the slot type.
 */
using UnityEngine;

namespace NetQuery
{
	public class SkillUpgrade : NetQueryData
	{
		public SkillUpgrade()
		{
			Init ("/skill/upgrade", new NetRecive.SkillUpgrade(), NetDispatcher.eHTTPMethodType.POST);
		}

		public void Build(int skillIndex, int carIndex, SkillDefines.eSlotType eSlotType)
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
				// Car index 0 is sent as carNo 1, matching the shift used by SkillBuy and
				// SkillEquip.
				m_QueryData.Write(carIndex + 1);
				m_QueryData.WritePropertyName("skillType");
				// Origin slots send "001" and every other slot type sends "002".
				if(eSlotType == SkillDefines.eSlotType.Origin) m_QueryData.Write("001");
				else m_QueryData.Write("002");
				m_QueryData.WriteObjectEnd();
			}
			m_QueryData.WriteObjectEnd();
		}
	}
}
