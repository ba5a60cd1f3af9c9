/*
 * Cancel reply reader that adds no keys or accessors to NetReciveData.
 */
using UnityEngine;

namespace NetRecive
{
	public class Packet_BillingRavenCancel : NetReciveData
    {
        public Packet_BillingRavenCancel()
		{
		}
        
		public enum eType
        {
			Count = 0
		}
	}
}
