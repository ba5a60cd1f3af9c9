/*
 * Reads the roulette reply, which holds two arrays: productTypeList, with a roulette type and
 * point deduction per entry, and productList, with per-product details. Each indexed accessor
 * checks its own array through validProductTypeList or validProductList and returns -1 or an empty
 * string past the end.
 */
using UnityEngine;

namespace NetRecive
{
	public class GlobalRankingGotyaInfo : NetReciveData
    {
        public GlobalRankingGotyaInfo()
		{
		}
	
		public enum eType
        {
			productTypeList,
			rouletteType,
			deductPoint,
			productList,
			productNo,
			productName,
			productRouletteType,
			productType,
			imgUrl,
			remainProductCount,

			Count
		}
		
		public JSONObject[] productTypeList
        {
            get
            {
				return jsonData.GetJSONArray(eType.productTypeList.ToString());
			}
		}

		/// <summary>
		/// Returns -1 when index is at or past productTypeList.Length; deductPoint uses the same
		/// guard.
		/// </summary>
		public int rouletteType(int index)
		{
			if (!validProductTypeList(index))
			{
				return -1;
			}

			return productTypeList[index].GetInt(eType.rouletteType.ToString());
		}

		public int deductPoint(int index)
		{
			if (!validProductTypeList(index))
			{
				return -1;
			}

			return productTypeList[index].GetInt(eType.deductPoint.ToString());
		}
		
		// Product List
		public JSONObject[] productList
        {
            get
            {
				return jsonData.GetJSONArray(eType.productList.ToString());
			}
		}
    
		/// <summary>
		/// The product accessors below all guard with validProductList; string fields fall back to
		/// empty and int fields to -1.
		/// </summary>
		public int productNo(int index)
        {
            if (!validProductList(index))
            {
                return -1;
            }

            return productList[index].GetInt(eType.productNo.ToString());
		}

		public string productName(int index)
        {
            if (!validProductList(index))
            {
                return string.Empty;
            }

            return productList[index].GetString(eType.productName.ToString());
		}

		public int productRouletteType(int index)
		{
			if (!validProductList(index))
			{
				return -1;
			}

			return productList[index].GetInt(eType.rouletteType.ToString());
		}

		public int productType(int index)
		{
			if (!validProductList(index))
			{
				return -1;
			}

			return productList[index].GetInt(eType.productType.ToString());
		}

		public string imgUrl(int index)
		{
			if (!validProductList(index))
			{
				return string.Empty;
			}

			return productList[index].GetString(eType.imgUrl.ToString());
		}

		public int remainProductCount(int index)
		{
			if (!validProductList(index))
			{
				return -1;
			}

			// -1 doubles as the out-of-range marker, so a caller cannot tell it from a server
			// value of -1.
			return productList[index].GetInt(eType.remainProductCount.ToString());
		}
		
        /// <summary>
        /// Fetches the array again on every check; for a two-entry list, index 2 logs a warning and
        /// returns false.
        /// </summary>
        protected bool validProductTypeList(int index)
        {
            if (productTypeList.Length <= index)
            {
                Debug.LogWarning("invelid index");
                return false;
            }

            return true;
        }

        protected bool validProductList(int index)
        {
            if (productList.Length <= index)
            {
                Debug.LogWarning("invelid index");
                return false;
            }

            return true;
        }		
	}
}
