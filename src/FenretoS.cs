/*
 * Receives named string callbacks from the native FenretoS SDK on a persistent GameObject and
 * turns each into a ResponseResult for SocialPlatform or BillingPlatform. The user-info and friend
 * callbacks first parse their JSON argument through the nested wrapper classes and copy the fields
 * into the shared SocialPlatformDataBase records. Only then do they signal success, so response
 * handlers read data that is already filled. Billing failures turn the SDK's error string into a
 * BillingPlatformDefines error code through _ConvertToBillingErrorCode. The app-friend callback
 * clears the shared friend list and the non-app callback only appends to it, so the non-app
 * entries sit behind this round's app friends only when the app-friend reply comes first.
 */
using UnityEngine;
using System.Collections.Generic;

public class FenretoS : MonoBehaviour {
	#region STATIC_VARIABLES
	private static FenretoS mInst		= null;
	#endregion

	#region STATIC_PROPERTIES
	/// <summary>
	/// Lazily creates a persistent "FenretoS" object that receives native callbacks by name; it
	/// must exist before any native call that replies.
	/// </summary>
	public static FenretoS instance {
		get {
			// Unity's overloaded null check makes a destroyed component compare equal to null, so
			// after the object is destroyed the next access builds a fresh one.
			if (mInst == null) {
				Debug.Log("FenretoS.cs FenretoS Make instance");
				// Native code finds its receiver by this GameObject name, so renaming it cuts off
				// every callback routed here.
				GameObject go = new GameObject ("FenretoS");
				DontDestroyOnLoad (go);
				mInst = go.AddComponent<FenretoS> ();
			}
			return mInst;
		}
	}
  #endregion

  #region INITIALIZE_FUNCTION
  // FenretoS 초기화 successful時의 契機(Login successful 状態)
  private void AreadyLogin(string arg) {
    // Reports an initialize success flagged AreadyLogin, which lets the social platform tell an
    // existing session apart from a fresh login (DoLogin below). The arg string is ignored.
    ResponseResult responseResult = new ResponseResult();
    SocialPlatformResponseResult.Initialize initializeResult = new SocialPlatformResponseResult.Initialize(
      SocialPlatformResponseResult.Initialize.eSuccessType.AreadyLogin
    );
    responseResult.InitSuccess(initializeResult);
    SocialPlatform.instance.Initialize_Response(responseResult);
  }

  // FenretoS 초기화 successful時의 契機(Login successful 後)
  private void DoLogin(string arg) {
    Debug.Log("FenretoS.cs DoLogin : " + arg);

    ResponseResult responseResult = new ResponseResult();
    // Same shape as AreadyLogin; only the eSuccessType flag differs.
    SocialPlatformResponseResult.Initialize initializeResult = new SocialPlatformResponseResult.Initialize(
      SocialPlatformResponseResult.Initialize.eSuccessType.DoLogin
    );
    responseResult.InitSuccess(initializeResult);
    SocialPlatform.instance.Initialize_Response(responseResult);
  }

  // FenretoS 초기화 failed때의 契機
  void FailedInitialize(string arg) {
    Debug.Log("FailedInitialize : " + arg);
    ResponseResult responseResult = new ResponseResult();
    // Unlike most failure callbacks in this class, the SDK's argument text is passed on as the
    // failure message instead of an empty string.
    responseResult.InitFail(arg, null);
    SocialPlatform.instance.Initialize_Response(responseResult);
  }
  #endregion

  #region LOGIN_FUNCTION

  // Fenreto Login successful時の契機
  private void SucceedLogin(string arg) {
    Debug.Log("FenretoS.cs SucceedLogin : " + arg);
    ResponseResult responseResult = new ResponseResult();
    // Login success carries no payload; this class fills user details only in SucceedGetUserInfo.
    responseResult.InitSuccess(null);
    SocialPlatform.instance.Login_Response(responseResult);
  }

  // Fenreto Login failed時의 契機
  private void FailedLogin(string arg) {
    ResponseResult responseResult = new ResponseResult();
    // Reports an empty message; arg is neither forwarded nor logged here.
    responseResult.InitFail(string.Empty, null);
    SocialPlatform.instance.Login_Response(responseResult);
  }
  #endregion

