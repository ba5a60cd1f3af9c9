/// <summary>
/// Result data for a failed billing step, built only through Create, pairing an error category
/// (billing system, network or game server) with an error code string that can only be read
/// afterwards.
/// </summary>
public class BillingProcessorErrorData : ResponseResultData
{
	public enum eErrorType
	{
		BillingSystemFail = 0,
		NetworkError,
		GameServerFail,
		MaxCount
	}

	protected eErrorType	m_eErrorType;
	protected string		m_ErrorCode;


	public static BillingProcessorErrorData Create(eErrorType errorType, string errorCode)
	{
		BillingProcessorErrorData o = new BillingProcessorErrorData();
		o.m_eErrorType = errorType;
		o.m_ErrorCode = errorCode;

		return o;
	}


	public eErrorType errorType {
		get {
			return m_eErrorType;
		}
	}

	public string errorCode {
		get {
			return m_ErrorCode;
		}
	}
}
