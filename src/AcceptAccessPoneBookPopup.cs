/*
 * Shows an OK/Cancel question popup whose buttons call back into this component by method name. OK
 * sets the GamePrefs permission flag. Either answer reports its result through the stored handle
 * and destroys the object.
 */
using UnityEngine;

public class AcceptAccessPoneBookPopup : PopupBase {
	
    private static AcceptAccessPoneBookPopup ms_Instance = null;

    public static AcceptAccessPoneBookPopup Create( PopupStd.ResultHandle resultHandle ) 
    {
		// Any earlier instance is destroyed first, so the null check below always passes and every
		// call builds a fresh popup.
		ReleaseObject();

		if( null == ms_Instance )
		{
	        GameObject newObj = new GameObject("AcceptAccessPoneBookPopup");
			ms_Instance = newObj.AddComponent<AcceptAccessPoneBookPopup>();
			ms_Instance.OpenPopup();
			ms_Instance.m_ResultHandle = resultHandle;
		}
        return ms_Instance;
    }

    protected void OpenPopup() 
    {
		// PopUp is given the method names as strings, so renaming OnResponseOk or OnResponseCancel
		// would disconnect the buttons.
		PopUp.Create( PopUp.eStyle.OkCancel, gameObject, "OnResponseOk", "OnResponseCancel", "QuestionAllowAccessPoneBook" );
    }

    protected void OnResponseOk() 
    {
		GamePrefs.instance.isAllowAccessPoneBook = true;

		SendResult( PopupResult.eResultType.Ok, null );

		ReleaseObject();
    }

    protected void OnResponseCancel() 
    {
		SendResult( PopupResult.eResultType.Cancel, null );

		ReleaseObject();
    }

    protected static void ReleaseObject()
    {
        if( null == ms_Instance ) {
            return;
		}
		
		GameObject.DestroyImmediate( ms_Instance.gameObject );
        ms_Instance = null;
    }
}