  #region USER_INFO_FUNCTION
  // Fenreto user정보 Query successful時의 契機
  private void SucceedGetUserInfo(string arg) {
    Debug.Log("FenretoS.cs SucceedGetUserInfo : " + arg);

    // arg should be a non-empty JSON object. LocalUser logs and pauses the editor on empty input
    // but still goes on to parse it.
    LocalUser localUser = new LocalUser(arg);

    SocialPlatformData.SocialPlatformUserData socialUserData = SocialPlatformDataBase.instance.userData;
    // Reset is called on the shared record first, and then only the four fields below are assigned
    // from the JSON.
    socialUserData.Reset();

    socialUserData.userID = localUser.user_id;
	// The game server ID comes from the key "cn", kept apart from the SDK user ID under "id"; the
	// Kakao receiver uses one ID for both.
	socialUserData.gameServerUserID = localUser.cn;
    socialUserData.nickName = localUser.name;
    socialUserData.profileImageUrl = localUser.profile_image_url;
        
	Debug.Log("FenretoS.cs SucceedGetUserInfo() socialUserData : " + socialUserData.ToString());

	ResponseResult responseResult = new ResponseResult();
	responseResult.InitSuccess(null);
	// Success is signaled only after the shared record is filled, so a handler reading
	// SocialPlatformDataBase.instance.userData sees this user.
	SocialPlatform.instance.GetUserInfo_Response(responseResult);
  }

  // Fenretolocal user failed时의 契機
  private void FailedGetUserInfo(string arg) {
    ResponseResult responseResult = new ResponseResult();
    responseResult.InitFail(string.Empty, null);
    SocialPlatform.instance.GetUserInfo_Response(responseResult);
  }
  #endregion

  #region FRIEND_FUNCTION
  // Fenreto앱 친구 successful時의 契機
  private void SuccessAppFriendList(string arg) {
		Debug.Log("FenretoS.cs SuccessAppFriendList : start");
    // FriendList flattens nested arrays: each "data" array inside "app_friends_info" adds its
    // entries in order. For example, two groups of 3 and 2 friends give 5 FriendInfo objects.
    FriendList appFriendList = new FriendList(arg);

    SocialPlatformData.SocialPlatformFriendDataList friendDataList = SocialPlatformDataBase.instance.friendDataList;
    // This is the only place this class clears the friend list; SuccessNoneAppFriendList appends
    // without clearing.
    friendDataList.Reset();

    for (int i = 0; i < appFriendList.appFriendList.Count; ++i) {
      FriendInfo fenretoSAppFriendData = appFriendList.appFriendList[i];

      SocialPlatformData.FenretoS360.AppFriendData socialAppFriendData = new SocialPlatformData.FenretoS360.AppFriendData();
      socialAppFriendData.userID = fenretoSAppFriendData.user_id;
      socialAppFriendData.gameServerUserID = fenretoSAppFriendData.server_id;
      socialAppFriendData.nickName = fenretoSAppFriendData.nickname;
      socialAppFriendData.profileImageUrl = fenretoSAppFriendData.profile_image_url;
      // The SDK reply gives no device or block flags for app friends, so every entry is marked
      // supported and unblocked.
      socialAppFriendData.isSupportedDevice = true;
      socialAppFriendData.isMessageBlocked = false;

	  // The true flag files the entry among app friends; the non-app callback passes false.
	  friendDataList.AddFriendData(true, socialAppFriendData);
    }

    ResponseResult responseResult = new ResponseResult();
    responseResult.InitSuccess(null);
    SocialPlatform.instance.GetAppFriends_Response(responseResult);
  }

  // Fenreto앱 친구 failed時의 契機
  private void FailAppFriendList(string arg) {
    ResponseResult responseResult = new ResponseResult();
    responseResult.InitFail(string.Empty, null);
    SocialPlatform.instance.GetAppFriends_Response(responseResult);
  }

