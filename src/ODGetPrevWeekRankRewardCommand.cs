/*
 * Claims last week's ranking reward, sending the current app-friend list, and forwards the
 * server's answer to the base command's success, failure or error hook.
 */
using UnityEngine;

public class ODGetPrevWeekRankRewardCommand : OANetCommand
{
	public ODGetPrevWeekRankRewardCommand()
	{

	}

	public void Init()
	{
        
	}

	public override void Execute()
    {
        // The friend list is looked up at Execute time, not cached in Init.
        Generic_HTTP.PrevWeekRankReward(gameObject, HTTP_Recv.instance.WaitForGetPrevRankReward, SocialPlatformDataBase.instance.friendDataList.appFriendList);	
    }
    
	void PrevRankRewardComplelteServer()
	{
		OnNetResultSuccess();
	}

	void PrevRankRewardFailServer(string errorCode)
	{
		OnNetResultFail(errorCode);
	}

	void NetworkError()
	{
		OnNetError();
	}
}
