/*
 * A static facade that forwards every call unchanged to one lazily created IPlugins
 * implementation. Callers reach device features and the Kakao, FenretoS and billing calls without
 * holding an instance. The void request methods return nothing here; their results come back
 * through the callback methods on the Kakao and FenretoS components.
 */
using UnityEngine;

public class Plugins 
{ 

  static IPlugins mInst = null;

  /// <summary>
  /// Always builds Plugins_Android, because nothing checks the runtime platform. Every forwarder
  /// below reaches that class, in the editor as well.
  /// </summary>
  static IPlugins instance {
    get {
      if(mInst == null){
        mInst = new Plugins_Android();
      }
      return mInst;
    }
  }

  public static string GetUUID() 
  {
    return instance.GetUUID();
  }
  
  public static string GetAppVersion() 
  {
    return instance.GetAppVersion();
  }
  
  
  public static void ShowBanner() 
  {
    instance.ShowBanner();
  }
  
  public static void HideBanner() 
  {
    instance.HideBanner();
  }

  public static void CreateWebView(int x, int y, int width, int height, string url)
  {
    instance.CreateWebView(x, y, width, height, url);
  }
  
  public static void DestroyWebView(string url)
  {
    instance.DestroyWebView(url);
  }

  /// <summary>
  /// The ok and cancel object and method names are passed through untouched; this facade does not
  /// check them.
  /// </summary>
  public static void SystemAlertDialog(
    string title, 
    string message, 
    string okButton, 
    string okReturnObject, 
    string okReturnMethod, 
    string cancelButton, 
    string cancelReturnObject, 
    string cancelReturnMethod){

    instance.SystemAlertDialog( title, 
      message, 
      okButton, 
      okReturnObject, 
      okReturnMethod, 
      cancelButton, 
      cancelReturnObject, 
      cancelReturnMethod);
  }

  public static byte[] GetSystemSecretKey(){
    return instance.GetSystemSecretKey();
  }

  public static string checkHack() {
    return instance.checkHack();
  }
  
  public static void ShowExitPop(string locale, string zone) {
    instance.ShowExitPop(locale, zone);
  }

  public static void InitializeKakao()
  {
    instance.InitializeKakao();
  }

  public static void LoginKakao()
  {
    instance.LoginKakao();
  }

  public static void LogoutKakao()
  {
    instance.LogoutKakao();
  }

  public static string GetKakaoAccessToken()
  {
    return instance.GetKakaoAccessToken();
  }

  public static void LocalUserKakao()
  {
    instance.LocalUserKakao();
  }

  public static void FriendsKakao()
  {
    instance.FriendsKakao();
  }

  public static void SendMessageKakao( string msg, string friendID )
  {
    instance.SendMessageKakao( msg, friendID );
  }

  public static string GetKakaoClientID()
  {
    return instance.GetKakaoClientID();
  }

  public static void UnregisterKakao()
  {
    instance.UnregisterKakao();
  }

  public static void SendPaymentInfoKakao( StorePayData payData )
  {
    instance.SendPaymentInfoKakao( payData );
  }
  
  public static void GuestLoginKakao()
  {
    instance.GuestLoginKakao();
  }

  /// <summary>
  /// The token and account sequence are passed as long values, and the key and vector as strings,
  /// with no checks here.
  /// </summary>
  public static void InitializeIAP( long token, long accountSeq, string cryptoKey, string initialVector )
  {
    instance.InitializeIAP( token, accountSeq, cryptoKey, initialVector );
  }

  public static void PurchaseIAP(long token, long accountSeq, string itemId)
  {
    instance.PurchaseIAP(token, accountSeq, itemId);
  }

  public static void SendPresentIAP(long token, long accountSeq, string itemId, long receiverAccountSeq)
  {
    instance.SendPresentIAP(token, accountSeq, itemId, receiverAccountSeq);
  }
  
  public static void InitializeFenretoS()
  {
    instance.InitializeFenretoS();
  }

  public static void LoginFenretoS(){
    instance.LoginFenretoS();
  }

  public static void LogoutFenretoS()
  {
    instance.LogoutFenretoS();
  }

  public static string GetFenretoSAccessToken()
  {
    return instance.GetFenretoSAccessToken();
  }

  public static string GetFenretoSClientID()
  {
    return instance.GetFenretoSClientID();
  }

  public static void LocalUserFenretoS()
  {
    instance.LocalUserFenretoS();
  }

  public static void AppFriendsFenretoS()
  {
    instance.AppFriendsFenretoS();
  }

  public static void NoneAppFriendsFenretoS()
  {
    instance.NoneAppFriendsFenretoS();
  }

  /// <summary>
  /// The FenretoS message and invite calls take whole data objects, while SendMessageKakao takes
  /// the message and friend ID as separate strings.
  /// </summary>
  public static void SendMessageFenretoS(SocialPlatformData.SendMessageData param)
  {
    instance.SendMessageFenretoS(param);
  }
  
  public static void InviteFriendFenretoS(SocialPlatformData.InviteFriendData data)
  {
    instance.InviteFriendFenretoS(data);
  }

  public static void UnregisterFenretoS()
  {
    instance.UnregisterFenretoS();
  }

  public static void InitializeIAPFenretoS()
  {
    instance.InitializeIAPFenretoS();
  }
  
  public static void PurchaseFenretoS( BillingPlatformData.PurchaseData param )
  {
    instance.PurchaseFenretoS( param );
  }
  
  public static void PurchaseSendPresentFenretoS(BillingPlatformData.PurchaseSendPresentData param)
  {
    instance.PurchaseSendPresentFenretoS( param );
  }

  public static void SendGameScore(long score){
          instance.SendGameScore(score);
  }
}
