/*
 * Stands in for the native plugin when running in the editor. Almost every method does nothing or
 * returns an empty string, so callers get default values instead of Java calls. Three methods do
 * real work. GetAppVersion returns a fixed version, and InitializeKakao immediately tells the
 * Title object that initialization finished. GetSystemSecretKey derives a key locally from the
 * UUID.
 */
using UnityEngine;

public class Plugins_Editor : IPlugins
{
	public Plugins_Editor()
	{
		
	}
	
	public string GetUUID()
	{
	    return string.Empty;
	}

	public string GetAppVersion()
	{
	    // A fixed version string, so code that checks the version gets a value in the editor.
	    return "9.9.9";
	}

	public void ShowBanner()
	{

    }
	
	public void HideBanner()
	{

    }

	public void InitializeKakao()
	{
        // Sends CompletedKakao to the scene object named Title straight away, standing in for the
        // device callback. An object with that name must exist in the scene.
        GameObject.Find("Title").SendMessage("CompletedKakao");
	}
	
	public void LoginKakao()
	{

	}
	
	public void LogoutKakao()
	{
		
	}
	
	public string GetKakaoAccessToken()
	{
		return string.Empty;
	}
	
	public void LocalUserKakao()
	{

	}
	
	public void FriendsKakao()
	{
		
	}
	
	public void SendMessageKakao(string msg, string friendID)
	{
		
	}
	
	public string GetKakaoClientID()
	{
		return string.Empty;
	}
	
	public void UnregisterKakao()
	{
		
	}	
	
	public void GuestLoginKakao()
	{}
	
	public void InitializeIAP(long token, long accountSeq, string cryptoKey, string initialVector)
	{}

	public void PurchaseIAP(long token, long accountSeq, string itemId)
	{}

	public void SendPresentIAP(long token, long accountSeq, string itemId, long receiverAccountSeq)
	{}

	public void CreateWebView(int x, int y, int width, int height, string url)
	{}

	public void DestroyWebView(string url)
	{}	

	public void SendPaymentInfoKakao(StorePayData payData)
	{
	
	}
	
	public void SystemAlertDialog(string title, string message, string okButton, string okReturnObject, string okReturnMethod, string cancelButton, string cancelReturnObject, string cancelReturnMethod)
	{}
	
	public byte[] GetSystemSecretKey()
	{
		// The key is the SHA-1 hash of the UTF-8 bytes of the UUID followed by a fixed suffix. It
		// is always 20 bytes long and is the same for the same UUID.
		string secretKeyString = Plugins.GetUUID() + "SECRET_SALT_PLACEHOLDER";
		
		System.Security.Cryptography.SHA1 sha = System.Security.Cryptography.SHA1.Create();
		
		byte[] secretKey = sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(secretKeyString));

		return secretKey;
	}
	
	public string checkHack()
	{
		return string.Empty;
	}

	public void ShowExitPop (string locale, string zone)
	{
		
	}
	
	public void CheckIOSMemory()
	{
		
	}
	
	public void InitializeFenretoS()
	{
		#pragma warning disable
		Fenreto nmble360 = Fenreto.instance;
		#pragma warning restore

	}	
	
	public void LoginFenretoS()
	{

	}	
	
	public void LogoutFenretoS()
	{

	}	
	
	public string GetFenretoSAccessToken()
	{
		return string.Empty;
	}
		
	public string GetFenretoSClientID()
	{
		return string.Empty;
	}
		
	public void LocalUserFenretoS()
	{
		
	}	
	
	public void AppFriendsFenretoS()
	{
		
	}	
	
	public void NoneAppFriendsFenretoS()
	{
	}

	public void UnregisterFenretoS()
	{
		
	}	
	
	public void InitializeIAPFenretoS()
	{
		
	}	

	public void FriendsFenretoS()
	{

	}

	public void SendMessageFenretoS(SocialPlatformData.SendMessageData param)
	{

	}

	public void PurchaseFenretoS(BillingPlatformData.PurchaseData param)
	{
		
	}

	public void PurchaseSendPresentFenretoS(BillingPlatformData.PurchaseSendPresentData param)
	{

	}	
	
	public void InviteFriendFenretoS(SocialPlatformData.InviteFriendData data)
	{

	}

	public void PurchaseFenretoS(string ProductPrice,
	                               string UserId,
	                               string UserName,
	                               string ProductName,
	                               string test1,
	                               string applicationId)
	{
		
	}

	public void SendGameScore(long score)
	{
	}
}
