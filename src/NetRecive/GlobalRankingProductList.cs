/*
 * Reads roulette prize entries from the productList array of a response. Each accessor checks the
 * index with validList, which logs a warning and fails at or beyond the array length, then reads
 * the field whose key is its eType name. The fallbacks are an empty string for text, false for
 * isAgree, -1 for productType and 0 for rouletteResultSeq.
 */
using UnityEngine;

namespace NetRecive
{
	public class GlobalRankingProductList : NetReciveData
	{
		public enum eType
		{
			productList = 0,
			imgUrl,
			productName,
			productGetDate,				// 상품획득일시
			isAgree,					// 개인정보공유답변
			productType,
			rouletteResultSeq,
			Count
		}

		public GlobalRankingProductList()
		{
		}

		public JSONObject[] productList {
			get {
				return jsonData.GetJSONArray(eType.productList.ToString());
			}
		}

		public string imgUrl( int index) {
			if ( validList(index) == false ) {
				return string.Empty;
			}
			return productList[index].GetString(eType.imgUrl.ToString());
		}

		public string productName( int index) {
			if ( validList(index) == false ) {
				return string.Empty;
			}
			return productList[index].GetString(eType.productName.ToString());
		}

		public string productGetDate( int index) {
			if ( validList(index) == false ) {
				return string.Empty;
			}
			return productList[index].GetString(eType.productGetDate.ToString());
		}

		public bool isAgree( int index) {
			if ( validList(index) == false ) {
				return false;
			}
			return productList[index].GetBoolean(eType.isAgree.ToString());
		}

		public int productType( int index) {
			if ( validList(index) == false ) {
				return -1;
			}
			return productList[index].GetInt(eType.productType.ToString());
		}

		/// <summary>
		/// Read as a long, so a sequence value beyond the int range is kept intact.
		/// </summary>
		public long rouletteResultSeq( int index) {
			if ( validList(index) == false ) {
				return 0;
			}
			return productList[index].GetLong(eType.rouletteResultSeq.ToString());
		}

		protected bool validList( int index )
		{
			if ( productList.Length <= index )
			{
				Debug.LogWarning("invelid index");
				return false;
			}
			return true;
		}
	}
}
