/*
 * Loads a purchase popup prefab under the Popup-tagged root and, in Awake, looks up its store
 * item. A purchase runs as a coroutine: it shows a loading indicator, runs the billing process,
 * then either shows the billing error code in a Done popup or refreshes user info from the server.
 * A failed refresh also opens a reboot popup. Every purchase path ends in OnExit, which reports
 * Cancel through the result handle and destroys the singleton.
 */
using UnityEngine;
using System.Collections;

// 구매권 팝업.
public class BuyUserRebuy : PopupBase {

    public enum ePacketState
    {
        None,
        Success,
        Retry,
        Fail,

        MaxCount,
    }

    private static BuyUserRebuy ms_Instance = null;

    protected ePacketState      m_ePacketState  = ePacketState.None;
    protected StorePayData      m_StorePayData  = null;


    public static BuyUserRebuy Create( PopupStd.ResultHandle resultHandle ) 
    {
		ReleaseObject();

        // Any previous instance is destroyed before the prefab is instantiated, so only one of
        // these popups is tracked in ms_Instance at a time.
        GameObject newObj = (GameObject) GameObject.Instantiate( Resources.Load("UI/Prefabs/BuyUserRebuy") );

        GameObject popupRoot = GameObject.FindGameObjectWithTag("Popup");
        if( null != popupRoot ) {
            // Without a Popup-tagged object, the new popup keeps its default placement at the
            // scene root.
            newObj.transform.parent        = popupRoot.transform;
            newObj.transform.localPosition = new Vector3( 0, 0, -5 );
            newObj.transform.localRotation = Quaternion.identity;
            newObj.transform.localScale    = Vector3.one;
        }

        ms_Instance = newObj.GetComponent<BuyUserRebuy>();
		ms_Instance.m_ResultHandle = resultHandle;

        return ms_Instance;
    }

    void Awake()
    {
        m_StorePayData = StorePayDataBase.instance.GetDataByItemCode( StorePayDataBase.eItemCode.Event_BuyUserRebuy );
        
        // A missing entry is only logged and breaks into the debugger; Awake then finishes with
        // m_StorePayData still null.
        if( null == m_StorePayData ) {
            Debug.LogError( "not exist eItemCode.Event_BuyUserRebuy in StorePayDataBase." );
            Debug.DebugBreak();
        }
    }

    public static void ReleaseObject()
    {
        if( null == ms_Instance ) {
            return;
		}
		
		GameObject.DestroyImmediate( ms_Instance.gameObject );
        ms_Instance = null;
    }

    private void OnExit()
    {
        SendResult( PopupResult.eResultType.Cancel, null );
        ReleaseObject();
    }

    private void BuyOk()
    {
        StartCoroutine( DoPurchaseAndExit() );
    }

     private IEnumerator DoPurchaseAndExit()
     {
        // The loop body runs once, because both the failure path and the success path end with
        // break; the loop only gives the failure branch a way to skip the user-info refresh.
        while( true )
        {
            Loading.Create( string.Empty );

            BillingProcessor processor = BillingProcessor.MakeInstance();
            yield return StartCoroutine( processor.PurchaseProcess( m_StorePayData.itemName ) );
            // The result is read before DestroyInstance, so it stays available after the processor
            // is gone.
            ResponseResult processorResult = processor.result;
            processor.DestroyInstance();

            Loading.ReleaseObject();

            if( !processorResult.isSuccess ) {

                BillingProcessorErrorData errorData = processorResult.GetResultData<BillingProcessorErrorData>();
                
                ResponseSyncReciver popupReciver = ResponseSyncReciver.MakeInstance();
                // The billing error code is passed as the popup's message text, and the coroutine
                // waits until the user dismisses it.
                PopUp.CreateByHandle( PopUp.eStyle.Done, popupReciver.responseHandle, "Done", string.Empty, errorData.errorCode );

                yield return StartCoroutine( popupReciver.WaitForRecive() );
                popupReciver.DestroyInstance();

                break;
            }

            yield return StartCoroutine( WaitForGetUserInfo() );
            break;
        }

       // Both outcomes end here, so the result handle receives Cancel whether or not the purchase
       // succeeded.
       OnExit();
    }

    private IEnumerator WaitForGetUserInfo()
    {
        ODGetUserInfoCommand command = OANetCommand.MakeInstance<ODGetUserInfoCommand>();
        command.Init();

        // DispatchSync is awaited as a nested coroutine, so the response is complete before
        // responseResult is read.
        yield return StartCoroutine( ODNetCommandDispatcher.instance.DispatchSync( command ) );

        ResponseResult result = command.responseResult;
        command.DestroyInstance();

        if( result.isSuccess )
        {
            HTTP_UserInfo userInfo = (HTTP_UserInfo)HTTP_Recv.instance.GetRecvData( "HTTP_UserInfo" );
            CRSystem.instance.SetUserInfo( userInfo, false );	// globalMoney는 따로 관리됨.
        }
        else
        {
            // On failure the loading indicator is released again and a reboot popup opens; the
            // caller still goes on to OnExit afterwards.
            Loading.ReleaseObject();
            RebootApplicationPopup.Create();
        }
    }
}
