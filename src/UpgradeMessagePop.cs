/*
 * Keeps a single upgrade message popup: Create loads the prefab, parents it under the object
 * tagged Popup at (0, 0, -5), and stores the instance with its result handler. OnExit destroys the
 * popup through ReleaseObject and then reports Done.
 */
using UnityEngine;

public class UpgradeMessagePop : PopupBase
{
	public static UpgradeMessagePop ms_Instance = null;

	public static UpgradeMessagePop Create(PopupStd.ResultHandle resultHandle)
	{
		GameObject go = Instantiate( Resources.Load( "UI/Prefabs/UpgradeMessagePopup" ) ) as GameObject;

		GameObject popRoot = GameObject.FindGameObjectWithTag( "Popup" );
		
		if( popRoot != null )
		{
			go.transform.parent = popRoot.transform;
			go.transform.localPosition = new Vector3( 0, 0, -5 );
			go.transform.localRotation = Quaternion.identity;
			go.transform.localScale = new Vector3( 1, 1, 1 );
		}

		// Only the most recent Create is tracked; an earlier instance held in ms_Instance is
		// overwritten, not destroyed.
		ms_Instance = go.GetComponent<UpgradeMessagePop>();
		ms_Instance.m_ResultHandle  = resultHandle;

		return ms_Instance;	
	}

	public static void ReleaseObject()
	{
		if( ms_Instance == null )
			return;

		DestroyImmediate( ms_Instance.gameObject );
		ms_Instance = null;
	}

	public void OnExit()
	{
		ReleaseObject();
		SendResult( PopupResult.eResultType.Done, null );
	}
}
