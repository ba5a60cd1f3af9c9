/*
 * Runs the gift screen: showing it sets up the shared menus, runs the gift-stage notify popups,
 * then fetches the gift list from the server and builds it in the rank viewport. Each server call
 * follows the same pattern: show a loading overlay, dispatch the command inside a coroutine, read
 * its result, release the command and the overlay, then branch on success. Accepting all gifts
 * sends at most 50 present sequence numbers. On success, exactly that many entries are removed
 * from the list, a completion popup is shown, and user info is fetched again so money and tire
 * values stay current. presentCount carries the number of entries sent from the request to the
 * completion handler.
 */
using UnityEngine;
using System.Collections;

public class Generic_Gift : MonoBehaviour {
	/// <summary>
	/// None of these references is set in this class. Visible dereferences viewPortRank even when
	/// hiding, and the others only when showing.
	/// </summary>
	[HideInInspector]		public ViewPortCar viewPortCar = null;
	[HideInInspector]		public ViewPortRank viewPortRank = null;
	[HideInInspector]		public TitleMenu titleMenu = null;
	[HideInInspector]		public MoneyInfo moneyInfo = null;
	[HideInInspector]		public TireBoard tireBoard = null;
	[HideInInspector]		public MainMenu mainMenu = null;

    public UIButton allOkButton = null;
    public UILabel KeepTireTime_Label = null;
    
    /// <summary>
    /// Number of sequence numbers in the most recent accept-all request, which is how many entries
    /// RecvAllGiftCompleteServer later removes.
    /// </summary>
    private int presentCount = 0;
    private int iPresentCount = 0;

    void Start() {

	}

	public void Visible(bool flag) {

		// Notify popups run first, before the screen object and its panels are activated.
		if(flag) {
		    NotifyPopupManager.instance.Execute(NotifyPopupDatabase.eStageType.Gift);
		}

		NGUITools.SetActive(gameObject, flag);

		// The rank viewport follows flag in both directions, but the panels below are only
		// configured on show and are not hidden here on hide.
		NGUITools.SetActive(viewPortRank.gameObject, flag);

		if(flag) {
			NGUITools.SetActive(titleMenu.gameObject, flag);
			titleMenu.title = "Recive";
			titleMenu.comment = "EmptyKey";
			titleMenu.clockSprite.enabled = false;
			
			NGUITools.SetActive(tireBoard.gameObject, false);
			NGUITools.SetActive(viewPortCar.gameObject, flag);
			viewPortCar.Init(ViewPortCar.eUseViewPort.Gift);

			moneyInfo.Init(flag);
			moneyInfo.myMoney = CRSystem.instance.myMoney;
			moneyInfo.VisibleTrophy(0f);

            mainMenu.VisibleOptionButton(false);
            // The accept-all button stays disabled until the gift list has arrived and is known to
            // be non-empty.
            allOkButton.isEnabled = false;

            StartCoroutine(ReciveGiftListAndCreate());
		} else {

		}
	}
	private IEnumerator ReciveGiftListAndCreate() {
        Loading.Create(string.Empty);

		ODGiftListCommand command = OANetCommand.MakeInstance<ODGiftListCommand>();
		command.Init();

        yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync( command));

		ResponseResult result = command.responseResult;
		// The result is read before DestroyInstance, because the command is not used after it is
		// released.
		command.DestroyInstance();

        Loading.ReleaseObject();

