/*
 * Builds the editor platform and plain base request objects that carry only the item code and, for
 * presents, the target sequence; no account token is read.
 */
using UnityEngine;

public class BillingPlatformFactory_Editor : BillingPlatformFactory
{
	public override BillingPlatform 						CreatePlatform()
	{
		// BillingPlatform_Editor answers every request at once with a success result.
		return new BillingPlatform_Editor();
	}

	public override BillingPlatformData.InitializeData 		CreateInitializeData()
	{
		BillingPlatformData.InitializeData result = new BillingPlatformData.InitializeData();

		return result;
	}
	
	public override BillingPlatformData.PurchaseData 		CreatePurchaseData( string itemCode )
	{
		BillingPlatformData.PurchaseData result = null;

		// The nested initializer sets the code on the PurchaseItemData the constructor already
		// created.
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
