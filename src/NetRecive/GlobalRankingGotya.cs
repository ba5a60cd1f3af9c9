/*
 * A receive type with a single-member eType enum and no fields of its own.
 */
using UnityEngine;

namespace NetRecive
{
	public class GlobalRankingGotya : NetReciveData
	{
		public enum eType
		{
			Count = 0,
		}
		
		public GlobalRankingGotya()
		{
		}

		
	}
}
