/*
 * Shows a paged popup of event sale packages and turns a package choice into a purchase. The
 * static Create and ReleaseObject pair keeps at most one instance alive. A click on a page's
 * EventPackage reaches OnSelectPackage, which stores the chosen type and opens a confirmation
 * whose OK calls BuyPackageOk by name. BuyPackageOk then runs a package buy, an S class buy for a
 * fixed car, or a GotYa car start. Each server buy is a coroutine behind a loading indicator that
 * applies the server's remaining balances and resyncs data, or shows a failure popup.
 */
using UnityEngine;
using System.Collections;

public class EventSale : PopupBase
{
    /// <summary>
    /// The single live popup. Create destroys any earlier instance before replacing it, and
    /// ReleaseObject clears this reference so the next Create starts fresh.
    /// </summary>
    static EventSale ms_Instance = null;

    public static EventSale Create(PopupStd.ResultHandle resultHandle)
    {
        // Destroying the old instance first keeps at most one EventSale popup alive, even when
        // Create is called twice in a row.
        ReleaseObject();

        GameObject obj = Instantiate(Resources.Load("UI/Prefabs/EventSale")) as GameObject;

        GameObject root = GameObject.FindGameObjectWithTag("Popup");
        // Without a Popup-tagged root the prefab keeps its own transform at the scene root. With
        // one, it is parented under it, offset by -10 on z, with identity rotation and unit scale.
        if(root != null)
        {
            obj.transform.parent = root.transform;
            obj.transform.localPosition = new Vector3(0f, 0f, -10f);
            obj.transform.localRotation = Quaternion.identity;
            obj.transform.localScale = Vector3.one;
        }

        // The result handler is stored on the component so that OnExit's SendResult can report
        // back to whoever called Create.
        ms_Instance = obj.GetComponent<EventSale>();
        ms_Instance.m_ResultHandle = resultHandle;

        return ms_Instance;
    }
    public static void ReleaseObject()
    {
        if(ms_Instance != null)
        {
            // DestroyImmediate removes the object in the same frame, so a Create that follows at
            // once finds no leftover popup.
            DestroyImmediate(ms_Instance.gameObject);

            ms_Instance = null;
        }
    }

    // Use this for initialization
    void Start() 
    {
        // Needs a scene object named MyCarHouseMain with a MyCarHouseMain component in its
        // children. The cached room and its money display are used later to start purchases and to
        // show updated balances.
        GameObject root = GameObject.Find("MyCarHouseMain");
        myCarRoom = root.GetComponentInChildren<MyCarHouseMain>();
        moneyInfo = myCarRoom.moneyInfo;

        // Both indices start at 0 and every page is hidden, then only page 0 is shown. The arrow
        // handlers then bring in one page at a time.
        page = 0;
        prevPage = 0;

        foreach (GameObject obj in packagePage)
        {
            NGUITools.SetActive(obj, false);
        }
        // packagePage must hold at least one entry, because index 0 is activated with no length
        // check.
        NGUITools.SetActive(packagePage[page], true);
    }

    #region local & public.MyCarHouseMain
    [HideInInspector]
    public MyCarHouseMain myCarRoom;
    [HideInInspector]
    public MoneyInfo moneyInfo;
    #endregion

    #region Pages
    /// <summary>
    /// page is the visible index into packagePage. prevPage is the page being slid out, and the
    /// tween finish callbacks hide it.
    /// </summary>
    public int page;
    public int prevPage;
    /// <summary>
    /// Holds the chosen package between the confirmation popup and BuyPackageOk. The completion
    /// handlers read it again for logging and to find the car.
    /// </summary>
    EventPackage.eSelectType selectPackage;

    public GameObject[] packagePage;       // event package page

