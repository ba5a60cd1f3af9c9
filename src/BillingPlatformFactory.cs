/*
 * Factory whose static instance is picked once from Glocalization.instance.billingPlatform;
 * subclasses build the matching BillingPlatform and request data, while these base methods return
 * null.
 */
using UnityEngine;

public class BillingPlatformFactory
{
	#region function
	
	protected static BillingPlatformFactory ms_Instance = null;
	public static BillingPlatformFactory instance
	{
		get
		{
			if ( ms_Instance == null )
			{
				BillingPlatformFactory result = null;

				BillingPlatformDefines.eBillingPlatform billingPlatform = Glocalization.instance.billingPlatform;
				// MaxCount matches no case, so result stays null and the check runs again on the
				// next access.
				switch ( billingPlatform )
				{
				case BillingPlatformDefines.eBillingPlatform.IAP :			result = new BillingPlatformFactory_IAP();			break;
				case BillingPlatformDefines.eBillingPlatform.Kakao :		result = new BillingPlatformFactory_Kakao();		break;
				case BillingPlatformDefines.eBillingPlatform.FenretoS360 :	result = new BillingPlatformFactory_FenretoS360();		break;
				case BillingPlatformDefines.eBillingPlatform.EditorMode :	result = new BillingPlatformFactory_Editor();		break;
				case BillingPlatformDefines.eBillingPlatform.CustomMode :	result = new BillingPlatformFactory_Custom();		break;
				}

				// Cached on first access; a later change of the platform setting has no effect.
				ms_Instance = result;
			}

			return ms_Instance;
		}
	}

	//wrapper
	
	public virtual BillingPlatform							CreatePlatform()
	{
		return null;
	}
	
	public virtual BillingPlatformData.InitializeData		CreateInitializeData()
	{
		return null;
	}
	
	public virtual BillingPlatformData.PurchaseData			CreatePurchaseData( string itemCode )
	{
		return null;
	}

	/// <summary>
	/// targetSequence becomes the request's reciveAcountSeq in every shown subclass.
	/// </summary>
	public virtual BillingPlatformData.PurchaseSendPresentData			CreatePurchaseSendPresentData( string itemCode, string targetSequence )
	{
		return null;
	}
	#endregion
}
