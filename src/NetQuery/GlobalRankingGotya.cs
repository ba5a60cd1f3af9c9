/*
 * A query type whose Build adds nothing to the NetQueryData base.
 */
using UnityEngine;

namespace NetQuery
{
	public class GlobalRankingGotya : NetQueryData
	{
		public GlobalRankingGotya()
		{
		}
		
		public void Build()
		{
		}
	}
}
