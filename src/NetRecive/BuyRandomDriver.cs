/*
 * Reads the random purchase reply from the top-level object: a character number shifted down by
 * one and two gold amounts, each looked up by its eType name.
 */
using UnityEngine;

namespace NetRecive
{
	public class BuyRandomDriver : NetReciveData
    {
        public BuyRandomDriver()
		{
		}
        
		public enum eType
        {
			characterNo,
			remainGoldAmt,
			rebuyGoldAmt,

			MaxCount
		}
	
		public long characterNo
        {
            get
            {
				// Read as int and widened to long after subtracting 1, so a server value of 3
				// yields 2.
				return jsonData.GetInt(eType.characterNo.ToString()) - 1;
			}
		}
		
		public long remainGoldAmt
        {
            get
            {
				return jsonData.GetLong(eType.remainGoldAmt.ToString());
			}
		}
        
		public long rebuyGoldAmt
        {
            get
            {
				return jsonData.GetLong(eType.rebuyGoldAmt.ToString());
			}
		}
	}
}
