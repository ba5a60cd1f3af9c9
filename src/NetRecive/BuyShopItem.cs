/*
 * Reads the item purchase reply by key from the top-level object with no offset applied; the rebuy
 * amount is read as int while remaining gold is read as long.
 */
using UnityEngine;

namespace NetRecive
{
	public class BuyShopItem : NetReciveData
    {
        public BuyShopItem()
		{
		}
        
		public enum eType
        {
			toolboxItemNo,
			rebuyGoldAmt,
			remainGoldAmt,

			MaxCount
		}
	
		public int toolboxItemNo
        {
            get
            {
				return jsonData.GetInt(eType.toolboxItemNo.ToString());
			}
		}
		
		public int rebuyGoldAmt
        {
            get
            {
				return jsonData.GetInt(eType.rebuyGoldAmt.ToString());
			}
		}

		public long remainGoldAmt
        {
            get
            {
				return jsonData.GetLong(eType.remainGoldAmt.ToString());
			}
		}
	}
}
