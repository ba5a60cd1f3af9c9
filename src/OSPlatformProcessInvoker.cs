/*
 * Lazily creates an OSPlatformProcessInvoker_Custom as its singleton. The base methods clear
 * received HTTP data and reset shared data managers on reboot, do nothing on resume, and press
 * pause when the app goes to the background.
 */
using UnityEngine;

public class OSPlatformProcessInvoker {
	protected static OSPlatformProcessInvoker ms_Instance = null;
	public static OSPlatformProcessInvoker instance {
		get {
			if ( ms_Instance == null ) {
				ms_Instance = new OSPlatformProcessInvoker_Custom();
			}
			return ms_Instance;
		}
	}

	public virtual void ResetSingletoneModule()
	{
		HTTP_Recv.instance.RemoveRecvData();

		// CRSystem is reset by clearing its instance, unlike the managers below, which are reset
		// through Reset calls.
		CRSystem.instance = null;

		SocialPlatformDataBase.instance.Reset();
		CarInfoManager.instance.Reset();
		EventDataBase.instance.Reset();
	}

	public virtual void OnResum()
	{
		// 어플리케이션 재시작 시 별도로 UI 배치가 필요한 경우 override.
	}

	public virtual void OnBackground()
	{
		Player.instance.PressedPauseButton();	
	}
}
