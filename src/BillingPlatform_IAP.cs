/*
 * Forwards each request to the IAP calls in Plugins, using the IAP request subtypes made by
 * BillingPlatformFactory_IAP; the base calls first record the handle and command.
 */
using UnityEngine;

public class BillingPlatform_IAP : BillingPlatform
{
	#region contructor

	public BillingPlatform_IAP()
	{

	}
	
	#endregion
	
	#region function

	public override void Initialize( ResponseHandle.Handle handle, BillingPlatformData.InitializeData param )
	{
		base.Initialize(handle, param);

		// param must be InitializeData_IAP; the as cast gives null for any other type.
		BillingPlatformData.InitializeData_IAP initializeParam = param as BillingPlatformData.InitializeData_IAP;
		//IAP
		Plugins.InitializeIAP( initializeParam.token, initializeParam.acountSeq, initializeParam.cryptoKey, initializeParam.initialVector );
	}

	public override void Purchase( ResponseHandle.Handle handle, BillingPlatformData.PurchaseData param )
	{
		base.Purchase(handle, param);

		BillingPlatformData.PurchaseData_IAP purchaseParam = param as BillingPlatformData.PurchaseData_IAP;
		//IAP
		Plugins.PurchaseIAP( purchaseParam.token, purchaseParam.acountSeq, purchaseParam.itemData.itemCode );
	}

	public override void PurchaseSendPresent( ResponseHandle.Handle handle, BillingPlatformData.PurchaseSendPresentData param )
	{
		base.PurchaseSendPresent(handle, param);
		


		BillingPlatformData.PurchaseSendPresent_IAP purchaseParam = param as BillingPlatformData.PurchaseSendPresent_IAP;
		//IAP
		long reciveAcountSeq = long.Parse( purchaseParam.reciveAcountSeq );
		Plugins.SendPresentIAP( purchaseParam.token, purchaseParam.acountSeq, purchaseParam.itemData.itemCode, reciveAcountSeq );
	}

	#endregion
}
