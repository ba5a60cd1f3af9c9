/*
 * Fetches the current ranking for the player's app friends and relays the result to the base
 * command's success, failure or network-error hook.
 */
using UnityEngine;

public class ODGetRankListCommand : OANetCommand 
{
	public ODGetRankListCommand()
	{
       
	}
	public void Init()
	{
        
	}

	public override void Execute()
	{
		// Read at Execute time from the shared store; Init keeps no copy.
		SocialPlatformData.SocialPlatformFriendDataList friendDataList = SocialPlatformDataBase.instance.friendDataList;
        Generic_HTTP.RankList(gameObject, HTTP_Recv.instance.WaitForGetRank, friendDataList.appFriendList);
	}

	void GetRankComplelte()
	{
		OnNetResultSuccess();
	}

	void FailedGetRank(string errorCode)
	{
		OnNetResultFail(errorCode);
	}

	void NetworkError()
	{
		OnNetError();
	}
}