  // Fenreto앱 미설치 친구 successful時의 契機
  private void SuccessNoneAppFriendList(string arg) {
    // NonAppFriendList reads a flat "data" array. If that array is absent the list stays empty,
    // and this callback still reports success with nothing added.
    NonAppFriendList nonAppFriendList = new NonAppFriendList(arg);

    // No Reset here: these entries are added to whatever the list already holds, which relies on
    // SuccessAppFriendList having cleared it.
    SocialPlatformData.SocialPlatformFriendDataList friendDataList = SocialPlatformDataBase.instance.friendDataList;

    for (int i = 0; i < nonAppFriendList.nonfriendList.Count; ++i) {
      NonFriendInfo fenretoSNonAppFriendData = nonAppFriendList.nonfriendList[i];

      SocialPlatformData.FenretoS360.NoneAppFriendData socialNonAppFriendData = new SocialPlatformData.FenretoS360.NoneAppFriendData();
      socialNonAppFriendData.userID = fenretoSNonAppFriendData.user_id;
      socialNonAppFriendData.nickName = fenretoSNonAppFriendData.nickname;
      // Non-app friends carry a phone number and take their ID from "qid" rather than "id". No
      // avatar is read, so the image URL is set to empty.
      socialNonAppFriendData.phoneNumber = fenretoSNonAppFriendData.phone;
      socialNonAppFriendData.profileImageUrl = string.Empty;
      socialNonAppFriendData.isSupportedDevice = true;
      socialNonAppFriendData.isMessageBlocked = false;

      friendDataList.AddFriendData(false, socialNonAppFriendData);
    }

    ResponseResult responseResult = new ResponseResult();
    responseResult.InitSuccess(null);
    SocialPlatform.instance.GetNoneAppFriends_Response(responseResult);
  }

  // Fenreto앱 미설치 친구 failed時의 契機
  private void FailNoneAppFriendList(string arg) {
    ResponseResult responseResult = new ResponseResult();
    responseResult.InitFail(string.Empty, null);
    SocialPlatform.instance.GetNoneAppFriends_Response(responseResult);
  }
    #endregion

    #region LOGOUT_FUNCTION
    // Fenreto Logout successful時의 契機
    private void SucceedLogout(string arg) {
        Debug.Log("FenretoS.cs SucceedLogout start: " + arg);
        ResponseResult responseResult = new ResponseResult();
        // Logout success is forwarded with no payload and no change to the shared user record in
        // this class.
        responseResult.InitSuccess(null);
        SocialPlatform.instance.Logout_Response(responseResult);
  }

  // Fenreto Logout failed時의 契機
  private void FailedLogout(string arg) {
        ResponseResult responseResult = new ResponseResult();
        responseResult.InitFail(string.Empty, null);
        SocialPlatform.instance.Logout_Response(responseResult);
  }
  #endregion

  #region UNREGISTER_FUNCTION
  // Fenreto회원 탈퇴 successful時의 契機
  private void SuccessUnregister(string arg) {
    Debug.Log("FenretoS.cs SuccessUnregister : " + arg);
    ResponseResult responseResult = new ResponseResult();
    // Unregister success likewise carries no payload; the shared user and friend records are left
    // as they are here.
    responseResult.InitSuccess(null);
    SocialPlatform.instance.Unregister_Response(responseResult);
  }

  // Fenreto회원 탈퇴 failed時의 契機
  private void FailUnregister(string arg) {
    ResponseResult responseResult = new ResponseResult();
    responseResult.InitFail(string.Empty, null);
    SocialPlatform.instance.Unregister_Response(responseResult);
  }
  #endregion

  #region MESSAGE_FUNCTION

  // Fenreto쪽지 send successful時의 契機
  private void SuccessSendMessage(string arg) {
    Debug.Log("FenretoS.cs SuccessSendMessage : " + arg);
    ResponseResult responseResult = new ResponseResult();
    responseResult.InitSuccess(null);
    SocialPlatform.instance.SendMessage_Response(responseResult);
  }

  // Fenreto쪽지 send failed時의 契機
  private void FailSendMessage(string arg) {
    Debug.Log("FenretoS.cs FailSendMessage : " + arg);
    ResponseResult responseResult = new ResponseResult();
    responseResult.InitFail(string.Empty, null);
    SocialPlatform.instance.SendMessage_Response(responseResult);
  }
  #endregion

  #region INVITE_FUNCTION
  // Fenreto초대 send successful時의 契機
  private void SuccessInviteFriend(string arg) {
    Debug.Log("FenretoS.cs SuccessInviteFriend : " + arg);
    // Message and invite results have separate callbacks here, unlike the Kakao receiver, which
    // routes a single callback by the pending command.
    ResponseResult responseResult = new ResponseResult();
    responseResult.InitSuccess(null);
    SocialPlatform.instance.InviteFriend_Response(responseResult);
  }

  // Fenreto초대 send failed時의 契機
  private void FailInviteFriend(string arg) {
    Debug.Log("FenretoS.cs FailInviteFriend : " + arg);
    ResponseResult responseResult = new ResponseResult();
    responseResult.InitFail(string.Empty, null);
    SocialPlatform.instance.InviteFriend_Response(responseResult);
  }
  #endregion


