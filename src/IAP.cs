/*
 * Receives in-app purchase results as string arguments and turns them into ResponseResult objects
 * for BillingPlatform. A lazily created singleton component that persists across scenes hosts the
 * handlers. Each success handler builds its own success payload. ErrorPurchase either
 * re-initializes the plugin with the HTTP session values for code R_2005, or shows a localized
 * popup and sends a failure to the response method matching
 * BillingPlatform.instance.currentRequestCommand. receiverAccountSeq is the only per-instance
 * state, and only SucceedSendPresent writes it.
 */
using UnityEngine;

public class IAP : MonoBehaviour
{
	private static IAP mInst;
	
	/// <summary>
	/// The first access creates a GameObject named IAP, marks it DontDestroyOnLoad so it survives
	/// scene loads, and attaches this component. Later accesses return the same component.
	/// </summary>
	public static IAP instance 
	{
		get {
			if ( mInst == null ) {
				GameObject g = new GameObject("IAP");
				DontDestroyOnLoad(g);
				mInst = g.AddComponent<IAP>();
			}
			return mInst;
		}
	}
	
	void Start()
	{
	}

	/// <summary>
	/// The argument serves both as the localization key for the popup text and as the code mapped
	/// by _ConvertIAPToBillingPlatform.
	/// </summary>
	void ErrorPurchase( string arg )
	{
		Debug.Log("IAP ErrorPuchase : "+ arg);
		// R_2005 re-runs plugin initialization with the current token, account sequence and crypto
		// values, and sends neither a popup nor a failure response.
		if( arg == "R_2005" )
		{
			Plugins.InitializeIAP( HTTP.instance.token, HTTP.instance.accountSeq, HTTP.instance.cryptoKey , HTTP.instance.initialVector );
		}
		else
		{
			string strMessage = Localization.instance.Get(arg);
			PopUp.Create(
						 PopUp.eStyle.Done,
						 gameObject,
						 string.Empty, string.Empty,
						 strMessage );

			// The pending command decides which response method gets the failure. For any other
			// command value only the popup is shown.
			switch( BillingPlatform.instance.currentRequestCommand )
			{
			case BillingPlatform.eCurrnetRequestCommand.Command_Initialize:
				{
					BillingPlatformResponseResult.InitializeFail responseResult = new BillingPlatformResponseResult.InitializeFail();
					responseResult.errorCode = _ConvertIAPToBillingPlatform( arg );
					ResponseResult result = new ResponseResult();
					result.InitFail( responseResult.errorCode.ToString(), responseResult );
					BillingPlatform.instance.Initialize_Response(result);
				}
				break;

			case BillingPlatform.eCurrnetRequestCommand.Command_Purchase:
				{
					BillingPlatformResponseResult.PurchaseFail responseResult = new BillingPlatformResponseResult.PurchaseFail();
					responseResult.errorCode = _ConvertIAPToBillingPlatform( arg );
					ResponseResult result = new ResponseResult();
					result.InitFail( responseResult.errorCode.ToString(), responseResult );
					BillingPlatform.instance.Purchase_Response(result);
				}
				break;

			case BillingPlatform.eCurrnetRequestCommand.Command_PurchaseSendPresent:
				{
					BillingPlatformResponseResult.PurchaseSendPresentFail responseResult = new BillingPlatformResponseResult.PurchaseSendPresentFail();
					responseResult.errorCode = _ConvertIAPToBillingPlatform( arg );
					ResponseResult result = new ResponseResult();
					result.InitFail( responseResult.errorCode.ToString(), responseResult );
					BillingPlatform.instance.PurchaseSendPresent_Response(result);
				}
				break;
			}
		}
	}

	/// <summary>
	/// Maps plugin error codes to billing error values; any code not listed, and R_2004, gives
	/// BilingPlatform_ER_0000. Several codes share a value: R_1000 and R_1004 give ER_1000, R_1001
	/// and R_1002 give ER_1001, and R_1003 and R_2000 give ER_1002.
	/// </summary>
	protected BillingPlatformDefines.eResponseError _ConvertIAPToBillingPlatform( string arg )
	{
		BillingPlatformDefines.eResponseError retVal = BillingPlatformDefines.eResponseError.BilingPlatform_ER_0000;

		switch( arg )
		{
		case "R_1000":
			retVal = BillingPlatformDefines.eResponseError.BilingPlatform_ER_1000;
			break;
		case "R_1001":
			retVal = BillingPlatformDefines.eResponseError.BilingPlatform_ER_1001;
			break;
		case "R_1002":
			retVal = BillingPlatformDefines.eResponseError.BilingPlatform_ER_1001;
			break;
		case "R_1003":
			retVal = BillingPlatformDefines.eResponseError.BilingPlatform_ER_1002;
			break;
		case "R_1004":
			retVal = BillingPlatformDefines.eResponseError.BilingPlatform_ER_1000;
			break;
		case "R_2000":
			retVal = BillingPlatformDefines.eResponseError.BilingPlatform_ER_1002;
			break;
		case "R_2001":
			retVal = BillingPlatformDefines.eResponseError.BilingPlatform_ER_1003;
			break;
		case "R_2002":
			retVal = BillingPlatformDefines.eResponseError.BilingPlatform_ER_1004;
			break;
		case "R_2003":
			retVal = BillingPlatformDefines.eResponseError.BilingPlatform_ER_1005;
			break;
		case "R_2004":
			retVal = BillingPlatformDefines.eResponseError.BilingPlatform_ER_0000;
			break;
		}

		return retVal;
	}
	
	/// <summary>
	/// The argument is ignored; a success result with a null payload goes to Initialize_Response.
	/// </summary>
	void InitializedIAP( string arg )
	{
		Debug.Log("Succeed to initialize IAP GoogePlay billing.");
		ResponseResult result = new ResponseResult();
		result.InitSuccess( null );
		BillingPlatform.instance.Initialize_Response(result);
	}

	/// <summary>
	/// The whole argument is taken as the purchased item code.
	/// </summary>
	void SucceedPurchase( string arg )
	{
		Debug.Log("IAP.SucceedPurchase : "+ arg);
		ResponseResult result = new ResponseResult();
		BillingPlatformResponseResult.Purchase responseResult = new BillingPlatformResponseResult.Purchase();
		responseResult.itemData.itemCode = arg;
		result.InitSuccess( responseResult );
		BillingPlatform.instance.Purchase_Response(result);
	}

	/// <summary>
	/// The argument is parsed as JSON: itemId becomes the item code, and receiverAccountSeq is
	/// stored in the field and sent as its decimal string, so 1234 is sent as "1234".
	/// </summary>
	void SucceedSendPresent( string arg )
	{
		Debug.Log("IAP.SucceedSendPresent : "+ arg);

		JSONObject purchase = new JSONObject(arg);
		string itemId = purchase.GetString("itemId");
		receiverAccountSeq = purchase.GetLong("receiverAccountSeq");

		ResponseResult result = new ResponseResult();
		BillingPlatformResponseResult.PurchaseSendPresent responseResult = new BillingPlatformResponseResult.PurchaseSendPresent();
		responseResult.itemData.itemCode = itemId;
		responseResult.reciveAcountSeq = receiverAccountSeq.ToString();
		result.InitSuccess( responseResult );
		BillingPlatform.instance.PurchaseSendPresent_Response(result);
	}

	/// <summary>
	/// Holds the receiver from the most recent SucceedSendPresent call.
	/// </summary>
	long receiverAccountSeq;
}
