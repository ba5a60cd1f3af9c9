/*
 * Records the handle and current command through the base methods and starts no platform work, so
 * its handle runs only if a _Response method is called.
 */
using UnityEngine;

public class BillingPlatform_Kakao : BillingPlatform
{
	#region contructor

	public BillingPlatform_Kakao()
	{

	}
	
	#endregion
	
	#region function

	public override void Initialize( ResponseHandle.Handle handle, BillingPlatformData.InitializeData param )
	{
		base.Initialize(handle, param);
	}

	public override void Purchase( ResponseHandle.Handle handle, BillingPlatformData.PurchaseData param )
	{
		base.Purchase(handle, param);
	}

	public override void PurchaseSendPresent( ResponseHandle.Handle handle, BillingPlatformData.PurchaseSendPresentData param )
	{
		base.PurchaseSendPresent(handle, param);

	}
	#endregion
}
