/*
 * An event popup with two outcomes: OnExit reports Done and OnOK reports Ok, and either one
 * destroys the popup afterwards. Create keeps one instance, loads the NewSuperCarPop prefab under
 * the Popup-tagged object and stores the caller's handler for SendResult.
 */
using UnityEngine;

// SuperCar 이벤트 팝업.
public class SuperCarPop : PopupBase
{
	//Static===================================================================================================
	static SuperCarPop ms_Instance = null;
	public static SuperCarPop Create(PopupStd.ResultHandle resultHandle)
	{
		ReleaseObject();
		
		// The asset name differs from the class name. If the asset is absent, Resources.Load
		// yields null and Instantiate fails.
		GameObject cloneObj = GameObject.Instantiate(Resources.Load("UI/Prefabs/NewSuperCarPop")) as GameObject;
		GameObject parentPopupObj = GameObject.FindGameObjectWithTag("Popup");
		
		if (parentPopupObj != null)	
		{
			cloneObj.transform.parent = parentPopupObj.transform;
			cloneObj.transform.localPosition = new Vector3(0, 0, -5.0f);
			cloneObj.transform.localRotation = Quaternion.identity;
			cloneObj.transform.localScale = Vector3.one;
		}//end of if
		
		ms_Instance = cloneObj.GetComponent<SuperCarPop>();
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
		// Closing reports Done rather than Cancel, so the handler can tell this exit from OnOK
		// only by Done versus Ok.
		SendResult(PopupResult.eResultType.Done);
		ReleaseObject();
	}//end of OnExit()
	
	//OnOK() -------------------------------------------------------------------------------------------------
	protected void OnOK()
	{
		SendResult(PopupResult.eResultType.Ok);
		ReleaseObject();
	}//end of Ok
}//end of class SuperCarPop
