/*
 * Answers each request at once inside the same call: it records the handle through the base
 * method, builds a success result echoing the request's item code, and passes it to the matching
 * _Response method of BillingPlatform.instance.
 */
using UnityEngine;

public class BillingPlatform_Editor: BillingPlatform
{
	#region function

	public override void Initialize( ResponseHandle.Handle handle, BillingPlatformData.InitializeData param )
	{
		base.Initialize(handle, param);

		ResponseResult result = new ResponseResult();
		// Initialize carries no payload, so null goes in as the result data.
		result.InitSuccess(null);

		BillingPlatform.instance.Initialize_Response( result );
	}
	
	public override void Purchase( ResponseHandle.Handle handle, BillingPlatformData.PurchaseData param )
	{
		base.Purchase(handle, param);
		
		ResponseResult result = new ResponseResult();

		BillingPlatformResponseResult.Purchase responseParam = new BillingPlatformResponseResult.Purchase();
		// Echoing the requested code lets Purchase_Response find the StorePayData for it.
		responseParam.itemData.itemCode = param.itemData.itemCode;

		result.InitSuccess(responseParam);

		BillingPlatform.instance.Purchase_Response( result );
	}
	
	public override void PurchaseSendPresent( ResponseHandle.Handle handle, BillingPlatformData.PurchaseSendPresentData param )
	{
		base.PurchaseSendPresent(handle, param);
		
		ResponseResult result = new ResponseResult();
		
		BillingPlatformResponseResult.PurchaseSendPresent responseParam = new BillingPlatformResponseResult.PurchaseSendPresent();
		responseParam.itemData.itemCode = param.itemData.itemCode;
		responseParam.reciveAcountSeq = param.reciveAcountSeq;
		
		result.InitSuccess(responseParam);
		
		BillingPlatform.instance.PurchaseSendPresent_Response( result );
	}
	#endregion
}
