/*
 * Opens the ranking-point gacha popup from a prefab under the Popup-tagged panel and keeps the
 * newest instance in a static field. On open it requests gacha info from the server, stores it in
 * GlobalRankingDataBase and has GlobalRankingGotyaMain build its resources.
 * InitGotyaResultCoroutine requests a roulette result, writes the remaining gold, trophies and
 * points back into CRSystem and the ranking data, then shows the result. A failed request destroys
 * the popup and reports Done to the handle given to Create.
 */
using System;
using UnityEngine;
using System.Collections;

public class UIGlobalRankingGotyaPopup : PopupBase
{
    public GlobalRankingGotyaMain m_GotyaMain;
    /// <summary>
    /// The newest popup created. Create overwrites it, and ReleaseObject destroys only that
    /// instance and then clears the field.
    /// </summary>
    public static UIGlobalRankingGotyaPopup ms_Instance = null;
    
    public static UIGlobalRankingGotyaPopup Create(PopupStd.ResultHandle resultHandle)
    { 
        UnityEngine.Object prefabObject = Resources.Load("UI/Prefabs/GlobalRankingGotyaPopup");
       
        GameObject instance = Instantiate(prefabObject) as GameObject;
        // Without a Popup-tagged object, the instance stays at the scene root with the prefab's
        // own transform.
        GameObject popupPanel = GameObject.FindGameObjectWithTag("Popup");
        if (popupPanel != null)
        {
            instance.transform.parent = popupPanel.transform;

            instance.transform.localPosition = new Vector3(0.0f, 0.0f, -100.0f);
            instance.transform.localRotation = Quaternion.identity;
            instance.transform.localScale = Vector3.one;
        }

        ms_Instance = instance.GetComponent<UIGlobalRankingGotyaPopup>();
        // The handle must be set before the requests started by Init finish, because their failure
        // path calls SendResult.
        ms_Instance.m_ResultHandle = resultHandle;
        ms_Instance.Init();

        return ms_Instance;
    }

    private void Init()
    {
        Debug.Log("??????????????????????????????????UIGlobalRankingGotyaPopup");
        this.StartCoroutine(InitGotyaMainCoroutine());
    }

    private IEnumerator InitGotyaMainCoroutine()
    {
        while(true)
        {
            // Waits one frame before the request. The loop body runs once, and break gives the
            // failure and success paths a common exit.
            yield return null;

            NetQuery.GlobalRankingGotyaInfo query = new NetQuery.GlobalRankingGotyaInfo();
            query.Build();

            NetDispatcherResult dispatcherResult = new NetDispatcherResult();
            // DispatchSync is awaited as a nested coroutine and fills dispatcherResult in place.
            yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult, true));

            // Both network errors and unsuccessful server replies close the popup without touching
            // the stored gacha data.
            if (dispatcherResult.isNetError == true)
            {
                OnExitGotya();
                break;
            }

            if (dispatcherResult.isSuccess == false)
            {                
                OnExitGotya();
                break;
            }
            NetRecive.GlobalRankingGotyaInfo packet = dispatcherResult.GetReciveData<NetRecive.GlobalRankingGotyaInfo>();
            GlobalRankingDataBase.instance.UpdateGotyaData(packet);
            _UIUpdateRouletteResource();
            
            Loading.ReleaseObject();
            break;
        }        
    }

    public IEnumerator InitGotyaResultCoroutine()
    {
        while (true)
        {
            yield return null;        
            NetQuery.GlobalRankingRouletteResult query = new NetQuery.GlobalRankingRouletteResult();
            query.Build(1, SocialPlatformDataBase.instance.userData.gameServerUserID);

            NetDispatcherResult dispatcherResult = new NetDispatcherResult();
            yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult, true));
            if (dispatcherResult.isNetError == true)
            {
                OnExitGotya();
                break;
            }

            if (dispatcherResult.isSuccess == false)
            {
                // Only this error code gets a popup, with a message localized under the code
                // itself. Any other failure closes without a message.
                if (dispatcherResult.errorCode == "SVC_8017")
                {
                    string errMsg = Localization.instance.Get(dispatcherResult.errorCode);
                    PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, errMsg);
                }
                OnExitGotya();
                break;
            } 
            
            NetRecive.GlobalRankingRouletteResult packet = dispatcherResult.GetReciveData<NetRecive.GlobalRankingRouletteResult>();            
            // Local balances are updated from the packet before the result is shown.
            _CompleteRewardByServer(packet);

            _UIUpdateRouletteResult(packet);

            break;
        }       
    }


    protected void _UIUpdateRouletteResource()
    {
        m_GotyaMain.InitResource();
    }

    protected void _UIUpdateRouletteResult(NetRecive.GlobalRankingRouletteResult packet)
    {
        m_GotyaMain.InitResult(packet);
    }

    public static void ReleaseObject()
    {
        if (ms_Instance == null)
        {
            return;
        }
        Debug.Log("ReleaseObject");
        // DestroyImmediate removes the object within this call. Clearing the field makes a second
        // call return early.
        DestroyImmediate(ms_Instance.gameObject);
        ms_Instance = null;
    }

    private void OnExitGotya()
    {
        Debug.Log("UIGlobalRankingGotyaPopup On Exit Button");
        ReleaseObject();
        SendResult(PopupResult.eResultType.Done);
    }

    private void _CompleteRewardByServer(NetRecive.GlobalRankingRouletteResult packet)
    {            
        //////////////////////////////////////////////////////////////////
        // Log 생성
        //////////////////////////////////////////////////////////////////
        _SendLog(packet); //임시 첫번째형식으로 보냄

        //상점에 담당하는 서버아이템 지급
        if (packet.productType == 2)
        {
            // The packet's remaining values replace the local totals outright. Product type 2 sets
            // gold, type 3 sets trophies, other types change neither, and points are set in every
            // case.
            CRSystem.instance.myMoney = packet.remainGoldAmount; //부족한 금액 반환
        }
        else if (packet.productType == 3)
        {
            CRSystem.instance.myTrophy = packet.remainTrophyCount; //부족한 금액 반환
        }

        GlobalRankingDataBase.instance.GetCommonData().m_MyCurrentPoint = packet.remainPoint; //부족한 금액 반환
        //차감           
    }

    private void _SendLog(NetRecive.GlobalRankingRouletteResult packet)
    {        
      //Log 생성
      GlobalRankingGotyaData.ProductGroup l_outputGroup = GlobalRankingDataBase.instance.GetGotyaData().GetGroupData(GlobalRankingDefine.eRouletteType.NormalGotya);
      // The log sends the deduct point of the NormalGotya group, the product number, and the gold
      // and trophy gains truncated to int by the casts.
      Generic_HTTP_Log.EventGlobalRankRulletReward("005", l_outputGroup.m_deductPoint, packet.productNo, (int)packet.getGold, (int)packet.getTrophy);            
    }
}
