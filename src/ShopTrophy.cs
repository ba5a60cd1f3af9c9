/*
 * Shows in-app trophy packages with localized prices and buys the chosen one, either for the
 * player's own account or as a gift to another account. Create keeps a single live instance,
 * parents the prefab under the object tagged "Popup" and records the receiving account, and Awake
 * fills the count and price labels from inApp_Key. A trophy button opens a Yes/No popup that
 * stores the package's item name in CRSystem.instance.buyId and calls OnBuyOk on confirm. OnBuyOk
 * runs the self-purchase or gift coroutine, and both end in OnExit, which reports Done and
 * destroys the popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShopTrophy : PopupBase
{
    public enum ePriceLabel
    {
        Trophy_1,
        Trophy_2,
        Trophy_3,
        Trophy_4,
        Trophy_5,
        Trophy_6,
        MaxCount,
    }

    /// <summary>
    /// The one live popup: set by Create, cleared by ReleaseObject and exposed through getThis.
    /// </summary>
    static ShopTrophy currentShopTrophy;


    public static ShopTrophy getThis { get { return currentShopTrophy; } }

    public LocalizePool local;
    public GameObject couponButton;

    // 받을 사람 정보
    long reciveAccountSeq;

    /// <summary>
    /// priceLabel and countLabel are indexed by the same index as inApp_Key, so each needs at least
    /// as many entries as inApp_Key.
    /// </summary>
    public UILabel[] priceLabel;
    public UILabel[] countLabel;
    public string[] inApp_Key;


    public static ShopTrophy Create(long accountSeq)
    {
        // Uses a fixed local position of (0, 0, -5) under the popup parent.
        Vector3 pos = new Vector3(0, 0, -5);

        return Create(pos, accountSeq);
    }

    public static ShopTrophy Create(Vector3 popPos)
    {
        // Passing the player's own account makes OnBuyOk take the self-purchase path.
        return Create(popPos, HTTP.instance.accountSeq);
    }

    public static ShopTrophy Create(Vector3 popPos, long accountSeq)
    {
        // Destroys any existing instance first, so opening the shop again replaces the popup
        // rather than stacking a second one.
        ReleaseObject();

        // 모니터를 생성한다.
        GameObject kMonitorPrefab = Instantiate(Resources.Load("UI/Prefabs/ShopTrophyMain")) as GameObject;

        // 최상위 오브젝트를 찾아서 설정한다.
        GameObject kParent = GameObject.FindGameObjectWithTag("Popup");
        // With no object tagged "Popup", the prefab stays at the scene root and popPos is not
        // applied.
        if (kParent != null)
        {
            kMonitorPrefab.transform.parent = kParent.transform;
            kMonitorPrefab.transform.localPosition = popPos;
            kMonitorPrefab.transform.localRotation = Quaternion.identity;
            kMonitorPrefab.transform.localScale = Vector3.one;
        }

        ShopTrophy shopTrophy = kMonitorPrefab.GetComponent<ShopTrophy>();

        currentShopTrophy = shopTrophy;
        currentShopTrophy.reciveAccountSeq = accountSeq;

        return shopTrophy;
    }

    private void Awake()
    {
        string cuurencyLanguage = string.Empty;

        var priceCurrencyType = StorePayDataBase.instance.priceCurrencyType;

        // Each key becomes an item code and then a StorePayData, which gives the trophy count and
        // the price in the store's currency.
        for (int i = 0; i < inApp_Key.Length; i++)
        {
            var itemCode = StorePayDataBase.ConvertItemCode(inApp_Key[i]);
            // An unknown key stops the loop early, so later labels stay unfilled and the coupon
            // button keeps its prefab state.
            if (itemCode == StorePayDataBase.eItemCode.Undefined)
            {
                Debug.LogError("invalid inapp_key value! check StorePayDataBase ItemCode");
                Debug.DebugBreak();

                return;
            }
            StorePayData data = StorePayDataBase.instance.GetDataByItemCode(itemCode);
            countLabel[i].text = " x " + data.trophyCount.ToString();
            string strCode = StorePayDataBase.GetStrCodePriceCurrency(priceCurrencyType);
            cuurencyLanguage = Localization.instance.Get(strCode);

            float price = data.GetPrice(priceCurrencyType);
            // USD puts the localized currency text after the number and every other currency puts
            // it before, e.g. price 1.99 with text C gives "1.99C" for USD and "C1.99" otherwise.
            if (priceCurrencyType == StorePayDataBase.ePriceCurrency.USD)
                priceLabel[i].text = price + cuurencyLanguage;
            else
                priceLabel[i].text = cuurencyLanguage + price;
        }

        // The coupon button is shown only when the coupon billing system is enabled.
        if (Glocalization.instance.system.enableCouponBillingSystem == true)
        {
            NNUtil.SetActive(couponButton, true);
        }
        else
        {
            NNUtil.SetActive(couponButton, false);
        }
    }

    // Use this for initialization
    void Start ()
	{
	}

	// 모니터를 해제한다.
	public static void ReleaseObject()
	{
		if(currentShopTrophy == null)
			return;
        
        // DestroyImmediate removes the old popup at once, before Create instantiates its
        // replacement.
        DestroyImmediate(currentShopTrophy.gameObject);
       
        currentShopTrophy = null;
	}

	void OnExit()
	{
        reciveAccountSeq = 0;

        // Reports Done with no data to whatever is waiting on this popup, then destroys it.
        SendResult(PopupResult.eResultType.Done, null);

        ReleaseObject();
	}

    IEnumerator DoPurchaseAndExit()
    {
        // The loop body runs once, and each break is an early exit that still reaches OnExit.
        while (true)
        {
            Loading.Create(string.Empty);

            var BillingProcessor = global::BillingProcessor.MakeInstance();
            // Buys the item whose name OpenBuyAlertTrophyPopup stored in buyId.
            yield return StartCoroutine(BillingProcessor.PurchaseProcess(CRSystem.instance.buyId));
            var processorResult = BillingProcessor.result;
            BillingProcessor.DestroyInstance();

            Loading.ReleaseObject();

            // On failure the error code is shown in a popup and the coroutine waits for it to be
            // closed before exiting.
            if (processorResult.isSuccess == false)
            {
                // error handle
                var errorData = processorResult.GetResultData<BillingProcessorErrorData>();

                // pop up result
                var popupReciver = ResponseSyncReciver.MakeInstance();
                Vector3 popupPos = transform.localPosition;
                // Moves the error popup 100 units toward the camera so it draws in front of the
                // shop.
                popupPos.z -= 100;
                PopUp.CreateByHandle(popupPos, PopUp.eStyle.Done, popupReciver.responseHandle, "Done", string.Empty, errorData.errorCode);

                yield return StartCoroutine(popupReciver.WaitForRecive());

                popupReciver.DestroyInstance();
                break; // exit
            }

            // After a successful purchase the user info is fetched again so the new trophy count
            // is picked up.
            yield return StartCoroutine(WaitForGetUserInfo());
            break;
        }
        
        OnExit();
    }

    IEnumerator DoPurchaseSendPresentAndExit()
    {
        while (true)
        {
            Loading.Create(string.Empty);

            var BillingProcessor = global::BillingProcessor.MakeInstance();
            // Same flow as the self purchase, except the item is sent as a present to
            // reciveAccountSeq.
            yield return StartCoroutine(BillingProcessor.PurchaseSendPresent(CRSystem.instance.buyId, reciveAccountSeq));
            var processorResult = BillingProcessor.result;
            BillingProcessor.DestroyInstance();

            Loading.ReleaseObject();

            if (processorResult.isSuccess == false)
            {
                // error handle
                var errorData = processorResult.GetResultData<BillingProcessorErrorData>();
                
                var popupReciver = ResponseSyncReciver.MakeInstance();
                Vector3 popupPos = transform.localPosition;
                popupPos.z -= 100;
                PopUp.CreateByHandle(popupPos, PopUp.eStyle.Ok, popupReciver.responseHandle, "Done", string.Empty, errorData.errorCode);

                yield return StartCoroutine(popupReciver.WaitForRecive());
                popupReciver.DestroyInstance();

                break; // exit
            }

            // 성공하면 메시지 보낼건지 팝업을 띄운다.
            var popupSendMessageReciver = ResponseSyncReciver.MakeInstance();

            // The receiver's nickname comes from the current rank list and is shown in a popup
            // asking whether to also send a message.
            CRSystem.RankData rankData = CRSystem.instance.GetRankInfo(CRSystem.instance.currentRankType, reciveAccountSeq);
            PopUp.CreateByHandle(PopUp.eStyle.OkCancel, popupSendMessageReciver.responseHandle, "SendPresentMessageOk", "SendPresentMessageCancel", "SendPresentComplete", rankData.nickname);

            yield return StartCoroutine(popupSendMessageReciver.WaitForRecive());

            var resultData = popupSendMessageReciver.result.GetResultData<PopupResultData>();

            // A message is sent only when the player chose the OK option.
            if (resultData.message == "SendPresentMessageOk")
            {
                SendPresentMessageOk(rankData);
            }

            break;
        }

        Loading.ReleaseObject();
        OnExit();
    }

    void SendPresentMessageOk(CRSystem.RankData targetUser)
    {
        // Nothing is sent when the receiver blocks messages.
        if (targetUser.messagageBlock == false)
        {
            string strMessage = ServerNotifyMsgDataBase.instance.GetRandomMessage(ServerNotifyMsgData.eMsgType.GiftTrophy);

            CRSystem.RankData myInfo = CRSystem.instance.GetMyInfo(CRSystem.instance.currentRankType);

            // The random gift message template gets the sender's nickname at {0}.
            strMessage = string.Format(strMessage, myInfo.nickname);

            // Maps the receiver's game-server user id to a social platform friend, who becomes the
            // gift message's target.
            SocialPlatformData.SocialPlatformFriendData socialFriend = SocialPlatformDataBase.instance.friendDataList.GetAppFriendDataForGameServerID(targetUser.userId);

            SocialPlatformData.SendMessageData messageData = SocialPlatformFactory.instance.CreateSendMessageData(strMessage, socialFriend, SocialPlatformDefines.eSendMessageType.Gift);

            SocialPlatform.instance.SendMessage(null, messageData);
        }
    }

    IEnumerator WaitForGetUserInfo()
    {
        Loading.Create(string.Empty);

        var command = OANetCommand.MakeInstance<ODGetUserInfoCommand>();
        command.Init();

        yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));

        var result = command.responseResult;

        command.DestroyInstance();

        Loading.ReleaseObject();

        // On success the fetched HTTP_UserInfo is applied to CRSystem; on failure the player is
        // offered an app restart.
        if (result.isSuccess == true)
        {
            HTTP_UserInfo userInfo = (HTTP_UserInfo)HTTP_Recv.instance.GetRecvData("HTTP_UserInfo");

            CRSystem.instance.SetUserInfo(userInfo, false);
        }
        else
        {
            RebootApplicationPopup.Create();
        }
    }

    void OnBuyOk()
    {
        if (HTTP.instance.accountSeq == reciveAccountSeq)
        {
            StartCoroutine(DoPurchaseAndExit());
        }
        else
        {
            StartCoroutine(DoPurchaseSendPresentAndExit());
        }
    }

    void OpenBuyAlertTrophyPopup(int index)
    {
        var itemCode = StorePayDataBase.ConvertItemCode(inApp_Key[index]);
        StorePayData data = StorePayDataBase.instance.GetDataByItemCode(itemCode);

        CRSystem.instance.buyId = data.itemName;

        // Reuses the count label text, e.g. " x 10", as the argument of the confirmation message.
        string itemCount = countLabel[index].text;

        Vector3 popupPos = transform.localPosition;
        popupPos.z -= 100;
        // "OnBuyOk" is the method the Yes/No popup calls on this popup's GameObject when the
        // player confirms.
        PopUp.Create(popupPos, PopUp.eStyle.YesNo, currentShopTrophy.gameObject, "OnBuyOk", string.Empty, "TrophyPopupMent", itemCount);
    }

    #region EventTrophy

    /// <summary>
    /// Each button handler passes its fixed package index, 0 to 5, which must stay within
    /// inApp_Key.
    /// </summary>
    void OnTrophy0()
    {
        OpenBuyAlertTrophyPopup(0);
    }

    void OnTrophy1()
    {
        OpenBuyAlertTrophyPopup(1);
    }

    void OnTrophy2()
    {
        OpenBuyAlertTrophyPopup(2);
    }

    void OnTrophy3()
    {
        OpenBuyAlertTrophyPopup(3);
    }

    void OnTrophy4()
    {
        OpenBuyAlertTrophyPopup(4);
    }

    void OnTrophy5()
    {
        OpenBuyAlertTrophyPopup(5);
    }

    #endregion

    void OnCoupon()
    {
        // Opens a web view with the coupon page for the player's game-server user id and then
        // closes the shop.
        GameObject webObj = Instantiate(Resources.Load("UI/Prefabs/WebView")) as GameObject;
        NoticeUrl noticeUrl = webObj.GetComponent<NoticeUrl>();

        string url = Generic_HTTP.CouponUrl(SocialPlatformDataBase.instance.userData.gameServerUserID);

        noticeUrl.Show(url, true);

        OnExit();
    }

    
}