    /// <summary>
    /// Called with the clicked object. Objects without an EventPackage component are ignored, and
    /// no popup opens for them.
    /// </summary>
    void OnSelectPackage(GameObject sender)
    {
        EventPackage package = sender.GetComponent<EventPackage>();
        if (package == null)
        {
            return;
        }

        Debug.Log("package.selectPackage : " + package.selectPackage);

        selectPackage = package.selectPackage;
        // The confirmation's OK is wired to the method name BuyPackageOk on this gameObject. The
        // package type's enum name is passed as the popup's text argument.
        PopUp.Create(PopUp.eStyle.OkCancel, gameObject, "BuyPackageOk", string.Empty, selectPackage.ToString());
    }
    #endregion

    #region Buy Business
    /// <summary>
    /// Finds the car by name, sends its index, and sends the class as its enum name, so class S is
    /// sent as "S".
    /// </summary>
    void _BuyCarClassUpPackage(string CarName, CRSystem.eCarClassType ClassType)
    {
        CarDynamicData carData = CarInfoManager.instance.GetCarDataByName(CarName);
        StartCoroutine(WaitForBuyClass(carData.index, ClassType.ToString()));
    }

    /// <summary>
    /// Shows a loading indicator and waits for the buy-class command to finish. It takes the
    /// response, releases the command and removes the indicator, then goes to the success or
    /// failure handler.
    /// </summary>
    IEnumerator WaitForBuyClass(int _Index, string _ClassType)
    {
        Loading.Create();

        ODBuyClassCommand command = OANetCommand.MakeInstance<ODBuyClassCommand>();
        command.Init(_Index, _ClassType);

        yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));

        // responseResult is read before DestroyInstance releases the command. The indicator is
        // then removed before any result popup appears.
        ResponseResult result = command.responseResult;
        command.DestroyInstance();
        Loading.ReleaseObject();

        if (result.isSuccess == true)
        {
            CompleteBuyClassServer();
        }
        else
        {
            FailBuyClassServer(result.errorCode);
        }
    }

    /// <summary>
    /// SVC_5002 and SVC_5015 open a yes/no popup whose Yes calls BuyGoldOk or BuyTrophyOk by name;
    /// both hand off to the room and close this popup. Any other code is shown as text in a Done
    /// popup at label size 24.
    /// </summary>
    void FailBuyClassServer(string errorCode)
    {
        if (errorCode == "SVC_5002")
        {
            PopUp popUp = PopUp.Create(PopUp.eStyle.YesNo, gameObject, "BuyGoldOk", string.Empty, "GoldEmpty");
        }
        else if (errorCode == "SVC_5015")
        {
            PopUp popUp = PopUp.Create(PopUp.eStyle.YesNo, gameObject, "BuyTrophyOk", string.Empty, "TrophyEmpty");
        }
        else
        {
            PopUp popUp = PopUp.Create(PopUp.eStyle.Done, gameObject, string.Empty, string.Empty, errorCode);
            popUp.SetLabelSize(24f, 24f);
        }
    }
    #endregion
    #region Packages
    /// <summary>
    /// The package enum value is sent to the server as its integer.
    /// </summary>
    void _BuyPackage(EventPackage.eSelectType packageIndex)
    {
        StartCoroutine(WaitForBuyPackage((int)packageIndex));
    }

    /// <summary>
    /// Same dispatch sequence as WaitForBuyClass, but it sends only the package index and hands off
    /// to the package success and failure handlers.
    /// </summary>
    IEnumerator WaitForBuyPackage(int _packageIndex)
    {
        Loading.Create();

        ODBuyPackageCommand command = OANetCommand.MakeInstance<ODBuyPackageCommand>();
        command.Init(_packageIndex);

        yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));

        ResponseResult result = command.responseResult;
        command.DestroyInstance();
        Loading.ReleaseObject();

        if (result.isSuccess == true)
        {
            CompleteBuyPackageServer();
        }
        else
        {
            FailBuyPackageServer(result.errorCode);
        }
    }

    /// <summary>
    /// Maps error codes to popups in the same way as FailBuyClassServer, so both purchase paths
    /// react alike when funds run short.
    /// </summary>
    void FailBuyPackageServer(string errorCode)
    {
        if (errorCode == "SVC_5002")
        {
            PopUp popUp = PopUp.Create(PopUp.eStyle.YesNo, gameObject, "BuyGoldOk", string.Empty, "GoldEmpty");
        }
        else if (errorCode == "SVC_5015")
        {
            PopUp popUp = PopUp.Create(PopUp.eStyle.YesNo, gameObject, "BuyTrophyOk", string.Empty, "TrophyEmpty");
        }
        else
        {
            PopUp popUp = PopUp.Create(PopUp.eStyle.Done, gameObject, string.Empty, string.Empty, errorCode);
            popUp.SetLabelSize(24f, 24f);
        }
    }
    #endregion

    #region GotYaPackage
    /// <summary>
    /// No server call is made here. If the car is already owned, a notice is shown and this popup
    /// stays open. Otherwise the room starts the event car flow and this popup closes.
    /// </summary>
    void _BuyGotyaCarPackage(string CarName)
    {
        CarDynamicData carInfo = CarInfoManager.instance.GetCarDataByName(CarName);
        if (_CheckAlreadyHaveGotYaCar(carInfo) == true) return;

        myCarRoom.StartGotYaEventCar(carInfo);
        OnExit();
    }
    #endregion

    #region PopUp.eCallbackFunctions
    /// <summary>
    /// Four package types use the generic package buy, seven buy class S for a fixed car name, and
    /// six start a GotYa car. Any other value only logs a warning and leaves the popup open.
    /// </summary>
    void BuyPackageOk()
    {
        switch (selectPackage)
        {
            case EventPackage.eSelectType.Package1:     /// SPEED CLASS UP
            case EventPackage.eSelectType.Package2:     /// TECHNIQUE CLASS UP
            case EventPackage.eSelectType.Package7:     /// DYNAMIC TIRE
            case EventPackage.eSelectType.Package8:     /// ECOLOGY TIRE
            _BuyPackage(selectPackage);
                break;
            case EventPackage.eSelectType.Package9:
                _BuyCarClassUpPackage("McLaren", CRSystem.eCarClassType.S);
                break;
            case EventPackage.eSelectType.Package10:
                _BuyCarClassUpPackage("Falcon", CRSystem.eCarClassType.S);
                break;
            case EventPackage.eSelectType.Package11:
                _BuyCarClassUpPackage("Choper", CRSystem.eCarClassType.S);
                break;
            case EventPackage.eSelectType.Package12:
                _BuyCarClassUpPackage("Ne88", CRSystem.eCarClassType.S);
                break;
            case EventPackage.eSelectType.Package13:
                _BuyCarClassUpPackage("Mustang", CRSystem.eCarClassType.S);
                break;
            case EventPackage.eSelectType.Package14:
                _BuyCarClassUpPackage("GTR", CRSystem.eCarClassType.S);
                break;
            case EventPackage.eSelectType.Package15:
                _BuyCarClassUpPackage("Hummer", CRSystem.eCarClassType.S);
                break;
            case EventPackage.eSelectType.GotYaCyclone:
                _BuyGotyaCarPackage("Cyclone");
                break;
            case EventPackage.eSelectType.GotYaHurricane:
                _BuyGotyaCarPackage("Hurricane");
                break;
            case EventPackage.eSelectType.GotYaPhoenix:
                _BuyGotyaCarPackage("Phoenix");
                break;
            case EventPackage.eSelectType.GotyaHeavySuricar:
                _BuyGotyaCarPackage("Heavysuricar");
                break;
            case EventPackage.eSelectType.GotYaSuperEmperor:
                _BuyGotyaCarPackage("Superemperor");
                break;
            case EventPackage.eSelectType.GotYaThunder:
                _BuyGotyaCarPackage("Thunder");
                break;
            default:
                Debug.LogWarning("Not SelectPackage");
                break;
        }
    }
    /// <summary>
    /// Reached from the yes/no popup in the failure handlers. The room handles the gold purchase,
    /// and this popup closes.
    /// </summary>
    void BuyGoldOk()
    {
        myCarRoom.BuyGold();
        OnExit();
    }

    /// <summary>
    /// Reached in the same way as BuyGoldOk, but the room handles a trophy purchase.
    /// </summary>
    void BuyTrophyOk()
    {
        myCarRoom.BuyTrophy();
        OnExit();
    }
    #endregion


    #region Helpers
    /// <summary>
    /// Returns true after showing the already-owned notice when the car is owned. Returns false
    /// otherwise, and the caller then goes on with the purchase.
    /// </summary>
    bool _CheckAlreadyHaveGotYaCar(CarDynamicData carInfo)  // return : if already car had.
    {
        if (carInfo.isHaveCar == true)
        {
            PopUp.Show_AlreadyHaveGotYaCar();
            return true;
        }

        return false;
    }
    /// <summary>
    /// Runs after a successful package buy. It shows the completion popup, applies the server's
    /// remaining balance by packageType, logs the amounts spent and left, then syncs data before
    /// closing.
    /// </summary>
    void CompleteBuyPackageServer()
    {
        Loading.ReleaseObject();

        PopUp.Create(PopUp.eStyle.Done, gameObject, string.Empty, string.Empty, "BuyComplete");

        // When no HTTP_BuyPackage data is found, the switch is skipped, so every log amount stays
        // 0 and no sync is requested.
        HTTP_BuyPackage buyPackage = (HTTP_BuyPackage)HTTP_Recv.instance.GetRecvData("HTTP_BuyPackage");

        // log (3 branch)

        long buyTrophyLog = 0;
        long buyGoldLog = 0;
        long afterTrophyLog = 0;
        long afterGoldLog = 0;

        bool SyncCarList = false;
        bool SyncDriver = false;
        bool SyncItemList = false;

        if (buyPackage != null)
        {
            switch (buyPackage.packageType)
            {
                case 1:
                    // The amount spent is the local count minus the server's remaining count; for
                    // example, 500 held and 320 remaining logs 180 spent. Type 1 needs only the
                    // car list refreshed.
                    buyTrophyLog = CRSystem.instance.myTrophy - buyPackage.remainTrophyCnt;
                    afterTrophyLog = buyPackage.remainTrophyCnt;

                    CRSystem.instance.myTrophy = buyPackage.remainTrophyCnt;
                    moneyInfo.myTrophy = buyPackage.remainTrophyCnt;
                    SyncCarList = true;
                    break;
                case 2:
                    // Type 2 charges trophies the same way and asks for both the car list and the
                    // driver list to be resynced.
                    buyTrophyLog = CRSystem.instance.myTrophy - buyPackage.remainTrophyCnt;
                    afterTrophyLog = buyPackage.remainTrophyCnt;

                    CRSystem.instance.myTrophy = buyPackage.remainTrophyCnt;
                    moneyInfo.myTrophy = buyPackage.remainTrophyCnt;
                    SyncCarList = true;
                    SyncDriver = true;
                    break;
                case 3:
                    // Type 3 uses gold, so it derives the gold spent from myMoney and needs no
                    // list sync. Any other packageType leaves every value at 0 and syncs nothing.
                    buyGoldLog = CRSystem.instance.myMoney - buyPackage.remainGoldAmt;
                    afterGoldLog = buyPackage.remainGoldAmt;

                    CRSystem.instance.myMoney = buyPackage.remainGoldAmt;
                    moneyInfo.myMoney = buyPackage.remainGoldAmt;
                    break;
            }
        }

        // selectPackage is logged as its integer. The amounts for the currency not used stay 0.
        Generic_HTTP_Log.PackageBuy((int)selectPackage, buyTrophyLog, buyGoldLog, afterTrophyLog, afterGoldLog);

        StartCoroutine(ServerDataSyncAndExit(SyncCarList, SyncDriver, SyncItemList));
    }

    /// <summary>
    /// Runs each requested sync in a fixed order: car list, then drivers, then items. Each is a
    /// blocking server request behind its own loading indicator. A failed request opens the reboot
    /// popup, but the rest of the sequence still runs and the popup still exits.
    /// </summary>
    IEnumerator ServerDataSyncAndExit(bool SyncCarList, bool SyncDriver, bool SyncItemList)
    {
        if (SyncCarList == true)
        {
            Loading.Create();

            ODCarListCommand command = OANetCommand.MakeInstance<ODCarListCommand>();
            command.Init();

            yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));

            ResponseResult result = command.responseResult;
            command.DestroyInstance();
            Loading.ReleaseObject();


            if (result.isSuccess == true)
            {
                HTTP_GetCarList serverData = (HTTP_GetCarList)HTTP_Recv.instance.GetRecvData("HTTP_GetCarList");
                CarInfoManager.instance.UpdateServerData(serverData);
            }
            else
            {
                RebootApplicationPopup.Create();
            }
        }

        if (SyncDriver == true)
        {
            Loading.Create();

            ODCharacterListCommand command = OANetCommand.MakeInstance<ODCharacterListCommand>();
            command.Init();

            yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));

            ResponseResult result = command.responseResult;
            command.DestroyInstance();
            Loading.ReleaseObject();


            if (result.isSuccess == true)
            {
                HTTP_GetCharacterList serverData = (HTTP_GetCharacterList)HTTP_Recv.instance.GetRecvData("HTTP_GetCharacterList");
                CRSystem.instance.UpdateDriverData(serverData);
            }
            else
            {
                RebootApplicationPopup.Create();
            }
        }

        if (SyncItemList == true)
        {
            Loading.Create();

            ODGetItemListCommand command = OANetCommand.MakeInstance<ODGetItemListCommand>();
            command.Init();

            yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));

            ResponseResult result = command.responseResult;
            command.DestroyInstance();
            Loading.ReleaseObject();

            if (result.isSuccess == true)
            {
                HTTP_GetItemList serverData = (HTTP_GetItemList)HTTP_Recv.instance.GetRecvData("HTTP_GetItemList");
                CRSystem.instance.UpdateItemData(serverData);
            }
            else
            {
                RebootApplicationPopup.Create();
            }
        }



        // The room's car list view is refreshed only after every sync has finished, and only when
        // the car list was requested.
        if (SyncCarList == true)
        {
            myCarRoom.OnUpdateCarDataList();
        }

        OnExit();
    }

    /// <summary>
    /// Applies the remaining trophy count from the HTTP_BuyClass response to both the system and
    /// the money display. It then maps selectPackage back to a car name to update that car.
    /// </summary>
    void CompleteBuyClassServer()
    {
        Loading.ReleaseObject();

        PopUp.Create(PopUp.eStyle.Done, gameObject, string.Empty, string.Empty, "BuyComplete");

        HTTP_BuyClass buyClass = (HTTP_BuyClass)HTTP_Recv.instance.GetRecvData("HTTP_BuyClass");

        long buyTrophyLog = CRSystem.instance.myTrophy - buyClass.remainTrophyCnt;

        CRSystem.instance.myTrophy = buyClass.remainTrophyCnt;
        moneyInfo.myTrophy = buyClass.remainTrophyCnt;

        // car index getting
        string CarName = string.Empty;
        // These cases must match the car names used in BuyPackageOk. Any other value leaves
        // CarName empty, and the lookup result decides whether anything is updated.
        switch (selectPackage)
        {
            case EventPackage.eSelectType.Package9:
                CarName = "McLaren";
                break;
            case EventPackage.eSelectType.Package10:
                CarName = "Falcon";
                break;
            case EventPackage.eSelectType.Package11:
                CarName = "Choper";
                break;
            case EventPackage.eSelectType.Package12:
                CarName = "Ne88";
                break;
            case EventPackage.eSelectType.Package13:
                CarName = "Mustang";
                break;
            case EventPackage.eSelectType.Package14:
                CarName = "GTR";
                break;
            case EventPackage.eSelectType.Package15:
                CarName = "Hummer";
                break;
        }

        CarDynamicData car = CarInfoManager.instance.GetCarDataByName(CarName);
        // The car's class data, the room's display and the purchase log are updated only when the
        // car is found. The popup closes either way.
        if(car != null)
        {
            CarInfoManager.UpdateServerData(buyClass, car);

            // 변경된 클래스 오픈
            myCarRoom.OnCompleteBuyCar(car);

            // The log records class "S", the same class that every class-up package in
            // BuyPackageOk asks for.
            Generic_HTTP_Log.CarBuyDirectClass(car.index, "S", buyTrophyLog, buyClass.remainTrophyCnt);
        }

        OnExit();
    }
    #endregion

    #region RightArrow & LeftArrow
    /// <summary>
    /// Moves to the previous page and wraps around; with 4 pages, page 0 goes to page 3. The
    /// current page slides out to x = 1600 while the new page starts at -1600 and eases to -333
    /// over 0.3 seconds. The outgoing tween then calls OnFinishOutRight, which hides prevPage.
    /// </summary>
    void OnLeftArrow()
    {
        prevPage = page;
        page -= 1;

        if (page < 0)
        {
            page = packagePage.Length - 1;
        }

        TweenPosition tp = TweenPosition.Begin(packagePage[prevPage], 0.3f, new Vector3(1600f, 110f, 0f));
        tp.method = UITweener.Method.EaseInOut;
        tp.callWhenFinished = "OnFinishOutRight";
        NGUITools.SetActive(packagePage[page], true);
        packagePage[page].transform.localPosition = new Vector3(-1600f, 110f, 0f);
        TweenPosition tn = TweenPosition.Begin(packagePage[page], 0.3f, new Vector3(-333f, 110f, 0f));
        tn.method = UITweener.Method.EaseInOut;
        tn.callWhenFinished = "OnFinishIntoRight";
    }

    void OnFinishIntoLeft()
    {		
    }

    /// <summary>
    /// Hides the page that slid out. prevPage is read when the tween finishes, not when the arrow
    /// was pressed.
    /// </summary>
    void OnFinishOutLeft()
    {
        NGUITools.SetActive(packagePage[prevPage], false);
    }

    /// <summary>
    /// Mirror of OnLeftArrow: it wraps from the last page to 0, slides the current page out to
    /// -1600 and brings the next page in from 1600 to -333.
    /// </summary>
    void OnRightArrow()
    {
        prevPage = page;
        page += 1;

        if (page >= packagePage.Length)
        {
            page = 0;
        }

        TweenPosition tp = TweenPosition.Begin(packagePage[prevPage], 0.3f, new Vector3(-1600f, 110f, 0f));
        tp.method = UITweener.Method.EaseInOut;
        tp.callWhenFinished = "OnFinishOutLeft";
        NGUITools.SetActive(packagePage[page], true);
        packagePage[page].transform.localPosition = new Vector3(1600f, 110f, 0f);
        TweenPosition tn = TweenPosition.Begin(packagePage[page], 0.3f, new Vector3(-333f, 110f, 0f));
        tn.method = UITweener.Method.EaseInOut;
        tn.callWhenFinished = "OnFinishIntoLeft";
    }

    void OnFinishOutRight()
    {
        NGUITools.SetActive(packagePage[prevPage], false);
    }

    void OnFinishIntoRight()
    {

    }
    #endregion
    #region Exit
    /// <summary>
    /// Reports Done through the handler given to Create while the object still exists, then
    /// destroys the popup.
    /// </summary>
    void OnExit()
    {
        SendResult(PopupResult.eResultType.Done);

        ReleaseObject();
    }
    #endregion
}
