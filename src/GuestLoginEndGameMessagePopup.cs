/*
 * Builds the guest-login end-of-game popup from a Resources prefab and parents it under the object
 * tagged "Popup". It keeps the popup in one static instance so ReleaseObject can destroy it later.
 * OnAfter sends a Cancel result, asks the player to restart, then releases the popup.
 */
using UnityEngine;

public class GuestLoginEndGameMessagePopup : PopupBase
{
	public static GuestLoginEndGameMessagePopup ms_Instance = null;

	public static GuestLoginEndGameMessagePopup	Create( PopupStd.ResultHandle resultHandle = null )
	{
		GameObject			rpopup = Instantiate( Resources.Load( "UI/Prefabs/GuestLoginEndGameMessagePopup" ) ) as GameObject;
		
		GameObject			parent = GameObject.FindGameObjectWithTag( "Popup" );
		
		// If no object carries the Popup tag, the popup stays at the scene root with the prefab's
		// own transform.
		if( parent != null )
		{
			rpopup.transform.parent = parent.transform;
			rpopup.transform.localPosition = new Vector3( -50.0f, 0.0f, -5.0f );
			rpopup.transform.localRotation = Quaternion.identity;
			rpopup.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
		}
		
		ms_Instance = rpopup.GetComponent<GuestLoginEndGameMessagePopup>();
		ms_Instance.m_ResultHandle = resultHandle;
		
		return ms_Instance;
	}
	
	public static void	ReleaseObject()
	{
		if( ms_Instance == null )
		{
			return;
		}
		
		DestroyImmediate( ms_Instance.gameObject );
		// Clearing the instance makes a second ReleaseObject call return early instead of
		// destroying twice.
		ms_Instance = null;
	}

	/////////////////////////////////////////////
	// Event
	/////////////////////////////////////////////
	public void	OnJoin()
	{
		/////////////////////////////
		// Game Scene Back
		
		Application.LoadLevelAsync( "Title" );
	}
	
	public void OnAfter()
	{
		// The result and the player message go out before ReleaseObject, because that call
		// destroys this object.
		SendResult( PopupResult.eResultType.Cancel, null );
		Player.instance.SendMessage( "OnGuestLoginRestartPopup" );
		ReleaseObject();
	}
}
