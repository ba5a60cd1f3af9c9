/*
 * Opens the global ranking popup, first refreshing the shared ranking database from the server
 * when an update is due or the caller forces one. InitCoroutine sends up to three requests in
 * order (class info, common data and the group list), and sends the last two only when CRSystem
 * reports a group. Each request sits in a while loop that always breaks after one pass, so break
 * serves as an early exit. Any failure closes the popup through OnExit. The update time is stamped
 * only when every request succeeds, and the UI is then built from the database.
 */
using UnityEngine;
using System.Collections;

public class UIGlobalRankingPopup : PopupBase
{
  public      UIGlobalRankingMain   m_MainUI; 
  public static UIGlobalRankingPopup ms_Instance = null;


  public static UIGlobalRankingPopup Create( PopupStd.ResultHandle resultHandle, bool updateForce )
  {
    GameObject go = (GameObject)Instantiate( Resources.Load( "UI/Prefabs/GlobalRankingPopup" ));
    GameObject parentObject = GameObject.FindGameObjectWithTag( "Popup" );

    if( parentObject != null ) {
      go.transform.parent         = parentObject.transform;
      // Unlike the other ranking popups, this one is offset to local (40, -20) at depth -5.
      go.transform.localPosition  = new Vector3( 40.0f, -20.0f, -5.0f );
      go.transform.localRotation  = Quaternion.identity;
      go.transform.localScale     = Vector3.one;
    }

    ms_Instance = go.GetComponent<UIGlobalRankingPopup>();
    ms_Instance.m_ResultHandle = resultHandle;
    ms_Instance.Init( updateForce );

    return ms_Instance;
  }

  private void Init( bool updateForce )
  {
    StartCoroutine( InitCoroutine(updateForce) );
  }

  private IEnumerator InitCoroutine( bool updateForce )
  {
    // Without a due update or a forced one, no request is sent and the popup shows the data
    // already cached.
    if( GlobalRankingDataBase.instance.isDBUpdateTime || updateForce ) 
    {  
      Loading.Create("Loading GlobalRanking Data");

      // The flag is read once here; the later call to _UIUpdate reads it again from CRSystem.
      bool isUpdateGroupList = CRSystem.instance.isGlobalRankExistGroup;          

      while(true)
      {
        yield return null;
        NetQuery.GlobalRankingInfo query = new NetQuery.GlobalRankingInfo();
        query.Build();
        
        NetDispatcherResult dispatcherResult = new NetDispatcherResult();
        yield return StartCoroutine( NetDispatcher.instance.DispatchSync( query, dispatcherResult, true ) );
        
        if( dispatcherResult.isNetError )
        {
          Loading.ReleaseObject();
          // OnExit destroys this popup; the check after the loop then ends this coroutine, so the
          // later steps do not run.
          OnExit();
          break;
        }
        
        if( ! dispatcherResult.isSuccess )
        {
          Loading.ReleaseObject();
          OnExit();
          break;
        }
        
        NetRecive.GlobalRankingInfo packet = dispatcherResult.GetReciveData<NetRecive.GlobalRankingInfo>();
        GlobalRankingDataBase.instance.UpdateClassData( packet );
        break;
      }
      if( this == null ) yield break;
        
      // This step is skipped entirely when there is no group, which leaves the common data as it
      // was.
      while( isUpdateGroupList )
      {                                                       
        NetQuery.GlobalRankingCommon query = new NetQuery.GlobalRankingCommon();
        query.Build();       
         
        NetDispatcherResult dispatcherResult = new NetDispatcherResult();
        yield return StartCoroutine( NetDispatcher.instance.DispatchSync( query, dispatcherResult, true ) );
         
        if( dispatcherResult.isNetError )
        {
          Loading.ReleaseObject();
          OnExit();
          break;
        }
         
        if( ! dispatcherResult.isSuccess )
        {
          Loading.ReleaseObject();
          OnExit();
          break;
        }
         
        NetRecive.GlobalRankingCommon packet = dispatcherResult.GetReciveData<NetRecive.GlobalRankingCommon>();
        GlobalRankingDataBase.instance.UpdateCommonData( packet );
        break;
      }
      if( this == null ) yield break;

      // The group list follows the same pattern and is stored through UpdateGroupData.
      while( isUpdateGroupList )
      { 
         yield return null;                                                    
         NetQuery.GlobalRankingList query = new NetQuery.GlobalRankingList();
         query.Build();       
         
         NetDispatcherResult dispatcherResult = new NetDispatcherResult();
         yield return StartCoroutine( NetDispatcher.instance.DispatchSync( query, dispatcherResult, true ) );
         
         if( dispatcherResult.isNetError )
         {
           Loading.ReleaseObject();
           OnExit();
           break;
         }
         
         if( ! dispatcherResult.isSuccess )
         {
           Loading.ReleaseObject();
           OnExit();
           break;
         }

         NetRecive.GlobalRankingList packet = dispatcherResult.GetReciveData<NetRecive.GlobalRankingList>();
         GlobalRankingDataBase.instance.UpdateGroupData( packet );
         break; 
      }
      if( this == null ) yield break;
      Loading.ReleaseObject();

      // Stamped with local time only after all requested steps have succeeded, since any failure
      // has already ended the coroutine.
      GlobalRankingDataBase.instance.m_LastDBUpdateTime = System.DateTime.Now;   
    }
    // Reached both after a refresh and when no refresh was needed.
    _UIUpdate();
  }

  protected void _UIUpdate()
  {
    m_MainUI.Init( GlobalRankingDataBase.instance, CRSystem.instance.isGlobalRankExistGroup );
  }
    
  public static void ReleaseObject()
  {
    if( ms_Instance == null ) {
      return;
    }

    Object.DestroyImmediate( ms_Instance.gameObject );
    ms_Instance = null;
  }

  //--------------------------------------------------------
  // 닫기 버튼 이벤트
  public void OnExit()
  {
    // Destroys the popup before reporting Done; the coroutine's this == null checks depend on that
    // order.
    ReleaseObject();

    SendResult( PopupResult.eResultType.Done, null );
  }   
}
