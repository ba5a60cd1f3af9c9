/// <summary>
/// Result data carrying a server result code, used by ResponseResult, which wraps success or
/// failure with an error code and optional data read back by type through GetResultData.
/// </summary>
public class ResponseResultData
{
	protected string		m_ResultCode;							// 서버 리턴 ResultCode


	public string resultCode {
		get {
			return m_ResultCode;
		}
		set {
			m_ResultCode = value;
		}
	}
}


/// <summary>
/// A new object reports failure with a null error code until InitSuccess or InitFail is called.
/// </summary>
public class ResponseResult
{
	protected bool		m_IsSuccess;							// 성공여부
	protected string	m_ErrorCode;							// 에러코드
	private ResponseResultData m_ResultData;					// 응답결과


	public void InitSuccess(ResponseResultData resultData = null)
	{
		m_IsSuccess = true;

		m_ResultData = resultData;
	}

	public void InitFail(string errorCode = "", ResponseResultData resultData = null)
	{
		m_IsSuccess = false;

		m_ErrorCode = errorCode;

		m_ResultData = resultData;
	}

	public bool isSuccess {
		get {
			return m_IsSuccess;
		}
	}

	public string errorCode {
		get {
			return m_ErrorCode;
		}
	}


	/// <summary>
	/// Returns null both when no data is set and when the data is of another type, so the return
	/// value alone can't tell these cases apart.
	/// </summary>
	public T GetResultData<T>() where T : ResponseResultData
	{
		if( m_ResultData == null )
			return (T)null;

		if( m_ResultData is T )
			return (T) m_ResultData;
		
		return (T) null;
	}
}
