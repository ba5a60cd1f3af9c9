/*
 * Builds the IAP platform and request objects stamped with the token and account sequence from
 * HTTP.instance, and for initialize also its key and vector.
 */
using UnityEngine;

public class BillingPlatformFactory_IAP : BillingPlatformFactory
{
	public BillingPlatformFactory_IAP()
	{

	}
	
	public override BillingPlatform 							CreatePlatform()
	{
		return new BillingPlatform_IAP();
	}
	
	public override BillingPlatformData.InitializeData 			CreateInitializeData()
	{
		// Values are read when this runs; a later change in HTTP.instance does not reach data
		// already built.
		BillingPlatformData.InitializeData result = new BillingPlatformData.InitializeData_IAP()
		{
			token = HTTP.instance.token,
			acountSeq = HTTP.instance.accountSeq,
			cryptoKey = HTTP.instance.cryptoKey,
			initialVector = HTTP.instance.initialVector,
		};

		return result;
	}

	public override BillingPlatformData.PurchaseData 			CreatePurchaseData( string itemCode )
	{
		BillingPlatformData.PurchaseData result = new BillingPlatformData.PurchaseData_IAP()
		{
			token = HTTP.instance.token,
			acountSeq = HTTP.instance.accountSeq,
			itemData = {
				itemCode = itemCode
			}
		};

		return result;
	}

	public override BillingPlatformData.PurchaseSendPresentData					CreatePurchaseSendPresentData( string itemCode, string targetSequence )
	{
		// The resulting type is the one BillingPlatform_IAP casts to, so present requests for that
		// platform must come from here.
		BillingPlatformData.PurchaseSendPresentData result = new BillingPlatformData.PurchaseSendPresent_IAP()
		{
			token = HTTP.instance.token,
			acountSeq = HTTP.instance.accountSeq,
			reciveAcountSeq = targetSequence,
			itemData = {
				itemCode = itemCode
			},
		};
		
		return result;
	}
}
