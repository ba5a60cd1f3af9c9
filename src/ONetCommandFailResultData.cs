/*
 * Carries why a command failed: isNetError marks a transport failure and errorCode holds the
 * server code, which is empty for network errors and null until Init runs.
 */
using UnityEngine;

public class ONetCommandFailResultData : ResponseResultData
{
	protected bool m_IsNetError = false;
	protected string m_ErrorCode;
	
	public ONetCommandFailResultData()
    {
    }
	
	public void Init(bool isNetError, string errorCode)
	{
		m_IsNetError = isNetError;
		m_ErrorCode = errorCode;
	}
	
	public bool isNetError
	{
		get { return m_IsNetError;}
	}
	
	public string errorCode	
	{
		get { return m_ErrorCode;}
	}
}
