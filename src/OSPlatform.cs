/*
 * Provides app lifecycle actions through a lazily created singleton whose concrete type comes from
 * OSPlatformFactory. Reboot and quit both log out first when HTTP_Recv holds login data. Reboot
 * then resets shared modules through OSPlatformProcessInvoker, shows a loading screen and loads
 * the Title scene. A restart request shows a popup, and its OK answer leads back to
 * RebootApplication.
 */
using UnityEngine;

public class OSPlatform {
	protected static OSPlatform ms_Instance = null;
	public static OSPlatform instance 
	{
		get {
			if( ms_Instance == null) 
			{
				ms_Instance = OSPlatformFactory.CreatePlatform();
			}
			return ms_Instance;
		}
	}

	public virtual void RebootApplication()
	{
		HTTP_Login httpLogin = (HTTP_Login)HTTP_Recv.instance.GetRecvData("HTTP_Login");
		if (httpLogin != null) {
			Generic_HTTP.Logout(null, HTTP_Recv.instance.WaitForLogout);
		}
		OSPlatformProcessInvoker.instance.ResetSingletoneModule();
		Loading.Create(string.Empty);
		// ResetSingletoneModule has already run before this load starts, so the Title scene begins
		// with reset module data.
		Application.LoadLevelAsync ("Title");
	}

	public virtual void QuitApplication()
	{
		HTTP_Login httpLogin = (HTTP_Login)HTTP_Recv.instance.GetRecvData("HTTP_Login");
		if( httpLogin != null )
		{
			Generic_HTTP.Logout(null, HTTP_Recv.instance.WaitForLogout);
		}

		Application.Quit();
	}
	
	public virtual void OnResum()
	{
		OSPlatformProcessInvoker.instance.OnResum();
	}

	protected ResponseHandle.Handle m_RestartPopupHandle;
	public OSPlatform()
	{
		// The delegate is created once here, and each restart popup reuses it as its response
		// handler.
		m_RestartPopupHandle = RestartPopupHandle;
	}

	public virtual void OnRequestRestart( string message ) 
	{
		PopUp.CreateByHandle(
						     PopUp.eStyle.Done,
						     m_RestartPopupHandle,
						     "OK",
						     null,
						     message);
	}

	public virtual void OnBackground ()
	{
		OSPlatformProcessInvoker.instance.OnBackground();
	}

	private void RestartPopupHandle( ResponseResult result)
	{
		PopupResultData resultData = result.GetResultData<PopupResultData>();
		// Only the OK message reboots the app; any other message does nothing.
		switch( resultData.message)
		{
			case "OK":
				OSPlatform.instance.RebootApplication();
				break;
		}
	}
}
