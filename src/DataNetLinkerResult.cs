/*
 * Read-only success flag and error code, filled only through Make, which stores the given code as
 * passed, null included.
 */
using UnityEngine;

public class DataNetLinkerResult
{
	#region static

	public static DataNetLinkerResult Make(bool isSuccess, string ErrorCode )
	{
		return new DataNetLinkerResult(){ m_IsSuccess = isSuccess, m_ErrorCode = ErrorCode };
	}

	#endregion

	#region field

	protected bool			m_IsSuccess;
	protected string		m_ErrorCode = string.Empty;

	#endregion

	#region properity
	public bool isSuccess { get{ return m_IsSuccess;} }

	public string errorCode { get{ return m_ErrorCode;} }

	#endregion


}
