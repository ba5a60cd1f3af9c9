/*
 * Network command that starts a service check through Generic_HTTP, passing its GameObject and the
 * HTTP_Recv wait handler; its private handlers forward the outcome to the base success, failure or
 * network-error callbacks.
 */
using UnityEngine;

public class ODCheckServiceCommand : OANetCommand
{
    public ODCheckServiceCommand() : base() { }

    public void Init()
    {

    }

    override public void Execute()
    {
        Generic_HTTP.CheckService(gameObject, HTTP_Recv.instance.WaitForCheckService);
    }

    //-------------------------------------------------------------

    void CompleteCheckService()
    {
        OnNetResultSuccess();
    }

    void FailCheckService(string errorCode)
    {
        OnNetResultFail(errorCode);
    }
    void NetworkError()
    {
        OnNetError();
    }
}
