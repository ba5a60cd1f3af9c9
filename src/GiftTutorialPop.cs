/*
 * Creates the gift tutorial popup from a Resources prefab and parents it under the object tagged
 * "Popup" when one exists. The popup is held in one static instance.
 */
using UnityEngine;

public class GiftTutorialPop : PopupBase {
	public static GiftTutorialPop	ms_Instance	= null;
	public static new GiftTutorialPop	Create(PopupStd.ResultHandle resultHandle) {
		GameObject		obj = Object.Instantiate(Resources.Load("UI/Prefabs/GiftTutorialPopup")) as GameObject;		
		GameObject		rootPop = GameObject.FindGameObjectWithTag("Popup");
		if(rootPop != null) {
			obj.transform.parent = rootPop.transform;
			obj.transform.localPosition	= new Vector3(-50.0f, 0.0f, -5.0f);
			obj.transform.localRotation	= Quaternion.identity;
			obj.transform.localScale	= new Vector3(1.0f, 1.0f, 1.0f);
		}
		
		// Each Create overwrites ms_Instance, so ReleaseObject destroys only the popup created
		// last.
		ms_Instance = obj.GetComponent<GiftTutorialPop>();
		ms_Instance.m_ResultHandle	= resultHandle;		
		return ms_Instance;
	}
	/// <summary>
	/// Does nothing when no popup is held.
	/// </summary>
	public static void	ReleaseObject() {
		if(ms_Instance == null) {
			return;
		}
		Object.DestroyImmediate(ms_Instance.gameObject);
		ms_Instance = null;		
	}

	/// <summary>
	/// Destroys the popup, then reports Done to the handle given to Create.
	/// </summary>
	public void	OnExit()
	{
		GiftTutorialPop.ReleaseObject();
		SendResult(PopupResult.eResultType.Done, null);
	}
}
