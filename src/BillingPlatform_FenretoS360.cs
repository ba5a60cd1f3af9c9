using UnityEngine;

public class BillingPlatform_FenretoS360 : BillingPlatform
{
	public BillingPlatform_FenretoS360()
	{
		
	}
	
	public override void Initialize( ResponseHandle.Handle handle, BillingPlatformData.InitializeData param )
	{
		base.Initialize(handle, param);
		
		//IAP
		Plugins.InitializeIAPFenretoS();
	}
	
	public override void Purchase( ResponseHandle.Handle handle, BillingPlatformData.PurchaseData param )
	{
		// The whole data object goes to the plugin. Its FenretoS360 fields exist only when
		// BillingPlatformFactory_FenretoS360 built it.
		base.Purchase(handle, param);
		
		//IAP
		Plugins.PurchaseFenretoS(param);
	}

	public override void PurchaseSendPresent( ResponseHandle.Handle handle, BillingPlatformData.PurchaseSendPresentData param )
	{
		base.PurchaseSendPresent(handle, param);
		
		//IAP
		Plugins.PurchaseSendPresentFenretoS(param);
	}

}
