using UnityEngine;

/// <summary>
/// Tells the server which driver is selected, by index, and forwards the outcome to the base
/// command's success, failure or network-error hook.
/// </summary>
public class ODSelectCharacterCommand : OANetCommand
{
    protected int m_SelectDriver;

    public ODSelectCharacterCommand()
	{

	}
	
	/// <summary>
	/// The index is sent as given, with no range check.
	/// </summary>
	public void Init(int selectDriver)
    {
        m_SelectDriver = selectDriver;
	}

	public override void Execute()
    {
        Generic_HTTP.SelectCharacter(gameObject, HTTP_Recv.instance.WaitForSelectCharacter, m_SelectDriver);
	}

    void SelectDriverCompleteServer()
	{
		OnNetResultSuccess();
	}

    void SelectDriverFailServer(string errorCode)
	{
		OnNetResultFail(errorCode);
	}

	void NetworkError()
	{
		OnNetError();
	}

}
