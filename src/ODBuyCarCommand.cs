/*
 * Asks the server to buy the car named by an index. The handlers below pass the result to the base
 * command as success, a failure code or a network error.
 */
using UnityEngine;

public class ODBuyCarCommand : OANetCommand
{
    protected int m_CarIndex;

    public ODBuyCarCommand()
    { }

    /// <summary>
    /// Call before Execute; otherwise the index sent is 0.
    /// </summary>
    public void Init(int carIndex)
    {
        m_CarIndex = carIndex;
    }

    /// <summary>
    /// 명령어 실행
    /// </summary>
    public override void Execute()
    {
        Generic_HTTP.BuyCar(gameObject, HTTP_Recv.instance.WaitForBuyCar, m_CarIndex);
    }

    /// <summary>
    /// Private and uncalled here, so its name must stay as it is.
    /// </summary>
    void BuyCarCompleteServer()
    {
        OnNetResultSuccess();
    }

    void BuyCarFailServer(string errorCode)
    {
        OnNetResultFail(errorCode);
    }

    /// <summary>
    /// 네트워크 에러
    /// </summary>
    void NetworkError()
    {
        OnNetError();
    }
}
