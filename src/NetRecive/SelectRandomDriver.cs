/*
 * Response type for the random character selection; it adds no field accessors beyond
 * NetReciveData.
 */
using UnityEngine;

namespace NetRecive
{
	public class SelectRandomDriver : NetReciveData
	{
		public enum eType
		{
			MaxCount,
		}


		public SelectRandomDriver()
		{
		}
	}
}