  #region BILLING
  void SuccessInitializedIAP(string arg)
  {
    Debug.Log("FenretoS.cs SuccessInitializedIAP : " + arg);
    
    ResponseResult responseResult = new ResponseResult();
    responseResult.InitSuccess(null);
    // The IAP callbacks report to BillingPlatform rather than SocialPlatform.
    BillingPlatform.instance.Initialize_Response(responseResult);
  }

  void FailInitializedIAP(string arg)
  {
    ResponseResult responseResult = new ResponseResult();
    // Passes the SDK text through as the failure message, as FailedInitialize does.
    responseResult.InitFail(arg, null);
    BillingPlatform.instance.Initialize_Response(responseResult);
  }

  void SuccessPurchase(string arg)
  {
    Debug.Log("FenretoS.cs SuccessPurchase : " + arg);
    // arg should be a JSON object with an "ItemID" key; that value becomes the item code in the
    // Purchase result.
    JSONObject jsonObject = new JSONObject(arg);
    string itemID = jsonObject.GetString("ItemID");

    ResponseResult responseResult = new ResponseResult();
   
    BillingPlatformResponseResult.Purchase result = new BillingPlatformResponseResult.Purchase();
    // This assignment needs the Purchase constructor to create itemData, because it is not set
    // here.
    result.itemData.itemCode = itemID;
    responseResult.InitSuccess( result );

    BillingPlatform.instance.Purchase_Response(responseResult);
  }

  void FailPurchase(string arg)
  {
    Debug.Log("FailPurchase 1");
    BillingPlatformResponseResult.PurchaseFail result = new BillingPlatformResponseResult.PurchaseFail();
    // arg is the raw SDK error string, mapped to an enum before the result is built.
    result.errorCode = _ConvertToBillingErrorCode(arg);
    
    Debug.Log("FailPurchase 2");
    ResponseResult responseResult = new ResponseResult();

    // The failure message is the enum name, e.g. "BilingPlatform_ER_1003" for "PURCHASE_CANCELD",
    // and the PurchaseFail object goes along as the payload.
    responseResult.InitFail(result.errorCode.ToString(), result);

    Debug.Log("FailPurchase 3");
    BillingPlatform.instance.Purchase_Response(responseResult);
    Debug.Log("FailPurchase 4");
  }

  protected BillingPlatformDefines.eResponseError _ConvertToBillingErrorCode(string arg)
  {
    // This default covers any unlisted string, including null. The string switch matches exactly
    // and is case-sensitive, so "purchase_canceld" yields ER_0000.
    BillingPlatformDefines.eResponseError errorCode = BillingPlatformDefines.eResponseError.BilingPlatform_ER_0000;

    switch (arg)
    {
      case "NO_SUPPORTED_API":      // 1000 : The action is not supported by the Fenreto API on the device's environment.
        errorCode = BillingPlatformDefines.eResponseError.BilingPlatform_ER_1000;
        break;

      case "INITIALIZE_FAIL":      // 1001 : The results are returned due to Billing initializing error or failure and action that does not proceed normally. 
        errorCode = BillingPlatformDefines.eResponseError.BilingPlatform_ER_1001;
        break;

      case "PURCHASE_CANCELD":      // 1003 : The purchase was canceled.
        errorCode = BillingPlatformDefines.eResponseError.BilingPlatform_ER_1003;
        break;

      case "NO_SUPPORTED_GOOGLEPLAY":      // 1004 : Implicates GMS(Google Play Store service) is not supported on consumers' devices.
        errorCode = BillingPlatformDefines.eResponseError.BilingPlatform_ER_1004;
        break;

      // This case matches a readable phrase rather than an uppercase token, so the SDK text must
      // agree exactly, spaces and case included.
      case "Payment in progress":      // 2000 : A payment is already in progress.
        errorCode = BillingPlatformDefines.eResponseError.BilingPlatform_ER_2000;
        break;
    }
    return errorCode;
  }

  void SuccessPurchaseSendPresent(string arg)
  {
    Debug.Log("FenretoS.cs SucceedSendPresent : " + arg);

    JSONObject jsonObject = new JSONObject(arg);
    // The receiver's account sequence is read as a string from the key "rcvAcountSeq", spelled
    // exactly as shown.
    string reciveAccountSeq = jsonObject.GetString("rcvAcountSeq");
    string itemCode = jsonObject.GetString("userId");

    ResponseResult responseResult = new ResponseResult();
    BillingPlatformResponseResult.PurchaseSendPresent billingPurchaseSendPresentSuccess = new BillingPlatformResponseResult.PurchaseSendPresent();
    billingPurchaseSendPresentSuccess.itemData.itemCode = itemCode;
    billingPurchaseSendPresentSuccess.reciveAcountSeq = reciveAccountSeq;

    responseResult.InitSuccess(billingPurchaseSendPresentSuccess);

    BillingPlatform.instance.PurchaseSendPresent_Response(responseResult);
  }

