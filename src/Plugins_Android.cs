/*
 * Bridges the game's plugin interface to a Java object on Android. The constructor looks up a Java
 * class whose name comes from the Glocalization settings, reads that class's static "plugins"
 * field, and keeps the object it finds for the lifetime of this instance. Every member then calls
 * a Java method of that object by name, passing its arguments straight through. Where a value
 * comes back, it is converted to a C# string or byte array. The login and friend calls return
 * nothing here, so their results have to come back from the Java side. The purchase methods build
 * their argument lists from the StorePayDataBase and SocialPlatformDataBase singletons.
 */
using UnityEngine;

public class Plugins_Android : IPlugins
{
	/// <summary>
	/// Java object taken from the player class's static field. Every call below goes through it, so
	/// that field must already hold an object when the constructor runs.
	/// </summary>
	private AndroidJavaObject	mActivity;
	
	public Plugins_Android()
	{
		AndroidJavaClass playerClass = new AndroidJavaClass(Glocalization.instance.androidUnityPlayerClass);
		
		mActivity = playerClass.GetStatic<AndroidJavaObject>("plugins");
			
		// Only the object read from the static field is kept, so the class handle is released
		// right away.
		playerClass.Dispose();
	}

	~Plugins_Android()
	{
		// Releases the Java reference when the garbage collector finalizes this instance.
		mActivity.Dispose();
	}
					
	public string GetUUID()
	{
		// Call<string> converts the Java return value to a C# string.
		return mActivity.Call<string>("getUUID");
	}
	
	public string GetAppVersion()
	{
		return mActivity.Call<string>("getAppVersion");
	}
	
	public void ShowBanner()
	{
		mActivity.Call("showBanner");
	}
		
	public void HideBanner()
	{
		mActivity.Call("hideBanner");
	}
	
	public void InitializeKakao()
	{
		mActivity.Call("initializeKakao");
	}
	
	public void LoginKakao()
	{
		mActivity.Call("loginKakao");
	}
	
	public void LogoutKakao()
	{
		mActivity.Call("logoutKakao");
	}
	
	public string GetKakaoAccessToken()
	{
		return mActivity.Call<string>("getKakaoAccessToken");
	}
	
	public void LocalUserKakao()
	{
		mActivity.Call("localUserKakao");
	}
	
	public void FriendsKakao()
	{
		mActivity.Call("friendsKakao");
	}
	
	public void SendMessageKakao(string msg, string friendID)
	{
		mActivity.Call("sendMessageKakao", msg, friendID);
	}
	
	public string GetKakaoClientID()
	{
		return mActivity.Call<string>("getKakaoClientID");
	}	
	
	public void UnregisterKakao()
	{
		mActivity.Call("unregisterKakao");
	}
	
	/// <summary>
	/// Has no Java counterpart in this class and does nothing.
	/// </summary>
	public void GuestLoginKakao()
	{
		
	}	
	
	public void InitializeIAP(long token, long accountSeq, string cryptoKey, string initialVector)
	{
		mActivity.Call("initializeIAP", token, accountSeq, cryptoKey, initialVector);
	}	

	public void PurchaseIAP(long token, long accountSeq, string itemId)
	{
		mActivity.Call("purchaseIAP", token, accountSeq, itemId);
	}	

	public void SendPresentIAP(long token, long accountSeq, string itemId, long receiverAccountSeq)
	{
		mActivity.Call("sendPresentIAP", token, accountSeq, itemId, receiverAccountSeq);
	}

	public void CreateWebView(int x, int y, int width, int height, string url)
	{
		mActivity.Call("createWebView", x, y, width, height, url);
	}
	
	public void DestroyWebView(string url)
	{
		mActivity.Call("destroyWebView", url);
	}
	
	public void SystemAlertDialog(string title, string message, string okButton, string okReturnObject, string okReturnMethod, string cancelButton, string cancelReturnObject, string cancelReturnMethod)
	{
		mActivity.Call("systemAlertDialog", title, message, okButton, okReturnObject, okReturnMethod, cancelButton, cancelReturnObject, cancelReturnMethod);
	}
		
	public byte[] GetSystemSecretKey()
	{
		// Call<byte[]> needs the Java method to return a byte array so it can convert it.
		return mActivity.Call<byte[]>("getSystemSecretKey");
	}
	
	public string checkHack()
	{
		return mActivity.Call<string>("checkHack");
	}
		
	public void SendPaymentInfoKakao(StorePayData payData)
	{
		// The price and the currency name both come from the store's current currency type, so the
		// amount and the unit sent always agree. The first Java argument is a fixed store name
		// string.
		StorePayDataBase.ePriceCurrency CurrencyType = StorePayDataBase.instance.priceCurrencyType;
		float price = payData.GetPrice(CurrencyType);
		
		// The currency is sent as the enum member's name through ToString.
		mActivity.Call("sendPaymentInfoKakao", "google", price, CurrencyType.ToString());		
	}

	public void ShowExitPop(string locale, string zone)
	{
		mActivity.Call("showExitPop", locale, zone);
	}
	
	public void checkIOSMemory()
	{
		
	}

