/*
 * Claims a dormancy reward on the server. Init stores the reward type and a car index, and Execute
 * sends both. The server's answer reaches the base command as success, a failure code or a network
 * error.
 */
using UnityEngine;

public class ODDormancyReward : OANetCommand 
{
    protected CRSystem.eDormancyRewardType m_eRewardType;
    protected int m_CarIndex;

    public ODDormancyReward()
    { }

    /// <summary>
    /// Call before Execute, or the enum's default value and car 0 are sent.
    /// </summary>
    public void Init(CRSystem.eDormancyRewardType _eRewardType, int _CarIndex)
    {
        m_eRewardType = _eRewardType;
        m_CarIndex = _CarIndex;
    }

    /// <summary>
    /// 명령어 실행
    /// </summary>
    public override void Execute()
    {
        // Unlike the item commands, the reward type is passed as the enum itself, with no int
        // cast.
        Generic_HTTP.DormancyReward(gameObject, HTTP_Recv.instance.WaitForDormancyReward, m_eRewardType, m_CarIndex);
    }

    void OnComplateServerDormancyReward()
    {
        OnNetResultSuccess();
    }

    void OnFailServerDormancyReward(string errorCode)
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
