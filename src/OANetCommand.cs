/*
 * Base component for a network command: a subclass starts a request in Execute and reports the
 * outcome through one of three helpers, which wrap it in a ResponseResult, store it and pass it to
 * the assigned handle. ODNetCommandDispatcher reads the retry settings when a network error comes
 * back.
 */
using UnityEngine;

public class OANetCommand : MonoBehaviour
{
	public enum eRetryType
	{
		None = 0,
		MessageBox,
		WaitForSecond,
		MaxCount
	}
	
	protected ResponseHandle.Handle m_ResponseHandle = null;
	protected ResponseResult m_ResponseResult = null;

	/// <summary>
	/// Defaults: MessageBox retry showing this text, and a 2 second wait used only with
	/// WaitForSecond.
	/// </summary>
	protected string m_RetryMessage = "RetryNetworkError";
	protected eRetryType m_RetryType = eRetryType.MessageBox;
	protected float m_RetryWaitForSecond = 2.0f;
		
	public static T MakeInstance<T>() where T : OANetCommand
	{
		// The new GameObject is named after the type, and the command lives on it as a component
		// until DestroyInstance removes the whole object.
		GameObject commandObject = new GameObject(typeof(T).ToString());
        commandObject.AddComponent(typeof(T));
        
        T command = commandObject.GetComponent<T>();
		
		return command;
	}
	
	public void DestroyInstance()
	{
		DestroyImmediate(gameObject);
	}
	
	public virtual void Execute()
    {
    }
	
	/// <summary>
	/// These helpers call m_ResponseHandle directly, so responseHandle must be set before Execute;
	/// ODNetCommandDispatcher sets it on every attempt.
	/// </summary>
	protected void OnNetError()
	{
		ONetCommandFailResultData failData = new ONetCommandFailResultData();
		failData.Init(true, string.Empty);
		
		m_ResponseResult = new ResponseResult();
		m_ResponseResult.InitFail(string.Empty, failData);
		m_ResponseHandle(m_ResponseResult);
	}
	
	protected void OnNetResultSuccess()
	{
		m_ResponseResult = new ResponseResult();
		m_ResponseResult.InitSuccess(null);
		m_ResponseHandle(m_ResponseResult);
	}
    
    protected void OnNetResultFail(string errorCode)
    {
		ONetCommandFailResultData failData = new ONetCommandFailResultData();
		failData.Init(false, errorCode);
		
		m_ResponseResult = new ResponseResult();
		m_ResponseResult.InitFail(errorCode, failData);
		m_ResponseHandle(m_ResponseResult);
    }
	
	public ResponseHandle.Handle responseHandle
	{
		set { m_ResponseHandle = value; }
	}
	
	public ResponseResult responseResult
	{
		get { return m_ResponseResult;}
	}
    
	public eRetryType retryType
	{
		get { return m_RetryType;}
		set { m_RetryType = value;}			
	}
	
	public string retryMessage
	{
		get	{ return m_RetryMessage;}
		set	{ m_RetryMessage = value;}
	}
	
	public float retryWaitForSecond
	{
		get	{ return m_RetryWaitForSecond;}
		set	{ m_RetryWaitForSecond = value;}
	}
}
