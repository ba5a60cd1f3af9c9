/*
 * Requests last week's ranking from the server, sending the app-friend list held by the social
 * platform data store. The reply goes to the base command's hooks.
 */
using UnityEngine;

public class ODGetPrevWeekRankListCommand : OANetCommand
{
	public ODGetPrevWeekRankListCommand()
	{

	}

	public void Init()
	{
	
	}
	
	public override void Execute()
	{
		// The list is read when Execute runs, so the request carries whatever the store holds at
		// that moment.
		SocialPlatformData.SocialPlatformFriendDataList friendDataList = SocialPlatformDataBase.instance.friendDataList;

        Generic_HTTP.PrevWeekRankUnity(gameObject, HTTP_Recv.instance.WaitForGetPrevRank, friendDataList.appFriendList);
	}
    
	void PrevRankComplelteServer()
	{
		OnNetResultSuccess();
	}
	
	void PrevRankFailServer(string errorCode)
	{
		OnNetResultFail(errorCode);
	}
	
	void NetworkError()
	{
		OnNetError();
	}
}
