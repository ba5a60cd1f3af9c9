/*
 * Opens a popup showing ranking class info from data already held by GlobalRankingDataBase; no
 * request is sent. Create places it under the "Popup" object, records it in ms_Instance and fills
 * it at once, and OnExitRankInfo destroys it and reports Done.
 */
using UnityEngine;

public class UIGlobalRankingInfoPopup : PopupBase
{
  public UIGlobalRankingInfoMain m_MainUI; 

  //--------------------------------------------------------
  
  private static UIGlobalRankingInfoPopup ms_Instance = null;

  public static UIGlobalRankingInfoPopup Create( PopupStd.ResultHandle resultHandle )
  {
    GameObject go = (GameObject)Instantiate( Resources.Load( "UI/Prefabs/UIGlobalRankInfoPopup" ));
    GameObject parentObject = GameObject.FindGameObjectWithTag( "Popup" );

    if( parentObject != null ) {
      go.transform.parent = parentObject.transform;
      // Set at local z -100, the same depth the result popup uses.
      go.transform.localPosition = new Vector3( 0.0f, 0.0f, -100.0f );
      go.transform.localRotation = Quaternion.identity;
      go.transform.localScale    = Vector3.one;
    }

    ms_Instance = go.GetComponent<UIGlobalRankingInfoPopup>();
    // The handle is set before Init so that it is in place for any result sent later.
    ms_Instance.m_ResultHandle = resultHandle;
    ms_Instance.Init();

    return ms_Instance;
  }
  
  private void Init()
  {
    // The loading overlay is created and released within this one synchronous call.
    Loading.Create( string.Empty );
    _UIUpdate();
    Loading.ReleaseObject();
  }
    
  protected void _UIUpdate()
  {
    Debug.Log("GlobalRankingInfoPopup _UIUpdate()");
    m_MainUI.Init( GlobalRankingDataBase.instance );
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

  private void OnExitRankInfo()
  {
    Debug.Log("UIGlobalRankingInfoPopup On Exit Button");
    ReleaseObject();

    SendResult( PopupResult.eResultType.Done, null );
  }
}
