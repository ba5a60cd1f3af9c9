/*
 * Runs OANetCommand objects as coroutines on one persistent component. Each attempt gives the
 * command a fresh ResponseSyncReciver, calls Execute and waits for the result; network errors are
 * retried per the command's retryType, one server error code ends the app, and anything else ends
 * the loop. DispatchAsync wraps this and destroys the command before calling the caller's handle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ODNetCommandDispatcher : MonoBehaviour
{
	protected static ODNetCommandDispatcher ms_Instance = null;
	
	public static ODNetCommandDispatcher instance
	{
		get
		{
			// Created lazily on first access and kept across scene loads, so coroutines started
			// here survive scene changes.
			if (ODNetCommandDispatcher.ms_Instance == null)
			{
				GameObject gameObject = new GameObject("ODNetCommandDispatcher");
				DontDestroyOnLoad(gameObject);
				
				ODNetCommandDispatcher.ms_Instance = gameObject.AddComponent<ODNetCommandDispatcher>();
			}
			
			return ODNetCommandDispatcher.ms_Instance;
		}
	}
	
	public void DispatchAsync(OANetCommand netCommand, ResponseHandle.Handle responseHandle)
	{
		StartCoroutine(_DispatchAsync(netCommand, responseHandle));
	}
	
	public IEnumerator _DispatchAsync(OANetCommand netCommand, ResponseHandle.Handle responseHandle)
	{
		yield return StartCoroutine(DispatchSync(netCommand));
		
		if (responseHandle != null)
		{
			ResponseResult result = netCommand.responseResult;
					
			netCommand.DestroyInstance();
			responseHandle(result);
		}
	}
	
	public IEnumerator DispatchSync(OANetCommand netCommand)
	{
		while (true)
		{
			// A new receiver per attempt, so a retry never sees the previous attempt's result.
			ResponseSyncReciver responseReciver = ResponseSyncReciver.MakeInstance();
			netCommand.responseHandle = responseReciver.responseHandle;
			
			netCommand.Execute();
			yield return StartCoroutine(responseReciver.WaitForRecive());
				
			ResponseResult result = responseReciver.result;
				
			responseReciver.DestroyInstance();
	
			if (result.isSuccess == false)
			{
				ONetCommandFailResultData failData = result.GetResultData<ONetCommandFailResultData>();
				
				if (failData.isNetError == true)
				{
					if (netCommand.retryType == OANetCommand.eRetryType.MessageBox)
					{
						ResponseSyncReciver popupSendMessageReciver = ResponseSyncReciver.MakeInstance();	
						
						// Any loading screen is hidden while the popup shows and recreated with an
						// empty string after it closes.
						bool isLoading = Loading.currentLoading != null ? true : false;

						if(isLoading)
						{
							Loading.ReleaseObject();
						}

						PopUp.CreateByHandle(PopUp.eStyle.Ok, popupSendMessageReciver.responseHandle, "OK", string.Empty, netCommand.retryMessage);
						
						yield return StartCoroutine(popupSendMessageReciver.WaitForRecive());

						if(isLoading)
						{
							Loading.Create(string.Empty);
						}
						
						popupSendMessageReciver.DestroyInstance();

						// Retries with no limit; each OK press runs the command again.
						continue;
					}
					else
					if (netCommand.retryType == OANetCommand.eRetryType.WaitForSecond)
					{
						// With the default of 2.0, waits two seconds and runs the command again,
						// also with no retry limit.
						yield return new WaitForSeconds(netCommand.retryWaitForSecond);
						continue;
					}
				}
				else
				{
					// Empty 값 가능
                   if (failData.errorCode == "SVC_9002")
                    {

                        ResponseSyncReciver popupSendMessageReciver = ResponseSyncReciver.MakeInstance();

						Loading.ReleaseObject();

						PopUp.CreateByHandle(PopUp.eStyle.Ok, popupSendMessageReciver.responseHandle, "Ok", string.Empty, "SVC_9002");
						
						yield return StartCoroutine(popupSendMessageReciver.WaitForRecive());
		
						popupSendMessageReciver.DestroyInstance();

                        // After the popup closes, opens the market address from Glocalization and
                        // quits; no retry follows.
                        Application.OpenURL(Glocalization.instance.address.marketURL);

                        OSPlatform.instance.QuitApplication();
					}
				}
			}

			// Reached on success, on other server error codes and on network errors with retryType
			// None; the result stays readable through netCommand.responseResult.
			break;
		}
	}
}
