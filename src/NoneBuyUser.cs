using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// 첫 구매 지급.
public class NoneBuyUser : PopupBase
{
	//---------------------------------------------------------------------------------------------------------
	public enum ePacketState {
		None = 0,
		Success,
		Retry,
		Fail,
		MaxCount
	}//end of ePacketState
	
	/// <summary>
	/// Initial value only; no code here assigns m_ePacketState again.
	/// </summary>
	protected ePacketState       m_ePacketState = ePacketState.None;
	protected StorePayData       m_StorePayData = null;

	//Static===================================================================================================
	static NoneBuyUser ms_Instance = null;
	public static NoneBuyUser Create(PopupStd.ResultHandle resultHandle)
	{
		ReleaseObject();
		
		GameObject cloneObj = GameObject.Instantiate(Resources.Load("UI/Prefabs/NoneBuyUser")) as GameObject;
		GameObject parentPopupObj = GameObject.FindGameObjectWithTag("Popup");
		if (parentPopupObj != null)	{
			cloneObj.transform.parent = parentPopupObj.transform;
			cloneObj.transform.localPosition = new Vector3(0, 0, -5.0f);
			cloneObj.transform.localRotation = Quaternion.identity;
			cloneObj.transform.localScale = Vector3.one;
		}//end of if
		
		ms_Instance = cloneObj.GetComponent<NoneBuyUser>();
		ms_Instance.m_ResultHandle = resultHandle;
		
		return ms_Instance;
	}//end of Create() 		

	//Awake()------------------------------------------------------------------------------------------------
	protected void Awake()
	{
		// The store row must exist; when it is missing, the error is logged and a debugger break
		// is requested, and a later purchase would throw on a null reference.
		m_StorePayData = StorePayDataBase.instance.GetDataByItemCode(StorePayDataBase.eItemCode.Event_NoneBuyUser);

		if (m_StorePayData == null)
		{
			Debug.LogError("not exist eItemCode.Event_BuyUserRebuy in StorePayDataBase.");
			Debug.DebugBreak();
		}//end of if
	}//end of Awake()
	
	//ReleaseObject() ----------------------------------------------------------------------------------------
	public static void ReleaseObject()
	{
		if (ms_Instance == null)
		{
			return;
		}//end of if
		
		Object.DestroyImmediate(ms_Instance.gameObject);
		ms_Instance = null;
	}//end of ReleaseObject()		
	//========================================================================================================
	//OnExit() -----------------------------------------------------------------------------------------------
	protected void OnExit()
	{
		SendResult(PopupResult.eResultType.Cancel);
		ReleaseObject();
	}//end of OnExit()
	
	//BuyOk()--------------------------------------------------------------------------------------------
	protected void BuyOk()
	{	
		StartCoroutine(DoPurchaseAndExit());
	}//end of BuyOk()	

	//DoPurchaseAndExit()------------------------------------------------------------------------------------
	private IEnumerator DoPurchaseAndExit()
	{
		// The loop runs at most once, so break works as an early exit from the purchase steps.
		while(true)
		{//start of while		
			Loading.Create(string.Empty);
			
			//구매 처리 과 서버 분리 하여 정의
			BillingProcessor BillingProcessor = global::BillingProcessor.MakeInstance();
			yield return StartCoroutine(BillingProcessor.PurchaseProcess(m_StorePayData.itemName));
			
			ResponseResult processorResult = BillingProcessor.result;
			BillingProcessor.DestroyInstance();
			
			Loading.ReleaseObject();
			// On failure the error popup must be dismissed before this popup closes, because of
			// the WaitForRecive await.
			if (processorResult.isSuccess == false)
			{
				//구매 알림 출력
				BillingProcessorErrorData errorData = processorResult.GetResultData<BillingProcessorErrorData>();
				ResponseSyncReciver popupReciver = ResponseSyncReciver.MakeInstance();
				
				PopUp.CreateByHandle(PopUp.eStyle.Done, popupReciver.responseHandle, "Done", string.Empty, errorData.errorCode);
				yield return StartCoroutine(popupReciver.WaitForRecive());
				
				popupReciver.DestroyInstance();				
				
				break;//end of while
			}//end of if
			
			//최신 유저정보 가져와 상점 코드 갱신
			yield return StartCoroutine(WaitForGetUserInfo());
			break;//end of while 
		}//end of while
		
		// Reached on success and on failure alike; the caller always gets Cancel from OnExit.
		OnExit();		
	}//end of DoPurchaseAndExit()		
	//=========================================================================================================
	//네트워크 처리
	//WaitForGetUserInfo-------------------------------------------------------------------------------------
	private IEnumerator WaitForGetUserInfo()
	{
		Loading.Create(string.Empty);
		
		ODGetUserInfoCommand command = OANetCommand.MakeInstance<ODGetUserInfoCommand>();
		command.Init();
		yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));
		
		ResponseResult result = command.responseResult;
		command.DestroyInstance();	
		
		Loading.ReleaseObject();
		if(result.isSuccess == true)
		{
			HTTP_UserInfo userInfo = (HTTP_UserInfo)HTTP_Recv.instance.GetRecvData("HTTP_UserInfo");
			CRSystem.instance.SetUserInfo(userInfo, false);
		}//end of if
		else
		{
			//못받았으면다시 재시작 유도
			RebootApplicationPopup.Create();
		}//end of else	
	}//end of WaitForGetUserInfo()
	//=========================================================================================================	
}//end of class NoneBuyUser
