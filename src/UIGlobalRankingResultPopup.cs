/*
 * Opens the weekly ranking result popup and claims the reward from the server when CRSystem says
 * it has not been claimed yet. On success, _CompleteRewardByServer stores the new point value,
 * logs last week's class reward and marks the reward as claimed. On a network error the popup
 * closes; on a server failure a message popup is shown first. Whether a claim was made during this
 * call decides how m_MainUI is initialized.
 */
using UnityEngine;
using System.Collections;

public class UIGlobalRankingResultPopup : PopupBase
{
  public UIGlobalRankResultMain m_MainUI; 

  //--------------------------------------------------------
  
  private static UIGlobalRankingResultPopup ms_Instance = null;

  public static UIGlobalRankingResultPopup Create( PopupStd.ResultHandle resultHandle )
  {
    GameObject go = (GameObject)Instantiate( Resources.Load( "UI/Prefabs/GlobalRankingResultPopup" ));
    GameObject parentObject = GameObject.FindGameObjectWithTag( "Popup" );

    if( parentObject != null ) {
      go.transform.parent = parentObject.transform;
      go.transform.localPosition = new Vector3( 0.0f, 0.0f, -100.0f );
      go.transform.localRotation = Quaternion.identity;
      go.transform.localScale    = Vector3.one;
    }

    ms_Instance = go.GetComponent<UIGlobalRankingResultPopup>();
    ms_Instance.m_ResultHandle = resultHandle;
    ms_Instance.Init();

    return ms_Instance;
  }

  private void Init()
  {
    StartCoroutine( InitCoroutine() );
  }

  private IEnumerator InitCoroutine()
  {
    // 게임 보상을 아직 수령하지 않았다면
    bool isRewardCompleteFlag = CRSystem.instance.isGlobalRankRewardCompleteFlag;
    Debug.Log("isRewardCompleteFlag : " + isRewardCompleteFlag);

    // Runs at most one pass: a claim is tried only when the flag read above is false, and every
    // path ends either the loop or the coroutine.
    while( isRewardCompleteFlag == false )
    {
      Loading.Create( string.Empty );
      NetQuery.GlobalRankingResult query = new NetQuery.GlobalRankingResult();
      query.Build();

      NetDispatcherResult dispatcherResult = new NetDispatcherResult();
      yield return StartCoroutine( NetDispatcher.instance.DispatchSync( query, dispatcherResult, true ) );
      Loading.ReleaseObject();

      if( dispatcherResult.isNetError )
      {
        OnExitResult();
        yield break;
      }

      if( ! dispatcherResult.isSuccess )
      {
          //내가 해당 타입에 속하지 않는경우 보상 받지 안은것으로 인식
        if( dispatcherResult.errorCode == "SVC_8013" ) 
        {
          // SVC_8013 shows the GlobalRanking_Reward_Uncompensable message; any other code is
          // passed as the popup text itself.
          PopUp.Create(PopUp.eStyle.Done, gameObject, string.Empty, string.Empty, "GlobalRanking_Reward_Uncompensable");
          OnExitResult();
        }
        else
        {
          PopUp.Create( PopUp.eStyle.Done, gameObject, string.Empty, string.Empty, dispatcherResult.errorCode );
          OnExitResult();
        }
        yield break;
      }

      NetRecive.GlobalRankingResult packet = dispatcherResult.GetReciveData<NetRecive.GlobalRankingResult>();
      _CompleteRewardByServer(packet);
      Debug.Log("GlobalRankingResult OK!");   
      break;
    }

    // The local flag is not updated after a claim, so m_MainUI gets true when a claim has just
    // succeeded and false when the reward was already claimed before the popup opened.
    _UIUpdate(isRewardCompleteFlag);
  }

  protected void _UIUpdate( bool isRewardCompleteFlag )
  {
    m_MainUI.Init( GlobalRankingDataBase.instance.GetCommonData().m_RewardData, !isRewardCompleteFlag );
  }
    
  public static void ReleaseObject()
  {
    if( ms_Instance == null ) {
      return;
    }
    
    Debug.Log("ReleaseObject");

    Object.DestroyImmediate( ms_Instance.gameObject );
    ms_Instance = null;
  }

  //--------------------------------------------------------

  private void OnExitResult()
  {
    Debug.Log("UIGlobalRankingResultPopup On Exit Button");  
    SendResult( PopupResult.eResultType.Done, null );
    ReleaseObject();
  }

  private void _CompleteRewardByServer( NetRecive.GlobalRankingResult packet )
  {
    //랭킹보상을 받은후 내 포인트와 항목을 갱신해준다.
    _UpdatePoint( packet );
    // Marked as claimed only after the points are updated, so the next opening skips the request.
    CRSystem.instance.isGlobalRankRewardCompleteFlag = true;
  }

  private void _UpdatePoint( NetRecive.GlobalRankingResult packet )
  {
    // Replaces the current point total with the reward quantity from the reply rather than adding
    // to it.
    GlobalRankingDataBase.instance.GetCommonData().m_MyCurrentPoint = packet.rewardQuantity;
    GlobalRankingCommonData rankingData = GlobalRankingDataBase.instance.GetCommonData();

    GlobalRankingDefine.eClassType eMyPrevClass = rankingData.m_RewardData.m_LastWeekMyClassNo;
    GlobalRankingDefine.eClassType eMyCurrClass = rankingData.m_eClassType;                    

    GlobalRankingClassData rankingClassData = GlobalRankingDataBase.instance.GetClassData( eMyPrevClass );
    // Without class data for last week's class, the log below is skipped; the point update above
    // has already happened.
    if( rankingClassData == null )
    {
      return;
    }

    int reward = rankingClassData.m_RewardQuantity;                                               
    // The logged reward is the class table's quantity, not the reply's. Both classes are logged
    // one below their enum value, so class 3 is sent as 2.
    Generic_HTTP_Log.EventGlobalRankLastWeekReward( "004",(int)eMyPrevClass - 1, (int)eMyCurrClass - 1, reward );
  }  
}
