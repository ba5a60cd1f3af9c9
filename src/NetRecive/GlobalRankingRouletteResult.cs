/*
 * Exposes the top-level fields of a roulette result response as read-only properties. Each
 * property looks up the key equal to its eType member name. Points and product fields are read as
 * int, while gold, trophies and the result sequence are read as long. Nothing is cached; each get
 * re-reads jsonData.
 */
using UnityEngine;

namespace NetRecive
{
	public class GlobalRankingRouletteResult : NetReciveData
	{
		/// <summary>
		/// No member is given an explicit value. Only the names are used, as keys, so reordering
		/// the members does not change any lookup.
		/// </summary>
		public enum eType
		{
			deductPoint,					// 차감시 포인트
			remainPoint,					// 차감후 잔여 포인트
			remainGoldAmount,			// 차감후 골드량
			remainTrophyCount,			// 차감후 트로피량
			getGold,
			getTrophy,					// 획득 트로피
			rouletteResultSeq,
			productNo,					// 상품번호
			productType,					// 상품종류
			Count
		}

		public GlobalRankingRouletteResult()
		{
		}

		public int deductPoint {
			get {
				return jsonData.GetInt(eType.deductPoint.ToString());
			}
		}

		public int remainPoint {
			get {
				return jsonData.GetInt(eType.remainPoint.ToString());
			}
		}

		public long remainGoldAmount {
			get {
				return jsonData.GetLong(eType.remainGoldAmount.ToString());
			}
		}

		public long remainTrophyCount {
			get {
				return jsonData.GetLong(eType.remainTrophyCount.ToString());
			}
		}

		public long getGold {
			get {
				return jsonData.GetLong(eType.getGold.ToString());
			}
		}

		public long getTrophy {
			get {
				return jsonData.GetLong(eType.getTrophy.ToString());
			}
		}

		public long rouletteResultSeq {
			get {
				return jsonData.GetLong(eType.rouletteResultSeq.ToString());
			}
		}

		public int productNo {
			get {
				return jsonData.GetInt(eType.productNo.ToString());
			}
		}

		public int productType {
			get {
				return jsonData.GetInt(eType.productType.ToString());
			}
		}
	}
}