        if (result.isSuccess) {

			// On success the parsed list is taken from the shared receive cache by key instead of
			// from the command.
			HTTP_GetGiftList giftList = (HTTP_GetGiftList)HTTP_Recv.instance.GetRecvData("HTTP_GetGiftList");

			if (giftList != null) {
                Debug.Log("giftList Count : " + giftList.presentsCount);
				viewPortRank.rankManager.CreateGift(giftList);
            }

            // A missing list or presentsCount of 0 keeps the button disabled. A count of 3 enables
            // it.
            if (giftList != null && giftList.presentsCount > 0) {
                allOkButton.isEnabled = true;
            } else {
                allOkButton.isEnabled = false;
            }
																									        
            viewPortCar.mainMenu.GiftIconVisible();

        } else {
            // On failure no list is built and the reboot popup is shown.
            RebootApplicationPopup.Create();
        }
    }

    /// <summary>
    /// For example, giftCount 73 sends indices 0–49 with presentCount 50, leaving 23 for a later
    /// press. giftCount 12 sends all 12, and giftCount 0 sends an empty array.
    /// </summary>
    public void OnAllRecvGift() {
        Debug.Log("[OnAllRecvGift]");
        // Reset here so the count describes only this request.
        presentCount = 0;
        if(viewPortRank.rankManager.giftCount >= 50) {
            long[] presentSequenceArray = new long[50];
            for (int i = 0; i < presentSequenceArray.Length; i++) {
                if (presentCount >= 50) {
                    break;
                }

                presentSequenceArray[i] = viewPortRank.rankManager.presentSeq(i);
                presentCount++;
            }

            StartCoroutine(ReqeustReciveAllGift(presentSequenceArray));

        } else {
            long[] presentSequenceArray = new long[viewPortRank.rankManager.giftCount];
            for (int i = 0; i < viewPortRank.rankManager.giftCount; i++) {

                presentSequenceArray[i] = viewPortRank.rankManager.presentSeq(i);
                presentCount++;
            }
            StartCoroutine(ReqeustReciveAllGift(presentSequenceArray));

            
        }

    }
    
    private IEnumerator ReqeustReciveAllGift(long[] PresentSequenceArray) {
        Loading.Create(string.Empty);

        ODReciveAllGiftCommand command = OANetCommand.MakeInstance<ODReciveAllGiftCommand>();
        command.Init(PresentSequenceArray);

        yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));

        ResponseResult result = command.responseResult;
        command.DestroyInstance();

        Loading.ReleaseObject();


        // On failure an error popup shows the server error code and the local list is left
        // unchanged.
        if (result.isSuccess) {
            RecvAllGiftCompleteServer();
        } else {
            PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, result.errorCode);
        }
    }

	public void RecvAllGiftCompleteServer()
	{
        Debug.Log("[Gift::RecvAllGiftCompleteServer]");
		// Removes as many entries as were sent, using the count set in OnAllRecvGift.
		viewPortRank.rankManager.RemoveGiftInfo( presentCount );
        viewPortCar.mainMenu.GiftIconVisible();
		PopUp.Create( PopUp.eStyle.Done , null , string.Empty , string.Empty , "RecvAllGiftComplete");


	    // Once the list is empty, the cached gift response is dropped and the button is disabled.
	    // Otherwise the button stays enabled so the next batch of up to 50 can be sent.
	    if(viewPortRank.rankManager.giftCount == 0) {
            HTTP_Recv.instance.RemoveRecvData("HTTP_GetGiftList");
            allOkButton.isEnabled = false;
        }

        viewPortCar.mainMenu.GiftIconVisible();

        // Runs after the local list is updated, reloading user data into CRSystem.
        StartCoroutine(WaitForGetUserInfo());
		
	}

    private IEnumerator WaitForGetUserInfo() {
        Loading.Create(string.Empty);

        ODGetUserInfoCommand command = OANetCommand.MakeInstance<ODGetUserInfoCommand>();
        command.Init();

        yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));

        ResponseResult result = command.responseResult;
        command.DestroyInstance();

        Loading.ReleaseObject();

        if (result.isSuccess) {
            HTTP_UserInfo userInfo = (HTTP_UserInfo)HTTP_Recv.instance.GetRecvData("HTTP_UserInfo");
            CRSystem.instance.SetUserInfo(userInfo, false);
            // The tire count is copied only when the car viewport reference is set.
            if (viewPortCar != null)
                viewPortCar.tireCount = CRSystem.instance.tireCount;            
        } else {
            RebootApplicationPopup.Create();
        }
    }

}