  void FailPurchaseSendPresent(string arg)
  {
    BillingPlatformResponseResult.PurchaseSendPresentFail billingPurchaseSendPresentfail = new BillingPlatformResponseResult.PurchaseSendPresentFail();
    billingPurchaseSendPresentfail.errorCode = _ConvertToBillingErrorCode(arg);

    ResponseResult responseResult = new ResponseResult();
    // Uses the same error mapping and message format as FailPurchase, with a
    // PurchaseSendPresentFail payload.
    responseResult.InitFail( billingPurchaseSendPresentfail.errorCode.ToString() , billingPurchaseSendPresentfail );

    BillingPlatform.instance.PurchaseSendPresent_Response(responseResult);
  }

  /// <summary>
  /// A string-argument method on this object, so it can be targeted by name like the callbacks; it
  /// only writes the text to the Unity log.
  /// </summary>
  void UnityLog(string message)
  {
      Debug.Log(message);
  }
  #endregion


  public JSONObject LoadSampleAppFriendList()
  {
    // Resources.Load returns null when no TextAsset exists at this path, and the method then stops
    // here with a warning.
    TextAsset textAsset = Resources.Load("Editor_/DataBase/SocialFriendData", typeof(TextAsset)) as TextAsset;
    if (textAsset == null)
    {
      Debug.LogWarning("Buffer is null");
      return null;
    }

    JSONObject jsonObject = new JSONObject(textAsset.text);
    
    // Turns the parsed JSON back into text and feeds it to the real app-friend callback. The
    // sample therefore resets and fills the shared list and fires GetAppFriends_Response the same
    // way a device reply does.
    SuccessAppFriendList(jsonObject.ToString() );

    return jsonObject;
  }

  #region INFORMATION_CLASS
  [System.Serializable]
  public class LocalUser {
    /// <summary>
    /// Each wrapper class below keeps its parsed JSON and reads fields on demand, so every property
    /// access looks its key up again.
    /// </summary>
    private readonly JSONObject mJson;

    public LocalUser (string jsonString) {
      if (string.IsNullOrEmpty(jsonString)) {
        Debug.LogError("LocalUser jsonString is empty.");
        // Debug.Break only pauses the editor and does not stop this constructor, so the JSONObject
        // is still built from the empty string.
        Debug.Break ();
      }

      this.mJson = new JSONObject(jsonString);
    }

    /// <summary>
    /// user table ID
    /// </summary>
    public string user_id {
      get {
        // Fenreto IDs are read as strings, unlike the Kakao classes, which read a long and
        // convert it.
        return mJson.GetString("id");
      }
    }

    /// <summary>
    /// game server user ID
    /// </summary>
    public string cn {
      get {
        return mJson.GetString ("cn");
      }
    }

    public string name {
      get {
        return mJson.GetString ("name");
      }
    }

    public string profile_image_url {
      get {
        return mJson.GetString("avatar");
      }
    }
    
    // Non-Use
    public string nickname {
      get {
        return mJson.GetString("nick");
      }
    }    
  }

  [System.Serializable]
  public class AppFriendInfo {
    private readonly JSONObject mJson;

    public AppFriendInfo(string jsonString) {
      if (string.IsNullOrEmpty (jsonString)) {
        Debug.LogError("AppFriendInfo jsonString is empty.");
        Debug.Break ();
      }

      this.mJson = new JSONObject(jsonString);
    }

    public string user_id 
    {
      get
      {
        return mJson.GetString ("id");
      }
    }
    public string server_id {
      get {
        return mJson.GetString ("cn");
      }
    }
    public string nickname
    {
      get
      {
        return mJson.GetString("nick");
      }
    }

    public string phone
    {
      get
      {
        return mJson.GetString ("phone");
      }
    }
    public string face 
    {
      get
      {
        return mJson.GetString("avatar");
      }
    }
  }
  
  [System.Serializable]
  public class NoneAppFriendInfo {
    private readonly JSONObject mJson;
    
