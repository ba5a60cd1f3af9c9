/*
 * Response type for skill equipping; its enum holds only MaxCount, and it adds no accessors.
 */
using UnityEngine;

namespace NetRecive
{
	public class SkillEquip : NetReciveData
	{
		public enum eType {
			MaxCount
		}

		public SkillEquip()
		{
		}
	}
}
