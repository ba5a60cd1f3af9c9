/*
 * Response type for /ladder/reward/resource/get; it adds no accessors to NetReciveData.
 */
using UnityEngine;

namespace NetRecive
{
	public class GlobalRankingRoulletResource : NetReciveData
	{
		public GlobalRankingRoulletResource()
		{
		}
	}
}
