/*
 * A single-instance update notice. Create destroys any previous copy, loads the UpdateNotifyPopup
 * prefab, places it under the Popup-tagged object and keeps the caller's handler. OnExit, the only
 * exit, reports Done and destroys it.
 */
using UnityEngine;

public class UpdateNotifyPop : PopupBase
{
	//Static===================================================================================================
	static UpdateNotifyPop ms_Instance = null;
	public static UpdateNotifyPop Create(PopupStd.ResultHandle resultHandle)
	{
		ReleaseObject();
		
		GameObject cloneObj = GameObject.Instantiate(Resources.Load("UI/Prefabs/UpdateNotifyPopup")) as GameObject;
		GameObject parentPopupObj = GameObject.FindGameObjectWithTag("Popup");
		if (parentPopupObj != null)	{
			cloneObj.transform.parent = parentPopupObj.transform;
			cloneObj.transform.localPosition = new Vector3(0, 0, -5.0f);
			cloneObj.transform.localRotation = Quaternion.identity;
			cloneObj.transform.localScale = Vector3.one;
		}//end of if
		
		// GetComponent relies on the prefab carrying this component; without it ms_Instance is
		// null and the next line throws.
		ms_Instance = cloneObj.GetComponent<UpdateNotifyPop>();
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
		
		Object.DestroyImmediate(ms_Instance.gameObject);
		ms_Instance = null;
	}//end of ReleaseObject()		
	//========================================================================================================
	//OnExit() -----------------------------------------------------------------------------------------------
	protected void OnExit()
	{
		SendResult(PopupResult.eResultType.Done);
		// ReleaseObject clears ms_Instance, so a later Create starts fresh.
		ReleaseObject();
	}//end of OnExit()
}//end of class UpdateNotifyPop
