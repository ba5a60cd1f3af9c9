/*
 * Fetches the server data the lobby needs, one request at a time. PrepareLobbyScene waits on
 * Edit_StartReciveServerData, which skips everything if a login packet is already stored.
 * Otherwise it starts social platform lookups, logs in to the game server, then runs a fixed chain
 * of GameServer_ coroutines. Each step writes into one shared ResponseResult, and the chain stops
 * at the first failure. Steps use either an OD command through ODNetCommandDispatcher or a
 * NetQuery through NetDispatcher; both show a loading indicator during the request and call
 * RebootApplication on failure.
 */
using UnityEngine;
using System.Collections;

public class Startup_Lobby : MonoBehaviour
{
	void Awake () {

	}

    /// <summary>
    /// The while loop runs one pass only, and the caller's yield completes once the data chain has
    /// ended, whether it stopped early or not.
    /// </summary>
    public IEnumerator PrepareLobbyScene () {

        while (true) {
            Debug.Log("Start Prepare LobbyScene ");

            yield return StartCoroutine(Edit_StartReciveServerData());

            Debug.Log("Complete Prepare LobbyScene ");
            break;
        }
    }

	IEnumerator Edit_StartReciveServerData() {
        while (true) {
            // A stored login packet means this data was already fetched, so the whole chain is
            // skipped.
            HTTP_Login login = (HTTP_Login)HTTP_Recv.instance.GetRecvData("HTTP_Login");

            if (login != null)
                break;

            // These four social platform calls are made directly rather than yielded as
            // coroutines, so the chain moves on to the server login as soon as they return.
            SocialPlatform.instance.Initialize();
            SocialPlatform.instance.GetUserInfo();
            SocialPlatform.instance.GetAppFriends();
            SocialPlatform.instance.GetNoneAppFriends();

            // 게임 서버 로그인
            yield return StartCoroutine(GameServerLoginProcess());

            // One ResponseResult is reused by every step; each step overwrites it with InitSuccess
            // or InitFail, so it is checked right after each yield, before the next step reuses
            // it.
            ResponseResult stepResult = new ResponseResult();

            // 유저 정보
            yield return StartCoroutine(GameServer_GetUserInfo(stepResult));
            // On the first failed step the loop exits and every later step is skipped; the step
            // itself has already opened the failure popup.
            if (stepResult.isSuccess == false)
                break;

            // 유저 정보 갱신
            yield return StartCoroutine(GameServer_UpdateUserInfo(stepResult));
            // The profile update compares CRSystem's nickname and picture URL, so it comes after
            // the user-info step, which calls CRSystem.SetUserInfo.
            if (stepResult.isSuccess == false)
                break;

            // 서버제어값
            yield return StartCoroutine(GameServer_ServerEventControl(stepResult));
            if (stepResult.isSuccess == false)
                break;

            // 차량 스킬
            yield return StartCoroutine(GameServer_SkillList(stepResult));
            if (stepResult.isSuccess == false)
                break;

            // 메세지
            yield return StartCoroutine(GameServer_MessageList(stepResult));
            if (stepResult.isSuccess == false)
                break;

            // 랭킹 정보
            yield return StartCoroutine(GameServer_GetRankList(stepResult));
            if (stepResult.isSuccess == false)
                break;

            // 차량 정보
            yield return StartCoroutine(GameServer_CarList(stepResult));
            if (stepResult.isSuccess == false)
                break;

            // 차량 오픈 스펙
            if (Glocalization.instance.system.usingCarOpenSpecServerControl)
            {
                // Runs only when the system flag for server-controlled car open specs is set; when
                // it is off, the chain goes straight to the character list.
                yield return StartCoroutine(GameServer_CarOpenSpec(stepResult));
                if (stepResult.isSuccess == false)
                    break;
            }

            // 보유운전자 50명 정보 알려달라고함(레벨업용)
            yield return StartCoroutine(GameServer_GetCharacterList(stepResult));
            if (stepResult.isSuccess == false)
                break;

            // 아이템 목록
            yield return StartCoroutine(GameServer_GetItemList(stepResult));
            if (stepResult.isSuccess == false)
                break;

            // 초대 목록
            yield return StartCoroutine(GameServer_GetInvitationList(stepResult));
            if (stepResult.isSuccess == false)
                break;


            // 그랑프리 정보
            if (Glocalization.instance.spec.enableGrandPrix) {
                // The grand prix step and the trade trophy step below are likewise optional, gated
                // by a spec flag and by the TradeCar content switch.
                yield return StartCoroutine(GameServer_GetGrandPrixInfo(stepResult));
                if (stepResult.isSuccess == false)
                    break;
            }

            // 트레이드 트로피 테이블
            if (ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.TradeCar)) {
                yield return StartCoroutine(GameServer_GetTradeTrophyList(stepResult));
                if (stepResult.isSuccess == false)
                    break;
            }

            // Reaching here means every required step succeeded; this break ends the single pass.
            break;
        }
    }

