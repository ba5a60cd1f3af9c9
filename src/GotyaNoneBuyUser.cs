/*
 * A single-instance purchase-offer popup with two exits. OnExit reports Cancel and BuyOk reports
 * Ok, and each then destroys the popup through ReleaseObject. Create loads the GotyaNoneBuyUser
 * prefab, places it under the Popup-tagged object and stores the caller's handler, which receives
 * whichever result is sent.
 */
using UnityEngine;

// 첫 구매 지급.
public class GotyaNoneBuyUser : PopupBase
{
	//Static===================================================================================================
	static GotyaNoneBuyUser ms_Instance = null;
	public static GotyaNoneBuyUser Create(PopupStd.ResultHandle resultHandle)
	{
		// Any earlier popup of this type is destroyed before the new clone is made.
		ReleaseObject();
		
		GameObject cloneObj = GameObject.Instantiate(Resources.Load("UI/Prefabs/GotyaNoneBuyUser")) as GameObject;
		GameObject parentPopupObj = GameObject.FindGameObjectWithTag("Popup");
		if (parentPopupObj != null)	{
			cloneObj.transform.parent = parentPopupObj.transform;
			cloneObj.transform.localPosition = new Vector3(0, 0, -5.0f);
			cloneObj.transform.localRotation = Quaternion.identity;
			cloneObj.transform.localScale = Vector3.one;
		}//end of if
		
		ms_Instance = cloneObj.GetComponent<GotyaNoneBuyUser>();
		ms_Instance.m_ResultHandle = resultHandle;
		
		return ms_Instance;
	}//end of Create() 	
	
	//ReleaseObject() ----------------------------------------------------------------------------------------
	public static void ReleaseObject()
	{
		if (ms_Instance == null)
		{
			return;
		}//end of if
		
		// DestroyImmediate removes the object at once rather than at frame end, so the old copy is
		// gone before Create instantiates the new one.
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
		// Ok only tells the handler that the user accepted; this class makes no purchase call
		// itself.
		SendResult(PopupResult.eResultType.Ok);
		ReleaseObject();
	}//end of BuyOk()	
}//end of class GotyaNoneBuyUser
