/// <summary>
/// Native device bridge: identity, ads, web views, dialogs, and the Kakao, FenretoS and IAP
/// hooks.
/// </summary>
public interface IPlugins
{
    #region function

    /// <summary>
    /// Identity, version, hack check and the Kakao and FenretoS token and client ID getters return
    /// strings; the secret key returns bytes, and every other call returns void.
    /// </summary>
    string GetUUID();

    string GetAppVersion();



    void ShowBanner();



    void HideBanner();


    /// <summary>
    /// The web view is opened with a rectangle and a URL but destroyed by URL alone, so the URL
    /// string is what identifies the view to remove.
    /// </summary>
    void CreateWebView(int x, int y, int width, int height, string url);

    void DestroyWebView(string url);



    /// <summary>
    /// Each button carries an object name and a method name, so the user's choice is reported back
    /// by name rather than through a return value.
    /// </summary>
    void SystemAlertDialog( string title, string message, string okButton, string okReturnObject, string okReturnMethod, string cancelButton, string cancelReturnObject, string cancelReturnMethod );



    byte[] GetSystemSecretKey();



    string checkHack();



    void ShowExitPop(string locale , string zone );



    void InitializeKakao();

    void LoginKakao();

    void LogoutKakao();

    string GetKakaoAccessToken();

    void LocalUserKakao();

    void FriendsKakao();

    void SendMessageKakao(string msg, string friendID);

    string GetKakaoClientID();

    void UnregisterKakao();

    void GuestLoginKakao();



    void SendPaymentInfoKakao(StorePayData payData);



    /// <summary>
    /// The IAP calls share the token and account sequence pair, and SendPresentIAP adds the
    /// receiver's account sequence.
    /// </summary>
    void InitializeIAP(long token, long accountSeq, string cryptoKey, string initialVector);

    void PurchaseIAP(long token, long accountSeq, string itemId);

    void SendPresentIAP(long token, long accountSeq, string itemId, long receiverAccountSeq);



    void InitializeFenretoS();

    void LoginFenretoS();

    void LogoutFenretoS();

    void LocalUserFenretoS();

    string GetFenretoSAccessToken();

    string GetFenretoSClientID();

    void AppFriendsFenretoS();

    void NoneAppFriendsFenretoS();

    /// <summary>
    /// The FenretoS message, invite and purchase calls use the same parameter types that
    /// ISocialPlatform and IBillingPlatform declare.
    /// </summary>
    void SendMessageFenretoS(SocialPlatformData.SendMessageData param);

    void InviteFriendFenretoS(SocialPlatformData.InviteFriendData data);

    void UnregisterFenretoS();

    void InitializeIAPFenretoS();

    void PurchaseFenretoS(BillingPlatformData.PurchaseData param);

    void PurchaseSendPresentFenretoS(BillingPlatformData.PurchaseSendPresentData param);

    /// <summary>
    /// Unlike ISocialPlatform.SendGameScore, this call takes no response handle.
    /// </summary>
    void SendGameScore(long score);

    #endregion
} // end interface IPlugins
