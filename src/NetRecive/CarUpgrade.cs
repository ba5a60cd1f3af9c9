/*
 * Reads the car upgrade reply from the top-level object: a skill number, the remaining gold as
 * long and mission ids as an int array, each looked up by its eType name.
 */
using UnityEngine;

namespace NetRecive
{
	public class CarUpgrade : NetReciveData
    {
        public CarUpgrade()
		{
		}
        
		public enum eType
        {
			missions,
			remainGoldAmt,
			skillNo,
			
			MaxCount
		}
		
		public int skillNo
        {
            get
            {
				return jsonData.GetInt(eType.skillNo.ToString());
			}
		}
		
		public long remainGoldAmt
        {
            get
            {
				return jsonData.GetLong(eType.remainGoldAmt.ToString());
			}
		}
		
		public int[] missions
        {
            get
            {
				return jsonData.GetIntArray(eType.missions.ToString());
			}
		}
	}
}