#region GameServerLogin Process

    // 게임서버 로그인
    // 게임서버 토큰은 로그인 명령에서 랜덤으로 만들어진다....
    IEnumerator GameServerLoginProcess()
    {
        // Unlike the later steps, this one takes no ResponseResult, so the caller continues to the
        // user-info step whatever the login outcome.
        Loading.Create("GameServerLogin");

        // OD command lifecycle: MakeInstance, Init, dispatch and wait, read responseResult into a
        // local, then DestroyInstance; every OD step below follows this order.
        ODLoginCommand command = OANetCommand.MakeInstance<ODLoginCommand>();
        command.Init();

        yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));

        ResponseResult result = command.responseResult;  // 결과 처리..
        command.DestroyInstance();

        // The loading indicator is released after the request in every outcome, before the result
        // is handled.
        Loading.ReleaseObject();
    }

    // 게임서버 새벽의 결제 처리
    IEnumerator GameServer_RavenRemainTransaction(ResponseResult stepResult)
    {
		Loading.Create( "" );

        NetQuery.Packet_BillingRavenRemainTransaction query = new NetQuery.Packet_BillingRavenRemainTransaction();
        query.Build();

        NetDispatcherResult netResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult));

        Loading.ReleaseObject();

        if (netResult.isSuccess)
        {
            Debug.Log("GameServer_RavenRemainTransaction() Success");
            stepResult.InitSuccess();
        }
        else
        {
            Debug.Log("GameServer_RavenRemainTransaction() Fail");
            RebootApplication();
            stepResult.InitFail();
        }
    }

    // 게임서버 유저 정보 가져옴
    IEnumerator GameServer_GetUserInfo(ResponseResult stepResult)
    {
        Loading.Create("GameServerRecvUserInfo");

        ODGetUserInfoCommand command = OANetCommand.MakeInstance<ODGetUserInfoCommand>();
        command.Init();
        
        yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));

        ResponseResult result = command.responseResult;  // 결과 처리..
        command.DestroyInstance();

        Loading.ReleaseObject();

        if (result.isSuccess)
        {
            // The reply is not taken from the command; it is fetched from HTTP_Recv by the key
            // "HTTP_UserInfo" and cast.
            HTTP_UserInfo userInfo = (HTTP_UserInfo)HTTP_Recv.instance.GetRecvData("HTTP_UserInfo");
            CRSystem.instance.SetUserInfo(userInfo, true);
            // Logs the login with the gold, tire count and trophy values from PlayerDataBase,
            // after the user info has been applied.
            Generic_HTTP_Log.LogIn(PlayerDataBase.instance.gold, PlayerDataBase.instance.tireCount, PlayerDataBase.instance.trophy);

            stepResult.InitSuccess();
        }
        else
        {
            stepResult.InitFail();

            // 기존유저인데 정보 못가져오는거면 재부팅?
            // (정보도 못가져오는데 리소스업데이트하다 강종 나버리면 연결도 못하는 클라이언트 될 수 있음)
            RebootApplication();
        }
    }

    // 닉네임/이미지 갱신
    IEnumerator GameServer_UpdateUserInfo(ResponseResult stepResult)
    {
        // The loop runs one pass and is left early by break; both skip cases report success, so
        // the lobby chain continues without a request.
        while(true)
        {
            // With global ranking disabled, the profile is never sent.
            if( !ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.GlobalRanking) )
            {
                stepResult.InitSuccess();
                break;
            }

            SocialPlatformData.SocialPlatformUserData socialUserData = SocialPlatformDataBase.instance.userData;
            // An update is sent only when the social platform's nickname or picture URL differs
            // from what CRSystem holds; if both match, there is nothing to do.
            if (CRSystem.instance.nickName.Equals(socialUserData.nickName) && CRSystem.instance.pictureUrl.Equals(socialUserData.profileImageUrl))
            {
                stepResult.InitSuccess();
                break;
            }

            Loading.Create("GameServerRecvUserInfo");

            ODUpdateUserInfoCommand command = OANetCommand.MakeInstance<ODUpdateUserInfoCommand>();
            command.Init();

            yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));

            ResponseResult result = command.responseResult;  // 결과 처리..
            command.DestroyInstance();
            Loading.ReleaseObject();

            if (result.isSuccess)
            {
                stepResult.InitSuccess();
            }
            else
            {
                stepResult.InitFail();
                RebootApplication();
            }
            break;
        }
    }


    IEnumerator GameServer_GetGrandPrixInfo(ResponseResult stepResult)
    {
        Loading.Create("GameServerRecvUserInfo");

        ODGrandPrixInfoCommand command = OANetCommand.MakeInstance<ODGrandPrixInfoCommand>();
        command.Init();

        yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));

        ResponseResult result = command.responseResult;  // 결과 처리..
        command.DestroyInstance();

        Loading.ReleaseObject();

        if (result.isSuccess)
        {
            stepResult.InitSuccess();

            // Reads the grand prix reply from HTTP_Recv and hands it to the grand prix part of
            // EventDataBase.
            HTTP_GrandPrixInfo grandPrixInfo = (HTTP_GrandPrixInfo)HTTP_Recv.instance.GetRecvData("HTTP_GrandPrixInfo");
            EventDataBase.instance.grandPrixDataBase.UpdateServerData(grandPrixInfo);
        }
        else
        {
            stepResult.InitFail();
            RebootApplication();
        }
    }


    // 운전자 목록
    IEnumerator GameServer_GetCharacterList(ResponseResult stepResult)
    {
        Loading.Create("GameServerRecvUserInfo");

        ODCharacterListCommand command = OANetCommand.MakeInstance<ODCharacterListCommand>();
        command.Init();

        yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));

        ResponseResult result = command.responseResult;  // 결과 처리..
        command.DestroyInstance();

        Loading.ReleaseObject();

        if (result.isSuccess)
        {
            stepResult.InitSuccess();

            HTTP_GetCharacterList driver = (HTTP_GetCharacterList)HTTP_Recv.instance.GetRecvData("HTTP_GetCharacterList");
            // The character reply updates CRSystem's driver data.
            CRSystem.instance.UpdateDriverData(driver);
        }
        else
        {
            stepResult.InitFail();
            RebootApplication();
        }
    }

    IEnumerator GameServer_GetItemList(ResponseResult stepResult)
    {
        Loading.Create("GameServerRecvUserInfo");

        ODGetItemListCommand command = OANetCommand.MakeInstance<ODGetItemListCommand>();
        command.Init();
        
        yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));

        ResponseResult result = command.responseResult;  // 결과 처리..
        command.DestroyInstance();

        Loading.ReleaseObject();

        if (result.isSuccess)
        {
            stepResult.InitSuccess();

            HTTP_GetItemList itemList = (HTTP_GetItemList)HTTP_Recv.instance.GetRecvData("HTTP_GetItemList");
            CRSystem.instance.UpdateItemData(itemList);
        }
        else
        {
            stepResult.InitFail();
            RebootApplication();
        }
    }

    // 차량 목록
    IEnumerator GameServer_CarList(ResponseResult stepResult)
    {
        Loading.Create("GameServerRecvUserInfo");

        ODCarListCommand command = OANetCommand.MakeInstance<ODCarListCommand>();
        command.Init();
        
        yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));

        ResponseResult result = command.responseResult;  // 결과 처리..
        command.DestroyInstance();

        Loading.ReleaseObject();

        if (result.isSuccess)
        {
            stepResult.InitSuccess();
            HTTP_GetCarList carList = (HTTP_GetCarList)HTTP_Recv.instance.GetRecvData("HTTP_GetCarList");
            // The car list goes to CarInfoManager; the optional open-spec step later writes into
            // CarInfoManager as well.
            CarInfoManager.instance.UpdateServerData(carList);
        }
        else
        {
            stepResult.InitFail();
            RebootApplication();
        }
    }

    // 차량 오픈 스펙
    IEnumerator GameServer_CarOpenSpec( ResponseResult stepResult )
    {
        Loading.Create( "ResourceLoading" );

        // NetQuery pattern: Build the query, dispatch it with a fresh NetDispatcherResult that
        // holds the outcome, then pull the typed reply with GetReciveData.
        NetQuery.CarOpenSpec query = new NetQuery.CarOpenSpec();
        query.Build();
        NetDispatcherResult netResult = new NetDispatcherResult();

        yield return StartCoroutine( NetDispatcher.instance.DispatchSync( query, netResult ) );

        Loading.ReleaseObject();

        if (netResult.isSuccess)
        {
            stepResult.InitSuccess();
            NetRecive.CarOpenSpec packet = netResult.GetReciveData<NetRecive.CarOpenSpec>();
            CarInfoManager.instance.UpdateServerData(packet);
        }
        else
        {
            stepResult.InitFail();
            RebootApplication();
        }
    }

    // PT 랭킹 정보(기간 PT)
    IEnumerator GameServer_GetRankList(ResponseResult stepResult)
    {
        Loading.Create("GameServerRecvUserInfo");

        ODGetRankListCommand command = OANetCommand.MakeInstance<ODGetRankListCommand>();
        command.Init();

        yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));

        ResponseResult result = command.responseResult;  // 결과 처리..
        command.DestroyInstance();

        Loading.ReleaseObject();

        if (result.isSuccess)
        {
            stepResult.InitSuccess();
            // Rank data is set on CRSystem without passing anything from the reply here.
            CRSystem.instance.SetRankData();
        }
        else
        {
            stepResult.InitFail();
            RebootApplication();
        }
    }

    /// <summary>
    /// Public, unlike the other steps, so code outside this chain can also run it.
    /// </summary>
    public IEnumerator GameServer_MessageList( ResponseResult stepResult )
    {
        Loading.Create( "GameServerRecvUserInfo" );

        NetQuery.MessageList query = new NetQuery.MessageList();
        query.Build();
        NetDispatcherResult netResult = new NetDispatcherResult();

        yield return StartCoroutine( NetDispatcher.instance.DispatchSync( query, netResult ) );

        Loading.ReleaseObject();

        if (netResult.isSuccess)
        {
            stepResult.InitSuccess();
            NetRecive.MessageList packet = netResult.GetReciveData<NetRecive.MessageList>();
            ServerNotifyMsgDataBase.instance.UpdateServerData(packet);
        }
        else
        {
            stepResult.InitFail();
            RebootApplication();
        }
    }

    IEnumerator GameServer_SkillList(ResponseResult stepResult)
    {
        Loading.Create("GameServerRecvUserInfo");

        NetQuery.CarSkillList query = new NetQuery.CarSkillList();
        query.Build();
        NetDispatcherResult netResult = new NetDispatcherResult();

        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult));

        Loading.ReleaseObject();

        if (netResult.isSuccess)
        {
            stepResult.InitSuccess();
            NetRecive.CarSkillList packet = netResult.GetReciveData<NetRecive.CarSkillList>();
            // Skill data is passed to CarInfoManager through a static call, not through its
            // instance.
            CarInfoManager.UpdateServerData(packet);
        }
        else
        {
            stepResult.InitFail();
            RebootApplication();
        }
    }

    // 서버제어값(TireSecond)
    IEnumerator GameServer_ServerEventControl(ResponseResult stepResult)
    {
        Loading.Create("GameServerRecvUserInfo");

        NetQuery.ServerEventControl query = new NetQuery.ServerEventControl();
        query.Build();
        NetDispatcherResult netResult = new NetDispatcherResult();

        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult));

        Loading.ReleaseObject();

        if (netResult.isSuccess)
        {
            stepResult.InitSuccess();
            NetRecive.ServerEventControl packet = netResult.GetReciveData<NetRecive.ServerEventControl>();
            EventDataBase.instance.UpdateServerData(packet);
        }
        else
        {
            stepResult.InitFail();
            RebootApplication();
        }
    }

    // 초대 놀이터
    IEnumerator GameServer_GetInvitationList(ResponseResult stepResult)
    {
        Loading.Create("GameServerRecvUserInfo");

        ODInvitationListCommand command = OANetCommand.MakeInstance<
        												ODInvitationListCommand>();
        command.Init();
        
        yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));

        ResponseResult result = command.responseResult;  // 결과 처리..
        command.DestroyInstance();

        Loading.ReleaseObject();

        if (result.isSuccess)
        {
            stepResult.InitSuccess();

            HTTP_InviteList list = (HTTP_InviteList)HTTP_Recv.instance.GetRecvData("HTTP_InviteList");
            // The invite list is cleared first, so a repeat call replaces entries rather than
            // appending. A reply with invitationsCount 2, for example, leaves exactly two
            // InviteData entries, each read by index.
            CRSystem.instance.inviteDataList.Clear();
            for( int i = 0; i < list.invitationsCount; ++i )
            {
                CRSystem.InviteData data = new CRSystem.InviteData();
                data.userId = list.userId( i );
                data.inviteDate = list.inviteDate( i );
                CRSystem.instance.inviteDataList.Add( data );
            }
        }
        else
        {
            stepResult.InitFail();
            RebootApplication();
        }
    }

    // 트레이드 트로피 테이블
    IEnumerator GameServer_GetTradeTrophyList(ResponseResult stepResult)
    {
        Loading.Create("GameServerRecvUserInfo");

        ODTradeTrophyListCommand command = OANetCommand.MakeInstance<
                                                        ODTradeTrophyListCommand>();
        command.Init();

        yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));

        ResponseResult result = command.responseResult;  // 결과 처리..
        command.DestroyInstance();

        Loading.ReleaseObject();

        if (result.isSuccess)
        {
            stepResult.InitSuccess();

            HTTP_TradeBuyValueList packet = (HTTP_TradeBuyValueList)HTTP_Recv.instance.GetRecvData("HTTP_TradeBuyValueList");
            // TradeCarValueDB.Create builds the trade value table from the reply.
            TradeCarValueDB.instance.Create( packet );
        }
        else
        {
            stepResult.InitFail();
            RebootApplication();
        }
    }
    #endregion

    // 서버 재부팅 (게임 중 아닐때만)    
    // 현재의 데이터로는 서버와 연결조차 못하는 상황이다....
    void RebootApplication()
    {
        // Only opens a Done-style popup with a fixed message; nothing is reset or restarted here,
        // so the caller's own break is what stops the chain.
        PopUp.Create(PopUp.eStyle.Done, null, "", "", "StartUpLobby GameServerData ReciveFail!!");
    }

}
