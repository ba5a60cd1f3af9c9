/*
 * Opens a popup listing ranking products fetched from the server once when it opens. InitCoroutine
 * shows a loading overlay around one request and fills m_MainUI from the reply; a network error or
 * any other failure closes the popup through OnExitResult. OnExitResult reports Done and then
 * destroys the popup held in ms_Instance.
 */
using UnityEngine;
using System.Collections;

public class UIGlobalRankingProDuctListPopup : PopupBase
{
  public GlobalRankingProductList m_MainUI; 

  //--------------------------------------------------------
  
  private static UIGlobalRankingProDuctListPopup ms_Instance = null;

  public static UIGlobalRankingProDuctListPopup Create( PopupStd.ResultHandle resultHandle )
  {
    GameObject go = (GameObject)Instantiate( Resources.Load( "UI/Prefabs/GlobalRankingProductListPopup" ));
    GameObject parentObject = GameObject.FindGameObjectWithTag( "Popup" );

    if( parentObject != null ) {
      go.transform.parent = parentObject.transform;
      // Uses local z -400, further along z than the other ranking popups.
      go.transform.localPosition = new Vector3( 0.0f, 0.0f, -400.0f );
      go.transform.localRotation = Quaternion.identity;
      go.transform.localScale    = Vector3.one;
    }

    ms_Instance = go.GetComponent<UIGlobalRankingProDuctListPopup>();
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
    while( true )
    {
      // The loop always ends after one pass; its breaks act as exits from the single request.
      Loading.Create( string.Empty );

      NetQuery.GlobalRankingProductList query = new NetQuery.GlobalRankingProductList();
      query.Build();

      NetDispatcherResult dispatcherResult = new NetDispatcherResult();
      yield return StartCoroutine( NetDispatcher.instance.DispatchSync( query, dispatcherResult, true ) );
      // Released right after the reply and before any outcome is checked, so every path leaves the
      // overlay off.
      Loading.ReleaseObject();

      if( dispatcherResult.isNetError )
      {
        OnExitResult();
        break;
      }

      if( ! dispatcherResult.isSuccess )
      {
        //상품 정보가 없는 경우는 스킵
        if( dispatcherResult.errorCode == "SVC_8018" )              
        {
          // With this error code the popup stays open, but m_MainUI is never initialized and no
          // result is sent.
          break;
        }
        
        OnExitResult();
        break;
      }

      NetRecive.GlobalRankingProductList packet = dispatcherResult.GetReciveData<NetRecive.GlobalRankingProductList>();
      _UIUpdate(packet);
      
      break;
    }
  }

  protected void _UIUpdate( NetRecive.GlobalRankingProductList reciveData  )
  {
    m_MainUI.Init( reciveData );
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

  public void OnExitResult()
  {
    Debug.Log("UIGlobalRankingResultPopup On Exit Button"); 
    SendResult( PopupResult.eResultType.Done, null );
    ReleaseObject();
  }
}
