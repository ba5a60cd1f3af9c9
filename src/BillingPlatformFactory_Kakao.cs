/*
 * Builds the Kakao platform and plain base request objects holding only the item code and target
 * sequence.
 */
using UnityEngine;

public class BillingPlatformFactory_Kakao : BillingPlatformFactory
{
	public override BillingPlatform 						CreatePlatform()
	{
		// BillingPlatform_Kakao only records the handle and command and raises no response itself,
		// so the handle runs only if one of the _Response methods is called.
		return new BillingPlatform_Kakao();
	}

	public override BillingPlatformData.InitializeData 		CreateInitializeData()
	{
		BillingPlatformData.InitializeData result = new BillingPlatformData.InitializeData();

		return result;
	}
	
	public override BillingPlatformData.PurchaseData 		CreatePurchaseData( string itemCode )
	{
		BillingPlatformData.PurchaseData result = null;

		result = new BillingPlatformData.PurchaseData()
		{
			itemData = {
				itemCode = itemCode
			}
		};
		
		return result;
	}
	
	public override BillingPlatformData.PurchaseSendPresentData				CreatePurchaseSendPresentData( string itemCode, string targetSequence )
	{
		BillingPlatformData.PurchaseSendPresentData result = null;
		
		result = new BillingPlatformData.PurchaseSendPresentData()
		{
			itemData = {
				itemCode = itemCode
			},
			reciveAcountSeq = targetSequence
		};
		
		return result;
	}

}
