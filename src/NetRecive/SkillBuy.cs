/*
 * Reads the remaining gold and trophy counts from a skill purchase response. The hasKey properties
 * report through hasData whether each key is present, so a caller can check before reading the
 * long value.
 */
using UnityEngine;

namespace NetRecive
{
	public class SkillBuy : NetReciveData
	{
		public enum eType {
			remainGoldAmount = 0,
			remainTrophyCount,
			MaxCount
		}

		public SkillBuy()
		{
		}

		public bool hasKeyRemainGoldAmount {
			get {
				return hasData( jsonData, eType.remainGoldAmount.ToString());
			}
		}

		public bool hasKeyRemainTrophyCount {
			get {
				return hasData( jsonData, eType.remainTrophyCount.ToString());
			}
		}

		public long remainGoldAmount
		{
			get {
				return jsonData.GetLong( eType.remainGoldAmount.ToString());
			}
		}

		public long remainTrophyCount
		{
			get {
				return jsonData.GetLong( eType.remainTrophyCount.ToString());
			}
		}
	}
}
