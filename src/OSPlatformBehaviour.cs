/*
 * A persistent singleton component that forwards resume, restart and background messages to
 * OSPlatform.instance, and turns the Escape key into a native quit dialog. m_IsExitPopUp records
 * whether that dialog is treated as open. A second Escape press only clears the flag instead of
 * opening another dialog.
 */
using UnityEngine;

public class OSPlatformBehaviour : MonoBehaviour {
	protected bool m_IsExitPopUp;

	private static OSPlatformBehaviour mInst;

	public static OSPlatformBehaviour instance 
	{
		get {
			if ( mInst == null ) {
				GameObject g = new GameObject("OSPlatformBehaviour");
				DontDestroyOnLoad(g);
				mInst = g.AddComponent<OSPlatformBehaviour>();
			}
			return mInst;
		}
	}

	private void OnResum()
	{
		OSPlatform.instance.OnResum();
	}

	private void OnRequestRestart( string message )
	{
		OSPlatform.instance.OnRequestRestart(message);
	}

	private void OnBackground()
	{
		OSPlatform.instance.OnBackground();
	}

	void Update()
	{
		if( Input.GetKeyUp( KeyCode.Escape ))
		{
			if( !m_IsExitPopUp )
			{
				m_IsExitPopUp = true;

				string message 	  	 = Localization.instance.Get("GameOff");
				string title  	   	 = Localization.instance.Get("ExitGame");
				string okLabel       = Localization.instance.Get("Ok");
				string cancelLabel 	 = Localization.instance.Get("Cancel");

				// The dialog receives this object's name and the handler names as strings, so
				// renaming the object, _OnQuitGameOk or _OnQuitGameCancel breaks the link to the
				// answer.
				Plugins.SystemAlertDialog( title, message, okLabel, gameObject.name, "_OnQuitGameOk",
										   cancelLabel, gameObject.name, "_OnQuitGameCancel");
			}
			else
			{
				// A press while the flag is set only clears it, so the following press can open
				// the dialog again.
				m_IsExitPopUp = false;
			}
		}	
	}

	private void _OnQuitGameOk()
	{
		OSPlatform.instance.QuitApplication();
	}

	private void _OnQuitGameCancel()
	{
		m_IsExitPopUp = false;
	}
}
