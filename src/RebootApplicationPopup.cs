/*
 * Shows a popup whose Done button reboots the application. Create first destroys any existing
 * instance, so each call builds a new object and popup; the popup calls OnDone by name, which
 * destroys the object and then asks the platform to reboot.
 */
using UnityEngine;

public class RebootApplicationPopup : MonoBehaviour
{
	private static RebootApplicationPopup ms_Instance = null;
	public static RebootApplicationPopup Create() 
	{
		ReleaseObject();

		if( ms_Instance == null )
		{
			GameObject go	= new GameObject("RebootApplicationPopup");
			ms_Instance	= go.AddComponent<RebootApplicationPopup>();
			ms_Instance.OpenPopup();
		}
		return ms_Instance;
	}

	protected void OpenPopup()
	{
		PopUp.Create( PopUp.eStyle.Done, gameObject, "OnDone", string.Empty, "Reboot" );		
	}

	protected void OnDone()
	{
		ReleaseObject();

		OSPlatform.instance.RebootApplication();
	}

	protected static void ReleaseObject()
	{
		if( ms_Instance == null )
			return;

		GameObject.DestroyImmediate(ms_Instance.gameObject);
		ms_Instance = null;
	}
}
