/*
 * Builds the FenretoS360 platform and its request objects; initialize data is the plain base type,
 * and the purchase types are the FenretoS360 subtypes with only the item code and target sequence
 * filled.
 */
using UnityEngine;


public class BillingPlatformFactory_FenretoS360 : BillingPlatformFactory
{
	public BillingPlatformFactory_FenretoS360()
	{
		
	}
	
	public override BillingPlatform 							CreatePlatform()
	{
		return new BillingPlatform_FenretoS360();
	}
	
	public override BillingPlatformData.InitializeData 			CreateInitializeData()
	{
		// Plain base data, since Plugins.InitializeIAPFenretoS takes no arguments.
		BillingPlatformData.InitializeData result = new BillingPlatformData.InitializeData()
		{
		};
		
		return result;
	}
	
	public override BillingPlatformData.PurchaseData 			CreatePurchaseData( string itemCode )
	{
		// Declared as the base type but built as the FenretoS360 subtype, whose transaction id
		// stays 0 and whose BillRegistResultData keeps its defaults here.
		BillingPlatformData.PurchaseData result = new BillingPlatformData.FenretoS360.PurchaseData()
		{
			itemData = {
				itemCode = itemCode
			}
		};
		
		return result;
	}

	public override BillingPlatformData.PurchaseSendPresentData					CreatePurchaseSendPresentData( string itemCode, string targetSequence )
	{
		BillingPlatformData.PurchaseSendPresentData result = null;
		
		result = new BillingPlatformData.FenretoS360.PurchaseSendPresentData()
		{
			itemData = {
				itemCode = itemCode
			},
			reciveAcountSeq = targetSequence
		};
		
		return result;
	}
}
