/*
 * Exposes the result array of the remaining transaction reply; validResult reports whether an
 * index is below its length and logs a warning otherwise.
 */
using UnityEngine;

namespace NetRecive
{
	public class Packet_BillingRavenRemainTransaction : NetReciveData
    {
        public Packet_BillingRavenRemainTransaction()
		{
		}

		public enum eType
        {
			result = 0,
			Count
		}
    
        public JSONObject[] result
        {
            get
            {
				return jsonData.GetJSONArray(eType.result.ToString());
			}
		}

        protected bool validResult(int index)
        {
            if (result.Length <= index)
            {
                Debug.LogWarning("invelid index");
                return false;
            }

            return true;
        }
	}
}
