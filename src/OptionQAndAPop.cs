/*
 * Creates and removes a Q&A popup from a prefab and keeps the live copy in ms_Instance; OnExit
 * destroys it and then reports Done through the stored result handle.
 */
using UnityEngine;

public class OptionQAndAPop : PopupBase
{
	public static OptionQAndAPop ms_Instance = null;
	public static OptionQAndAPop Create(PopupStd.ResultHandle resultHandle)
	{
		GameObject obj = Instantiate(Resources.Load("UI/Prefabs/QAndAPopup")) as GameObject;
		GameObject oTarget = GameObject.FindGameObjectWithTag("Popup");
		
		// With no object tagged Popup, the popup keeps its default placement at the scene root.
		if( oTarget != null )
		{
			obj.transform.parent					= oTarget.transform;
			obj.transform.localPosition		= new Vector3(0.0f, 0.0f, -140.0f);
			obj.transform.localRotation		= Quaternion.identity;
			obj.transform.localScale		= new Vector3(1.0f, 1.0f, 1.0f);
		}
		
		// A second Create replaces ms_Instance without destroying the earlier popup.
		ms_Instance = obj.GetComponent<OptionQAndAPop>();
		ms_Instance.m_ResultHandle = resultHandle;

		return ms_Instance;
	}
	
	public static void ReleaseObject()
	{
		if(ms_Instance == null)
			return;
		
		DestroyImmediate(ms_Instance.gameObject);
		ms_Instance = null;
	}
	
	public void OnExit()
	{
		ReleaseObject();
		SendResult (PopupResult.eResultType.Done, null);
	}
}
