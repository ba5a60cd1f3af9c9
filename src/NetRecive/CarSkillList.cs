/*
 * Reads the skill list reply; every per-index accessor first calls validSkillList and returns a
 * fallback when the index is at or past the end. isEquip and GetSlotType build on equipFlag and
 * skillType to turn raw fields into a bool and a slot enum.
 */
using UnityEngine;

namespace NetRecive
{
	public class CarSkillList : NetReciveData
    {
        public CarSkillList()
		{
		}
        
		public enum eType
        {
			skillList,
			skillNo,
			carNo,
			skillLevel,
			equipFlag,
			skillType,

			Count
		}

        public JSONObject[] skillList
        {
            get
            {
				return jsonData.GetJSONArray(eType.skillList.ToString());
			}
		}
    
		public int skillNo(int index)
        {
            // An index at or past skillList.Length gives -1 here, and likewise in carNo and
            // skillLevel.
            if (!validSkillList(index))
            {
                return -1;
            }

            return skillList[index].GetInt(eType.skillNo.ToString());
		}

		public int carNo(int index)
        {
            if (!validSkillList(index))
            {
                return -1;
            }

            // Subtracts 1 like the other carNo readers, so a server value of 1 becomes 0.
            return skillList[index].GetInt(eType.carNo.ToString()) - 1;
		}
		
		public int skillLevel(int index)
        {
            if (!validSkillList(index))
            {
                return -1;
            }

            return skillList[index].GetInt(eType.skillLevel.ToString());
		}
		
		public string equipFlag(int index)
        {
            if (!validSkillList(index))
            {
                return string.Empty;
            }

            return skillList[index].GetString(eType.equipFlag.ToString());
		}

		public bool isEquip(int index)
		{
			string flag = equipFlag(index);
			if (string.IsNullOrEmpty(flag) == true) 
			{
				return false;
			}
			
			// Only the exact string Y counts as equipped; y, N, an empty flag or an out-of-range
			// index all give false.
			if (flag == "Y")
			{
				return true;
			} 
			
			return false;
		}

		public int skillType(int index)
		{
			if (!validSkillList(index))
			{
				// This fallback is 0, not -1 as in the int accessors above.
				return 0;
			}

			return skillList[index].GetInt(eType.skillType.ToString());
		}

		public SkillDefines.eSlotType GetSlotType(int index)
		{
			// Inside this method eType names the local variable, hiding the nested enum; it starts
			// at MaxCount, which is returned when skillType matches neither equip type.
			SkillDefines.eSlotType eType = SkillDefines.eSlotType.MaxCount;

			int nType = skillType(index);
			if (nType == (int)SkillDefines.eEquipType.Origin)
			{
				eType = SkillDefines.eSlotType.Origin;
			}
			else if (nType == (int)SkillDefines.eEquipType.Addtion)
			{
				eType = SkillDefines.eSlotType.Addtion;
			}

			return eType;
		}
		
        protected bool validSkillList(int index)
        {
            if (skillList.Length <= index)
            {
                Debug.LogWarning("invelid index");
                return false;
            }

            return true;
        }
	}
}