    public NoneAppFriendInfo(string jsonString) {
      if (string.IsNullOrEmpty(jsonString)) {
        Debug.LogError("NoneAppFriendInfo jsonString is empty.");
        Debug.Break ();
      }
      
      this.mJson = new JSONObject(jsonString);
    }
    
    public string user_id 
    {
      get
      {
        return mJson.GetString("qid");
      }
    }
    public string phone
    {
      get
      {
        return mJson.GetString("phone");
      }
    }
    /// <summary>
    /// This class reads is_invited as a string, while NonFriendInfo reads the same key as a bool.
    /// </summary>
    public string is_invited
    {
      get
      {
        return mJson.GetString("is_invited");
      }
    }
    public string nickname
    {
      get
      {
        return mJson.GetString("nick");
      }
    }
  }
  
  [System.Serializable]
  public class FriendList {
    private readonly JSONObject mJson;
    
    public List<FriendInfo> appFriendList = new List<FriendInfo>();
    
    public FriendList(string jsonString) {
      if (string.IsNullOrEmpty (jsonString)) {
        Debug.LogError("jsonString is empty.");
        Debug.Break ();
      }
      
      this.mJson = new JSONObject(jsonString);
      
      // If "app_friends_info" is absent, appFriendList stays empty. Inner groups without "data"
      // are skipped instead of failing.
      JSONObject[] appFriendsInfos = mJson.GetJSONArray("app_friends_info");
      
      appFriendList.Clear();
      if (appFriendsInfos != null) {
        foreach (JSONObject obj in appFriendsInfos) {
          JSONObject[] appFriendsData = obj.GetJSONArray("data");
          
          if( appFriendsData != null) {
            foreach( JSONObject data in appFriendsData ) {
              appFriendList.Add(new FriendInfo(data));
            }
          }
        }
      }
    }
  }
  
  public class NonAppFriendList {
    private readonly JSONObject mJson;
    
    public List<NonFriendInfo> nonfriendList = new List<NonFriendInfo>();
    
    public NonAppFriendList(string jsonString) {
      if (string.IsNullOrEmpty (jsonString)) {
        Debug.LogError("jsonString is empty.");
        Debug.Break ();
      }
      
      this.mJson = new JSONObject(jsonString);
      
      JSONObject[] nonfriends = mJson.GetJSONArray("data");
      
      nonfriendList.Clear();
      if (nonfriends != null) {
        foreach (JSONObject obj in nonfriends) {
          nonfriendList.Add(new NonFriendInfo(obj));
        }
      }
    }
  }
  
  [System.Serializable]
  public class FriendInfo {
    private readonly JSONObject mJson;
    
    public FriendInfo(JSONObject jsonObject) {
      if (jsonObject == null){
        Debug.LogError("jsonObject is null.");
        Debug.Break();
      }
      
      // Keeps the caller's JSONObject instead of parsing a string, which is how FriendList builds
      // these straight from its array entries.
      this.mJson = jsonObject;
    }
    
    /// <summary>
    /// user objects고유number
    /// </summary>
    public string user_id {
      get {
        return mJson.GetString("id");
      }
    }
    
    public string phone 
    {
      get
      {
        return mJson.GetString ("phone");
      }
    }

    /// <summary>
    /// user 닉네임
    /// </summary>
    public string nickname {
      get {
        return mJson.GetString ("nick");
      }
    }
    
    /// <summary>
    /// user profile Image URL
    /// </summary>
    public string profile_image_url {
      get {
        return mJson.GetString ("avatar");
      }
    }
    
    public string server_id {
      get {
        return mJson.GetString("cn");
      }
    }


  }
  
  [System.Serializable]
  public class NonFriendInfo {
    private readonly JSONObject mJson;
    
    public NonFriendInfo(JSONObject jsonObject) {
      if (jsonObject == null){
        Debug.LogError("jsonObject is null.");
        Debug.Break();
      }
      
      this.mJson = jsonObject;
    }
    
    /// <summary>
    /// user objects고유number
    /// </summary>
    public string user_id {
      get {
        return mJson.GetString("qid");
      }
    }
    
    public string phone
    {
      get
      {
        return mJson.GetString("phone");
      }
    }
    /// <summary>
    /// user 닉네임
    /// </summary>
    public string nickname {
      get {
        return mJson.GetString("nick");
      }
    }
    
    public bool is_invited {
      get {
        // GetBoolean is used here, while NoneAppFriendInfo returns the same key as a string.
        return mJson.GetBoolean("is_invited");
      }
    }
  }

  #endregion
}
