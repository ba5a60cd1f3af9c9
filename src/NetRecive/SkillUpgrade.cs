/*
 * Exposes the skillLevel integer from a skill upgrade response, using the eType member name as the
 * key.
 */
using UnityEngine;

namespace NetRecive
{
	public class SkillUpgrade : NetReciveData
	{
		public enum eType {
			skillLevel = 0,
			MaxCount
		}

		public SkillUpgrade()
		{
		}

		public int skillLevel {
			get {
				return jsonData.GetInt( eType.skillLevel.ToString());
			}
		}
	}
}
