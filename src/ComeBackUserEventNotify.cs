/*
 * A single-instance notice popup with a single exit. Create destroys any earlier copy, clones the
 * ComeBackUserEventNotifyPop prefab from Resources, places it under the Popup-tagged object and
 * stores the caller's result handler. OnOK reports Done through that handler and then destroys the
 * popup.
 */
using UnityEngine;

public class ComeBackUserEventNotify : PopupBase
{
	//Static===================================================================================================
	static ComeBackUserEventNotify ms_Instance = null;
	public static ComeBackUserEventNotify Create(PopupStd.ResultHandle resultHandle)
	{
		// Any earlier instance is destroyed first, because ms_Instance holds only one reference
		// and a second copy would be left untracked.
		ReleaseObject();
		
		GameObject cloneObj = GameObject.Instantiate(Resources.Load("UI/Prefabs/ComeBackUserEventNotifyPop")) as GameObject;
		GameObject parentPopupObj = GameObject.FindGameObjectWithTag("Popup");
		// With no Popup-tagged object, the clone stays at the scene root with the prefab's own
		// transform.
		if (parentPopupObj != null)	{
			cloneObj.transform.parent = parentPopupObj.transform;
			cloneObj.transform.localPosition = new Vector3(0, 0, -5.0f);
			cloneObj.transform.localRotation = Quaternion.identity;
			cloneObj.transform.localScale = Vector3.one;
		}//end of if
		
		ms_Instance = cloneObj.GetComponent<ComeBackUserEventNotify>();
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
	//OnOK()-------------------------------------------------------------------------------------------------
	protected void OnOK()
	{
		// The result goes out first, so the handler hears Done while the popup still exists.
		SendResult(PopupResult.eResultType.Done);
		ReleaseObject();
	}//end of OnOK()
}//end of class ComeBackUserEventNotify
