/*
 * Buys the driver with the given index on the server and passes success, a failure code or a
 * network error up to the base command.
 */
using UnityEngine;

public class ODBuyCharacterCommand : OANetCommand
{
	protected int m_DriverIndex;

	public ODBuyCharacterCommand()
	{

	}
	
	/// <summary>
	/// Call before Execute, or index 0 is sent.
	/// </summary>
	public void Init( int driverIndex)
	{
		m_DriverIndex = driverIndex;
	}

	public override void Execute()
	{
        Generic_HTTP.BuyCharacter(gameObject, HTTP_Recv.instance.WaitForBuyCharacter, m_DriverIndex);
	}

	void BuyDriverCompleteServer()
	{
		OnNetResultSuccess();
	}

	void BuyDriverFailServer(string errorCode)
	{
		OnNetResultFail(errorCode);
	}

	void NetworkError()
	{
		OnNetError();
	}

}
