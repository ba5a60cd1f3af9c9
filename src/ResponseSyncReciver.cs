/*
 * Lets a coroutine wait for a response: pass responseHandle as the callback, yield WaitForRecive,
 * then read result. Awake creates the handle and runs inside AddComponent, so MakeInstance returns
 * it ready to use.
 */
using System.Collections;
using UnityEngine;


public class ResponseSyncReciver : MonoBehaviour
{
	private ResponseHandle.Handle m_ResponseHandle;
	private ResponseResult	m_ResultData;


	public static ResponseSyncReciver MakeInstance()
	{
		GameObject go = new GameObject("ResponseSyncReciver");

		go.AddComponent(typeof(ResponseSyncReciver));

		return go.GetComponent<ResponseSyncReciver>();
	}

	public void DestroyInstance()
	{
		GameObject.DestroyImmediate(gameObject);
	}

	public void Clear()
	{
		m_ResultData = null;
	}

	void Awake()
	{
		m_ResponseHandle = new ResponseHandle.Handle( OnResponseHandle );
	}

	public IEnumerator WaitForRecive()
	{
		while( true )
		{
			// Checks only after yielding, so waiting takes at least a frame; an old result ends
			// the wait unless Clear ran first.
			yield return null;

			if( m_ResultData != null )
				break;
		}
	}


	private void OnResponseHandle(ResponseResult resultData )
	{
		m_ResultData = resultData;
	}

	public ResponseResult result {
		get {
			return m_ResultData;
		}
	}

	public ResponseHandle.Handle responseHandle {
		get {
			return m_ResponseHandle;
		}
	}
}
