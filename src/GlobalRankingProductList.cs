/*
 * Builds the won-prize list by instantiating one unit prefab per server entry under this object,
 * filling each from the packet by index, and then asking the grid to reposition.
 */
using UnityEngine;

public class GlobalRankingProductList : MonoBehaviour 
{
	public GameObject productUnit;
	public UIGrid gridComponent;

	public void Init(NetRecive.GlobalRankingProductList serverData)
	{
		// With a null list, nothing is created and the grid is not repositioned.
		if (serverData.productList == null)
		{
			return;
		}


		for (int i = 0 ; i < serverData.productList.Length; ++i)
		{
			// At most 30 entries are shown, and any beyond that are skipped.
			if (i >= 30)
				break;

			GameObject o = Instantiate(productUnit) as GameObject;
			Transform tr = o.transform;
			tr.parent = transform;
			tr.localScale = Vector3.one;
			tr.localPosition = new Vector3(0.0f, 0.0f, -100.0f);

			bool isGetProduct = serverData.isAgree(i);
			string productName = serverData.productName(i);
			long rouletteResultSeq = serverData.rouletteResultSeq(i);
			string imgUrl = serverData.imgUrl(i);
			string dateWithTime = serverData.productGetDate(i);
			int productType = serverData.productType(i);

			o.GetComponent<GlobalRankingProductListUnit>().SetUnitItem(productType, isGetProduct ,productName ,imgUrl , rouletteResultSeq , dateWithTime);
		}

		gridComponent.repositionNow = true;
	}
}
