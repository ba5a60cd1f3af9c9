/*
 * Base of the billing platforms: a lazily made singleton whose concrete type comes from
 * BillingPlatformFactory. Each request method stores the caller's handle and the current command;
 * subclasses call the base first, then start their platform work. The matching _Response method
 * then records success, hands the result to the stored handle through DispatchResponse, and resets
 * the command to MaxCount, which stands for no request pending.
 */
using UnityEngine;

public class BillingPlatform : IBillingPlatform
{
	public enum eCurrnetRequestCommand
	{
		Command_Initialize = 0,
		Command_Purchase,
		Command_PurchaseSendPresent,

		MaxCount,
	}

	#region static

	protected static BillingPlatform ms_Instance = null;
	public static BillingPlatform instance
	{
		get
		{
			if ( ms_Instance == null )
			{
				// Built once through the factory chosen by the current localization setting; later
				// calls reuse it.
				ms_Instance = BillingPlatformFactory.instance.CreatePlatform();
			}
			return ms_Instance;
		}
	}

	#endregion
	
	#region field

	protected bool									m_IsInitialize;
	/// <summary>
	/// Kept after dispatch, so a response that arrives without a new request goes to the last
	/// handle given.
	/// </summary>
	protected ResponseHandle.Handle					m_CurrentRequestHandle;

	protected eCurrnetRequestCommand				m_eCurrentRequestCommand = eCurrnetRequestCommand.MaxCount;

	#endregion
	
	#region function


	public virtual void Initialize( ResponseHandle.Handle handle, BillingPlatformData.InitializeData param )
	{
		currentRequestCommand = eCurrnetRequestCommand.Command_Initialize;
		m_CurrentRequestHandle = handle;
	}

	public virtual void Purchase( ResponseHandle.Handle handle, BillingPlatformData.PurchaseData param )
	{
		currentRequestCommand = eCurrnetRequestCommand.Command_Purchase;
		m_CurrentRequestHandle = handle;
	}

	public virtual void PurchaseSendPresent( ResponseHandle.Handle handle, BillingPlatformData.PurchaseSendPresentData param )
	{
		currentRequestCommand = eCurrnetRequestCommand.Command_PurchaseSendPresent;
		m_CurrentRequestHandle = handle;
	}


	public virtual void Initialize_Response( ResponseResult result )
	{
		if ( result.isSuccess )
		{
			// Only success sets the flag; a failed initialize leaves it as it was.
			isInitialize = true;
		}
		DispatchResponse(result);

		currentRequestCommand = eCurrnetRequestCommand.MaxCount;
	}

	public virtual void Purchase_Response( ResponseResult result )
	{
		if ( result.isSuccess )
		{
			BillingPlatformResponseResult.Purchase responseData = result.GetResultData< BillingPlatformResponseResult.Purchase >();
			// On success the item code is looked up in StorePayDataBase; payment info goes to
			// SocialPlatform only when that instance is a SocialPlatform_Kakao, and a missing
			// entry is only logged. The handle is called in every case.
			CRSystem.instance.purchased = true;

			StorePayData storePayData = StorePayDataBase.instance.GetData( responseData.itemData.itemCode );
			if ( storePayData == null )
			{
				Debug.LogError( "storePayData not found  : " + responseData.itemData.itemCode );
			}
			else
			{
				SocialPlatform_Kakao skplat = SocialPlatform.instance as SocialPlatform_Kakao;
				if ( skplat != null )
				{
					skplat.SendPaymentInfo(null, storePayData);
				}
			}
		}
		DispatchResponse(result);

		currentRequestCommand = eCurrnetRequestCommand.MaxCount;
	}

	/// <summary>
	/// Same steps as Purchase_Response, reading the PurchaseSendPresent result data instead.
	/// </summary>
	public virtual void PurchaseSendPresent_Response( ResponseResult result )
	{
		if ( result.isSuccess )
		{
			BillingPlatformResponseResult.PurchaseSendPresent responseData = result.GetResultData< BillingPlatformResponseResult.PurchaseSendPresent >();
			CRSystem.instance.purchased = true;
			
			StorePayData storePayData = StorePayDataBase.instance.GetData( responseData.itemData.itemCode );
			if ( storePayData == null )
			{
				Debug.LogError( "storePayData not found  : " + responseData.itemData.itemCode );
			}
			else
			{
				SocialPlatform_Kakao skplat = SocialPlatform.instance as SocialPlatform_Kakao;
				if ( skplat != null )
				{
					skplat.SendPaymentInfo(null, storePayData);
				}
			}
		}
		DispatchResponse(result);
		
		currentRequestCommand = eCurrnetRequestCommand.MaxCount;
	}


	public virtual void DispatchResponse( ResponseResult result )
	{
		// With no handle stored the result is dropped silently.
		if ( m_CurrentRequestHandle == null )
		{
			return;
		}

		m_CurrentRequestHandle( result );
		result = null;
	}

	#endregion

	#region properity
	
	public eCurrnetRequestCommand currentRequestCommand
	{
		get { return m_eCurrentRequestCommand; }
		set { m_eCurrentRequestCommand = value; }
	}
	
	public bool isInitialize
	{
		get { return m_IsInitialize; }
		set { m_IsInitialize = value; }
	}
	
	#endregion
}