	public void InitializeFenretoS()
	{
		mActivity.Call("InitializeFenretoS");
	}	

	public void LoginFenretoS()
	{
		// The Java method names for the FenretoS calls differ from the C# names (Login, Logout,
		// LocalUser, AppFriendList, NoneAppFriendList, unregister). A rename on either side has to
		// be matched here.
		mActivity.Call("Login");
	}	

	public void LogoutFenretoS()
	{
		mActivity.Call("Logout");
	}	
	
	public void LocalUserFenretoS()
	{
		mActivity.Call("LocalUser");
	}	
	
	public string GetFenretoSAccessToken()
	{
		return mActivity.Call<string>("GetFenretoSAccessToken");
	}
		
	public string GetFenretoSClientID()
	{
		return mActivity.Call<string>("GetFenretoSClientID");
	}
		
	public void AppFriendsFenretoS()
	{
		mActivity.Call("AppFriendList");
	}	

	public void NoneAppFriendsFenretoS()
	{
		mActivity.Call("NoneAppFriendList");
	}

	public void SendMessageFenretoS(SocialPlatformData.SendMessageData param)
	{
		// Sends the friend's userID, the text and the message type as three separate arguments.
		mActivity.Call("SendMessage", param.friendInfo.userID, param.message, param.messageType);
	}

	public void SendGameScore(long score)
	{
		mActivity.Call("SendGameScore", score);
	}
				
	public void InviteFriendFenretoS(SocialPlatformData.InviteFriendData data)
	{
		// The invite's friendInfo must be the FenretoS360 NoneAppFriendData type, because both
		// userID and phoneNumber are read from this cast result.
		SocialPlatformData.FenretoS360.NoneAppFriendData friend = data.friendInfo as SocialPlatformData.FenretoS360.NoneAppFriendData;
		
		mActivity.Call("InviteFriend", friend.userID.ToString(),  friend.phoneNumber.ToString(), data.message);
		Debug.Log("Plugins_Android.cs call InviteFriendFenretoS() userID"+ friend.userID.ToString());
		Debug.Log("Plugins_Android.cs call InviteFriendFenretoS() phoneNumber "+ friend.phoneNumber.ToString());
	}
	
	public void UnregisterFenretoS()
	{
		mActivity.Call("unregister");
	}	

	public void InitializeIAPFenretoS()
	{
		mActivity.Call("InitializeIAP");
	}	

	public void PurchaseFenretoS(BillingPlatformData.PurchaseData param)
	{

		// The as-cast expects the FenretoS360 subtype, whose itemData, billRegistResultData and
		// transactionID fill most of the Java arguments.
		BillingPlatformData.FenretoS360.PurchaseData FenretoSPurchaseData = param as BillingPlatformData.FenretoS360.PurchaseData;

		StorePayData payData = StorePayDataBase.instance.GetData(FenretoSPurchaseData.itemData.itemCode);
		// The price is looked up by item code in the current currency. It is then sent multiplied
		// by 100 as text, so 2.5 becomes "250".
		float price = payData.GetPrice(StorePayDataBase.instance.priceCurrencyType);

		// The argument order must match the Java Purchase method: item code, item name, scaled
		// price, app name, nickname, rate, user ID, app ID, notify URL, transaction ID.
		mActivity.Call("Purchase", 
		               FenretoSPurchaseData.itemData.itemCode,
		               payData.itemName,
		               (price*100.0f).ToString(),
		               FenretoSPurchaseData.billRegistResultData.appName,
		               SocialPlatformDataBase.instance.userData.nickName,
		               FenretoSPurchaseData.billRegistResultData.rate.ToString(),
		               SocialPlatformDataBase.instance.userData.userID,
		               FenretoSPurchaseData.billRegistResultData.appID,
		               FenretoSPurchaseData.billRegistResultData.notifyURL,
		               FenretoSPurchaseData.transactionID.ToString());
	}

	public void PurchaseSendPresentFenretoS(BillingPlatformData.PurchaseSendPresentData param)
	{
		BillingPlatformData.FenretoS360.PurchaseSendPresentData nd = param as BillingPlatformData.FenretoS360.PurchaseSendPresentData;
		
		StorePayData payData = StorePayDataBase.instance.GetData(nd.itemData.itemCode);
		float price = payData.GetPrice(StorePayDataBase.instance.priceCurrencyType);
		
		// Uses the same fields as Purchase, but the item code is also repeated as the fourth
		// argument and the receiver account sequence is appended last.
		mActivity.Call("PurchaseSendPresent",
		               nd.itemData.itemCode, 
		               payData.itemName, 
		               (price*100.0f).ToString(), 
		               nd.itemData.itemCode, 
		               nd.billRegistResultData.appName, 
		               SocialPlatformDataBase.instance.userData.nickName, 
		               nd.billRegistResultData.rate.ToString(), 
		               SocialPlatformDataBase.instance.userData.userID,
		               nd.billRegistResultData.appID,
		               nd.billRegistResultData.notifyURL, 
		               nd.transactionID.ToString(), 
		               nd.reciveAcountSeq);
	}
}
