/*
 * Exposes the rewardQuantity integer from the top level of the reward response, using the eType
 * member name as the key.
 */
using UnityEngine;

namespace NetRecive
{
	public class GlobalRankingResult : NetReciveData
	{
		public enum eType
		{
			rewardQuantity = 0,
			Count
		}

		public GlobalRankingResult()
		{
		}

		public int rewardQuantity
		{
			get
			{
				return jsonData.GetInt( eType.rewardQuantity.ToString());
			}
		}
	}
}
