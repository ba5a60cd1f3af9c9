/*
 * Runs the title screen's startup as a state machine. Update polls m_CurState only for the opening
 * fade, the title animation, the trade value DB load and the final scene switch. Every other step
 * moves forward through a callback. After the service check, and an optional test-ID picker for
 * the custom editor social platform, it initializes the social platform, logs in, and fetches user
 * info and friends. It then logs into the game server and chains requests: user info, ranks,
 * versus list, cars, characters, items, invitations, gifts, optional grand prix info and trade
 * trophy values. Most completion handlers fire the next request. A coroutine then loads server
 * event settings and skills before LoadLobby fades out and Update loads the Lobby scene. Many
 * failure handlers show a Reboot popup whose confirm calls QuitOk.
 */
using UnityEngine;
using System.Collections;

public class Title_cn : TitlePhase {

	//-------------------------------------------------------------------
	// Title
	//-------------------------------------------------------------------	

	public					enum				eState					{ Logo = 0, Title_Fade, Title_Anim, Title_ServiceCheck, Title_Notice, TItle_CheckInputLoginID, Title, Title_SocialReady, Title_SocialLogin, Title_SocialDataLoading, Title_ServerLogin, Title_ReadyStart, Title_LoadTradeCarValueDB, Title_CoroutineNetReciveData, Start, Done }
	/// <summary>
	/// Update has cases only for Title_Fade, Title_Anim, Title, Start and
	/// Title_LoadTradeCarValueDB. In every other state the sequence waits for a callback to move it
	/// on.
	/// </summary>
	protected				eState					m_CurState;
	
	/// <summary>
	/// DoSocialLogin moves this to its next phase just before the platform login request.
	/// </summary>
	public					TitlePhase				touchScreenObject;
	public					TitleAnimSequence		titleAnimSeq;
	/// <summary>
	/// LoadLobby moves this to its next phase as the title fades out.
	/// </summary>
	public					TitlePhase				copyrightLabel;
	public					ContentsGauge			contentsGauge;
	public					UISprite				titleBg;
	public					UILabel					version;
	public					NoticeUrl				noticeUrl;
	public					MainMenu				mainMenu;

	/// <summary>
	/// Test-account picker. Its selection callback is wired in Awake, and it is made visible only
	/// when the social platform is SocialPlatform_Editor_Custom.
	/// </summary>
	public					TestIDInput				m_TestIDInputModule;

	static					int						guestPlayNum;											// Guest Login number

	/// <summary>
	/// Holds the white fade from RunPhase until Title_Fade destroys it, then the black fade from
	/// LoadLobby. Update reads isEnded in both Title_Fade and Start, so it must be set before
	/// either state is polled.
	/// </summary>
	FadeEffect												fade;
	
	/// <summary>
	/// Built once in Awake and passed to SocialPlatform calls, so each platform reply lands in the
	/// matching SocialPlatformHandle_ method.
	/// </summary>
	protected				ResponseHandle.Handle	m_SocialResponse_PlatformInitialize;
	protected				ResponseHandle.Handle	m_SocialResponse_Login;
	protected				ResponseHandle.Handle	m_SocialResponse_GetUserInfo;
	protected				ResponseHandle.Handle	m_SocialResponse_GetFriends;
	protected				ResponseHandle.Handle	m_SocialResponse_GuestLogin;


	//-------------------------------------------------------------------
	//	MonoBehaviour
	//-------------------------------------------------------------------
	protected override void	Awake					()
	{	
		base.Awake();

		// Make Delegate
		m_SocialResponse_PlatformInitialize		= new ResponseHandle.Handle(SocialPlatformHandle_Initialize);
		m_SocialResponse_Login					= new ResponseHandle.Handle(SocialPlatformHandle_Login);
		m_SocialResponse_GetUserInfo			= new ResponseHandle.Handle(SocialPlatformHandle_GetUserInfo);
		m_SocialResponse_GetFriends				= new ResponseHandle.Handle(SocialPlatformHandle_GetFriends);
		m_SocialResponse_GuestLogin				= new ResponseHandle.Handle(SocialPlatformHandle_GuestLogin);

		// m_TestIDInputModule must already be assigned here, or Awake throws. The ID picked in it
		// comes back through OnIDSelectedResponseHandle.
		m_TestIDInputModule.onIDSelectedResponseHandle	= new TestIDInput.OnIDSelectedResponseHandle(OnIDSelectedResponseHandle);
	}

	protected override void Start()
	{
		base.Start();

		// RunPhase sets this state again together with the fade that Title_Fade polls.
		m_CurState = eState.Title_Fade;

		LocalizePool.CreateLocalizeObject();

		// Multi Touch는 얼릉 끈다.
		Input.multiTouchEnabled = false;

		// set sound BGM volume;
		AudioListener.volume = (float)CRSystem.instance.isSound;

		version.alpha = 0f;
	}

	void QuitApplication()
	{
		OSPlatform.instance.QuitApplication();
	}

	void Update()
	{
		// Until isRun is true, no state advances.
		if (isRun == false)		return;


		switch (m_CurState)
		{
		case eState.Title_Fade:
			// Once the opening fade ends, its object is destroyed, fade is cleared for LoadLobby
			// to reassign, and the title animation starts.
			if (fade.isEnded == true)
			{
				GameObject.DestroyImmediate(fade.gameObject);
				fade	= null;
				m_CurState	= eState.Title_Anim;

				titleAnimSeq.Play();
			}
			break;

		case eState.Title_Anim:
			if ((titleAnimSeq.animation.isPlaying == false))
			{
				// When the animation stops, a loading overlay is shown and the service check is
				// sent. CompleteCheckService or FailCheckService releases the overlay, and only
				// CompleteCheckService moves the state on from Title_ServiceCheck.
				Loading.Create(string.Empty);

				// 타이틀에 진입시 항상 체크하도록 함 (수정일 : 2014-07-24)
				Generic_HTTP.CheckService(this.gameObject, HTTP_Recv.instance.WaitForCheckService);
				m_CurState	= eState.Title_ServiceCheck;
			}
			break;

		case eState.Title_ServiceCheck:
			// 서비스 체크
			break;

		case eState.Title_Notice:
			// 공지 체크
			break;

		// The state changes before Initialize is called. This keeps the request from being sent
		// again on the next frame, and a callback fired during the call is not overwritten by this
		// assignment.
		case eState.Title:
			// 서비스 초기화
			m_CurState	= eState.Title_SocialReady;
			SocialPlatform.instance.Initialize(m_SocialResponse_PlatformInitialize);
			break;

		case eState.Title_SocialReady:
			// 소셜 서버에서 초기화 결과 받기 기다려줌
			break;

		case eState.Title_SocialLogin:
			// 소셜 로긴 유저의 액션을 기다려줌
			break;

		case eState.Title_SocialDataLoading:
			// 소셜 상태의 로긴 & 유저 정보 및 친구 목록 가져오기
			break;

		// After the black fade from LoadLobby ends, the Lobby scene loads asynchronously. Done has
		// no case, so Update does nothing from then on.
		case eState.Start:
			// 씬 전환 대기
			if (fade.isEnded == true)
			{
				Loading.Create(string.Empty);
				Debug.Log("Application.LoadLevelAsync Lobby");
				Application.LoadLevelAsync("Lobby");
				m_CurState	= eState.Done;
			}
			break;

		case eState.Title_ServerLogin:
			// 서버로부터의 로긴 결과 기다려줌
			break;

		case eState.Title_LoadTradeCarValueDB:
			// Polled each frame once the trade trophy list has been requested.
			// CompleteTradeTrophyList fills the DB, and this case then drops the overlay and
			// starts the final coroutine.
			if (TradeCarValueDB.instance.m_IsLoadComplete == true)
			{
				Loading.ReleaseObject();
				StartCoroutine(CoroutineNetReciveData());
			}
			break;
		}
	}

	void DoSocialLogin()
	{		
		// The touch screen object is advanced and the state is set before Login, so a reply that
		// arrives during the call is not overwritten.
		touchScreenObject.NextPhase();				// title anim end		

		m_CurState	=  eState.Title_SocialLogin;
		SocialPlatform.instance.Login(m_SocialResponse_Login);
	}

	void SuccessSocialLogin()
	{
		GetSocialUserInfo();
	}

	void FailedSocialLogin()
	{
		// The enum value's name is used as the popup message text. With no target object or
		// callback, nothing here moves the state on from Title_SocialLogin.
		string	message = SocialPlatformDefines.eStringCode.Social_LoginFail.ToString();	// 로그인에 실패했습니다.

		// 팝업
		PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, message);
	}

	void GetSocialUserInfo()
	{
		_RequestGetUserInfo();
	}

	void _RequestGetUserInfo()
	{
		// This is also the retry target named by FailedGetUserInfo's popup, so each retry shows
		// its own loading overlay and resends the request.
		string	message = SocialPlatformDefines.eStringCode.Social_WaitGetUserInfo.ToString();	// 유저 정보를 받아오는 중입니다.

		// UI
		Loading.Create(message);

		SocialPlatform.instance.GetUserInfo(m_SocialResponse_GetUserInfo);

		m_CurState	= eState.Title_SocialDataLoading;
	}

	void GetSocialFriendsInfo()
	{
		string	message = SocialPlatformDefines.eStringCode.Social_WaitFriendsInfo.ToString();

		// UI
		Loading.Create(message);

		// The reply reaches SocialPlatformHandle_GetFriends. FailedGetFriends' popup calls this
		// method again by name.
		SocialPlatform.instance.GetAppFriends(m_SocialResponse_GetFriends);
	}

	/// <summary>
	/// The popup's button names _RequestGetUserInfo, so that method name must not change.
	/// </summary>
	void FailedGetUserInfo()
	{
		// 팝업
		PopUp.Create(PopUp.eStyle.Ok, gameObject, "_RequestGetUserInfo", string.Empty, "RetryNetworkError");	// 데이터를 가져오지 못했습니다.\n다시 시도해 주세요.
	}

	void CompletedReciveSocialData()
	{
		// 유저 정보와 셋팅. 게임서버로 로그인 하러 가냐.
		m_CurState	= eState.Title_ServerLogin;
		// The state is set before Login sends the game-server request.
		Login();
	}

	/// <summary>
	/// The popup's button names GetSocialFriendsInfo, so that method is the retry path and must
	/// keep its name.
	/// </summary>
	void FailedGetFriends()
	{
		// 팝업
		PopUp.Create(PopUp.eStyle.Ok, gameObject, "GetSocialFriendsInfo", string.Empty, "RetryNetworkError");	// 데이터를 가져오지 못했습니다.\n다시 시도해 주세요.
	}
		
	//-------------------------------------------------------------------
	// Callback
	//-------------------------------------------------------------------
	void	SocialPlatformHandle_Initialize			(ResponseResult result)
	{
		Debug.Log("SocialPlatformHandle_Initialize : " + result.isSuccess);

		// Each social handler drops the current overlay before branching. The next step, such as
		// _RequestGetUserInfo or GetSocialFriendsInfo, then creates its own.
		Loading.ReleaseObject();

		if (result.isSuccess == true)
		{
			SocialPlatformResponseResult.Initialize	data = result.GetResultData<SocialPlatformResponseResult.Initialize>();

			// A DoLogin result means the user still has to sign in, and any other success type goes
			// straight to fetching user info. Failure does nothing and stays in Title_SocialReady.
			if (data.successType == SocialPlatformResponseResult.Initialize.eSuccessType.DoLogin)	DoSocialLogin();
			else																		GetSocialUserInfo();
		}
	}

	void	SocialPlatformHandle_Login				(ResponseResult result)
	{
		Debug.Log("SocialPlatformHandle_Login : " + result.isSuccess);

		Loading.ReleaseObject();

		if (result.isSuccess == true)	SuccessSocialLogin();
		else							FailedSocialLogin();
	}

	void	SocialPlatformHandle_GetUserInfo		(ResponseResult result)
	{
		Debug.Log("SocialPlatformHandle_GetUserInfo : " + result.isSuccess);

		Loading.ReleaseObject();

		if (result.isSuccess == true)	GetSocialFriendsInfo();
		else							FailedGetUserInfo();
	}

	void	SocialPlatformHandle_GetFriends			(ResponseResult result)
	{
		Debug.Log("SocialPlatformHandle_GetFriends : " + result.isSuccess);

		Loading.ReleaseObject();

		if (result.isSuccess == true)	CompletedReciveSocialData();
		else							FailedGetFriends();
	}

	void	SocialPlatformHandle_GuestLogin			(ResponseResult result)
	{
		Debug.Log("SocialPlatformHandle_GuestLogin : " + result.isSuccess);
	}

	//-------------------------------------------------------------------
	//	TitlePhase
	//-------------------------------------------------------------------
	public override void RunPhase()
	{
		base.RunPhase();

		// bg is hidden and a white fade is started on the panel. Update waits for this fade in
		// Title_Fade before playing the title animation.
		bg.alpha	= 0;
		fade		= FadeEffect.Shot(panel.gameObject, Color.white, 1.0f, 0.0f, 1.0f, false);
		m_CurState	= eState.Title_Fade;
	}


	//-------------------------------------------------------------------
	// Server Login
	//-------------------------------------------------------------------
	void Login()
	{
		SocialPlatformData.SocialPlatformUserData userData = SocialPlatformDataBase.instance.userData;

		// Sends the social user ID, access token, client ID, channel code, nickname and profile
		// image URL. SocialPlatformDataBase.userData must already be filled, which holds after the
		// friends fetch and on the retry and withdrawal-cancel paths.
		Generic_HTTP.Login(gameObject, HTTP_Recv.instance.WaitForLogin,
                           userData.userID.ToString(),
                           SocialPlatform.instance.GetAssessToken(),
                           SocialPlatform.instance.GetClientID(),
                           Glocalization.instance.server.channeldCode,
                           userData.nickName, userData.profileImageUrl, true
        );
	}

	void LoginCompleteServer()
	{
		HTTP_Login loginResult = (HTTP_Login)HTTP_Recv.instance.GetRecvData("HTTP_Login");

		// The login flags are copied into CRSystem only when a login result is stored. Without
		// one, CRSystem keeps its previous values.
		if (loginResult != null)
		{
			CRSystem.instance.takeTrophy = loginResult.takeTrophy;
			CRSystem.instance.newWeek = loginResult.newWeek;
			CRSystem.instance.newPresent = loginResult.newPresent;
			CRSystem.instance.purchased = loginResult.purchased;
		}

		// User info is requested only if none is cached. An existing loading overlay is relabelled
		// instead of a second one being created. With cached data, the chain continues straight
		// away.
		if (HTTP_Recv.instance.GetRecvData("HTTP_UserInfo") == null)
		{
			if (Loading.currentLoading == null) Loading.Create("GameServerRecvUserInfo");
			else								Loading.currentLoading.SetLabel("GameServerRecvUserInfo");
			Generic_HTTP.GetUserInfo(gameObject, HTTP_Recv.instance.WaitForUserInfo);
		}
		else
		{
			GetUserInfoCompleteServer();
		}


		// 유저 정보를 가져온 후 결제 시스템을 초기화 합니다.
		if (!BillingPlatform.instance.isInitialize)
		{
			// Billing is initialized at most once, with no response handle. This runs whether user
			// info was cached or is still pending.
			BillingPlatformData.InitializeData	initData = BillingPlatformFactory.instance.CreateInitializeData();
			BillingPlatform.instance.Initialize(null, initData);
		}
	}

	void RetryLoginServer()
	{
		// Shows the login overlay again, then repeats the same game-server login request.
		Loading.Create("GameServerLogin");
		Login();
	}

	void FailLogin()
	{
		// 팝업
		PopUp.Create(PopUp.eStyle.None, gameObject, string.Empty, string.Empty, "Reboot");
	}

	void GetUserInfoCompleteServer()
	{
		// The cached user info is pushed into CRSystem. The rank request then carries the app
		// friends list as it is, and a login log with money, tire count and trophies is sent
		// alongside.
		HTTP_UserInfo recvUserInfo	= (HTTP_UserInfo)HTTP_Recv.instance.GetRecvData("HTTP_UserInfo");

		CRSystem.instance.SetUserInfo(recvUserInfo, true);

		// Friend list request
        var userData = SocialPlatformDataBase.instance.userData;
		var friendDataList = SocialPlatformDataBase.instance.friendDataList;

		// 서버에서 알아서 찾아가게 함. 없는 아이디 보내면 알아서 뒈짐
		Generic_HTTP.RankList(gameObject, HTTP_Recv.instance.WaitForGetRank, friendDataList.appFriendList);

		// 랭킹 리스트 요청과 같이 보냄
		Generic_HTTP_Log.LogIn( CRSystem.instance.myMoney, CRSystem.instance.tireCount, CRSystem.instance.myTrophy );
	}

	void UpdateUserInfoCompleteServer()
	{
	}

	void GetUserInfoFailedServer()
	{
		// 팝업
		PopUp.Create(PopUp.eStyle.Done, gameObject, "QuitOk", string.Empty, "Reboot");
	}

	void GetUserInfoRetryServer()
	{
		Loading.Create("GameServerRecvUserInfo");
		Generic_HTTP.GetUserInfo(gameObject, HTTP_Recv.instance.WaitForUserInfo);
	}

	void UpdateUserInfoFailServer()
	{
		// 팝업
		PopUp.Create(PopUp.eStyle.Done, gameObject, "QuitOk", string.Empty, "Reboot");
	}

	void UpdateUserInfoRetryServer()
	{
		Loading.Create("GameServerRecvUpdateUserInfo");

		Generic_HTTP.UpdateUserInfo(gameObject, HTTP_Recv.instance.WaitForUpdateUserInfo);
	}

	void CompleteVersusListServer()
	{
		CRSystem.instance.SetVersusData();

		// From here each completion handler requests the next list: cars, then characters, items,
		// invitations and gifts.
		Generic_HTTP.CarReq(gameObject, HTTP_Recv.instance.WaitForGetCarList);
    }

	void FailVersusListServer()
	{
		Loading.ReleaseObject();
	}

	void GetRankComplelte()
    {
		Debug.Log(this.ToString() + "GetRankComplelte");

		CRSystem.instance.SetRankData();

		// 대결 요청 리스트 가져오기
		Generic_HTTP.GetVersusList(gameObject, HTTP_Recv.instance.WaitForGetVersusList);
	}

	void RetryGetRank()
	{
		// Friend list request
		var friendDataList	= SocialPlatformDataBase.instance.friendDataList;
		// Resends the same rank request as GetUserInfoCompleteServer, without sending the login
		// log again.
		Generic_HTTP.RankList(gameObject, HTTP_Recv.instance.WaitForGetRank, friendDataList.appFriendList);
	}

	void FailedGetRank()
	{
		PopUp.Create(PopUp.eStyle.Done, gameObject, "QuitOk", string.Empty, "Reboot");
	}

	void CarListCompleteServer()
	{
		Debug.Log("[Title::CarListCompleteServer]");

		bool isNewEventCar = false;

		HTTP_GetCarList recvCarList = (HTTP_GetCarList)HTTP_Recv.instance.GetRecvData("HTTP_GetCarList");

		// The stored car list is merged into CarInfoManager before the next request is sent.
		CarInfoManager.instance.UpdateServerData(recvCarList);

		// 당첨 받아야 하냐
		if (isNewEventCar)
		{
			//이벤트 차량
			Generic_HTTP.GiveEventCar(gameObject, HTTP_Recv.instance.WaitForGiveEventCar, 23);	// 광복절 태혁이
		}
		else
		{
			Generic_HTTP.CharacterList(gameObject, HTTP_Recv.instance.WaitForGetCharacterList);
		}
	}

	void RetryCarList()
	{
		Generic_HTTP.CarReq(gameObject, HTTP_Recv.instance.WaitForGetCarList);
	}

	void CompleteGiveEventCarServer()
	{
		HTTP_GiveEventCar recvEventCar = (HTTP_GiveEventCar)HTTP_Recv.instance.GetRecvData("HTTP_GiveEventCar");

		// The car is looked up by name. If it is found, it is marked owned with the server's
		// sequence number. If not, only the log and the character list request happen.
		CarDynamicData myCarData = CarInfoManager.instance.GetCarDataByName("Taegeuk");

		if (myCarData != null)
		{
			myCarData.carSeq	= recvEventCar.carSeq;
			myCarData.isHaveCar = true;
		}

		Generic_HTTP_Log.EventCarGive31(23); // 광복절 태혁이

		// 다음 단계 진행
		Generic_HTTP.CharacterList(gameObject, HTTP_Recv.instance.WaitForGetCharacterList);
	}

	void FailGiveEventCarServer()
	{
		Loading.ReleaseObject();
		PopUp.Create(PopUp.eStyle.Done, gameObject, "QuitOk", string.Empty, "Reboot");
	}

	void RetryGiveEventCarServer()
	{
		//이벤트 차량 : 태혁이
		Generic_HTTP.GiveEventCar(gameObject, HTTP_Recv.instance.WaitForGiveEventCar, 23);	// 광복절 태혁이
	}

	void CarListFailServer()
	{
		Debug.Log("[CarListRecvFailServer]");
		Loading.ReleaseObject();
		PopUp.Create(PopUp.eStyle.Done, gameObject, "QuitOk", string.Empty, "Reboot");
	}

	void GetCharacterListCompleteServer()
	{
		Debug.Log("[GetDriverListCompleteServet]");

		HTTP_GetCharacterList recvDriverList = (HTTP_GetCharacterList)HTTP_Recv.instance.GetRecvData("HTTP_GetCharacterList");
		CRSystem.instance.UpdateDriverData(recvDriverList);

		Generic_HTTP.GetItemList(gameObject, HTTP_Recv.instance.WaitForGetItemList);
	}

	/// <summary>
	/// Leaves Title_LoadTradeCarValueDB at once, loads the server event settings and the skill list,
	/// then goes to the lobby.
	/// </summary>
	IEnumerator CoroutineNetReciveData()
	{
		// This is set before the first yield, so it takes effect while StartCoroutine is still
		// running in Update. Update then stops polling Title_LoadTradeCarValueDB, and the
		// coroutine is not started twice.
		m_CurState	= eState.Title_CoroutineNetReciveData;

		yield return StartCoroutine(RequestServerEventControl());
		yield return StartCoroutine(RequestSkillList());

		LoadLobby();
	}

	IEnumerator RequestSkillList()
	{
		NetQuery.CarSkillList query = new NetQuery.CarSkillList();
		query.Build();

		NetDispatcherResult	netResult = new NetDispatcherResult();
		// DispatchSync runs as a nested coroutine and writes its outcome into netResult. A network
		// error skips both the popup and the update, so the sequence still goes on to LoadLobby.
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));

		if (netResult.isNetError == false)
		{
			if (netResult.isSuccess == false)
			{
				// A server-side failure opens the reboot popup and waits until its confirm quits
				// the application.
				yield return StartCoroutine(OpenRebootPopupAndWait());
				yield break;
			}

			NetRecive.CarSkillList	recvPacket = netResult.GetReciveData<NetRecive.CarSkillList>();
			CarInfoManager.UpdateServerData(recvPacket);
		}
	}

	// 운영 서버 : 서버 이벤트 컨트롤 서버에 요청한다
	IEnumerator RequestServerEventControl()
	{
		NetQuery.ServerEventControl query = new NetQuery.ServerEventControl();
		query.Build();

		NetDispatcherResult	netResult = new NetDispatcherResult();
		// Same pattern as RequestSkillList: a network error skips the update, and a failed reply
		// waits on the reboot popup.
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));

		if (netResult.isNetError == false)
		{
			if (netResult.isSuccess == false)
			{
				yield return StartCoroutine(OpenRebootPopupAndWait());
				yield break;
			}

			NetRecive.ServerEventControl	recvPacket = netResult.GetReciveData<NetRecive.ServerEventControl>();
			EventDataBase.instance.UpdateServerData(recvPacket);
		}
	}

	protected bool m_IsClosedRebootPopup;
	IEnumerator OpenRebootPopupAndWait()
	{
		// Reset before opening the popup, so a true value left from an earlier popup cannot end
		// the wait at once.
		m_IsClosedRebootPopup = false;

		// 팝업
		PopUp.Create(PopUp.eStyle.Done, gameObject, "RebootOK", string.Empty, "Reboot");


		// Started by name so that WaitRebootPopupResult can stop itself with StopCoroutine using
		// the same string.
		yield return StartCoroutine("WaitRebootPopupResult");
	}

	void	RebootOK							()
	{
		m_IsClosedRebootPopup = true;
	}

	IEnumerator	WaitRebootPopupResult				()
	{
		while (true)
		{
			// Yields first, so the flag is checked from the next frame onward, once per frame.
			yield return null;

			if (m_IsClosedRebootPopup == true)
			{
				m_IsClosedRebootPopup = false;

				HTTP_Login	loginResult	= (HTTP_Login)HTTP_Recv.instance.GetRecvData("HTTP_Login");

				// Logout is requested only if a login result is stored, and quitting does not wait
				// for its reply.
				if (loginResult != null)	Generic_HTTP.Logout(gameObject, HTTP_Recv.instance.WaitForLogout);

				PopUp.ReleaseObject();
				StopCoroutine("WaitRebootPopupResult");

				OSPlatform.instance.QuitApplication();
				break;
			}
		}
	}

	void GetCharacterListFailServer()
	{
		Loading.ReleaseObject();
		PopUp.Create(PopUp.eStyle.Done, gameObject, "QuitOk", string.Empty, "Reboot");
	}

	void RetryCharacterList()
	{
		Generic_HTTP.CharacterList(gameObject, HTTP_Recv.instance.WaitForGetCharacterList);
	}

	void GetItemListCompleteServer()
	{
		Debug.Log("[ShopMain::GetItemListcompleteServer]");

		Loading.ReleaseObject();
		HTTP_GetItemList recvData = (HTTP_GetItemList)HTTP_Recv.instance.GetRecvData("HTTP_GetItemList");
		CRSystem.instance.UpdateItemData(recvData);

		Generic_HTTP.InvitationList(gameObject, HTTP_Recv.instance.WaitForInviteList);
	}

	void GetItemListFailServer()
	{
		Loading.ReleaseObject();
		PopUp.Create(PopUp.eStyle.Done, gameObject, "QuitOk", string.Empty, "Reboot");
	}

	void RetryItemList()
	{
		Generic_HTTP.GetItemList(gameObject, HTTP_Recv.instance.WaitForGetItemList);
	}

	void InviteListCompleteServer()
	{
		Debug.Log("[InviteListCompleteServer]");
		HTTP_InviteList recvData = (HTTP_InviteList)HTTP_Recv.instance.GetRecvData("HTTP_InviteList");
		if (recvData != null)
		{
			CRSystem.instance.inviteDataList.Clear();
			// The list is cleared first, so this result replaces the earlier entries. Entries are
			// read by index up to invitationsCount. If no data is stored, the old list stays and
			// the gift request is still sent.
			for (int i = 0; i < recvData.invitationsCount; ++i)
			{
				CRSystem.InviteData tempInvite = new CRSystem.InviteData();
				tempInvite.userId = recvData.userId(i);
				tempInvite.inviteDate = recvData.inviteDate(i);
				CRSystem.instance.inviteDataList.Add(tempInvite);
			}
		}

		// 선물 리스트 요청
		Generic_HTTP.GiftList(gameObject, HTTP_Recv.instance.WaitForGiftList);
	}

	void InviteListFailerver()
	{
		Loading.ReleaseObject();

		PopUp pop = PopUp.Create(PopUp.eStyle.Done, gameObject, "QuitOk", string.Empty, "Reboot");
		pop.SetLabelSize(24, 24);
	}

	void RetryInviteList()
	{
		Generic_HTTP.InvitationList(gameObject, HTTP_Recv.instance.WaitForInviteList);
	}

	public void GiftListCompleteServer()
	{
		Debug.Log("[GiftListCompleteServer]");

		// 일본 버전에서는 그랑프리가 없음
		if (Glocalization.instance.spec.enableGrandPrix)
		{
			// With grand prix enabled, the trade list waits for CompleteGrandPrixInfoServer. Both
			// paths end by entering Title_LoadTradeCarValueDB and requesting the trade trophy
			// list.
			Generic_HTTP.GrandPrixInfo(gameObject, HTTP_Recv.instance.WaitForGrandPrixInfo);
		}
		else
		{
			// A loading overlay is created on both paths because Update releases it when the trade
			// value DB finishes loading.
			Loading.Create(string.Empty);
			m_CurState	= eState.Title_LoadTradeCarValueDB;
			Generic_HTTP.TradeTrophyList(gameObject, HTTP_Recv.instance.WaitForTradeTrophyList);
		}
	}

	public void GiftListFailServer()
	{
		Debug.Log("[GiftListFail]");
		Loading.ReleaseObject();

		PopUp pop = PopUp.Create(PopUp.eStyle.Done, gameObject, "QuitOk", string.Empty, "Reboot");
		pop.SetLabelSize(24, 24);
	}

	public void CompleteGrandPrixInfoServer()
	{
		Debug.Log("[CompleteGrandPrixInfoServer]");

		Loading.Create(string.Empty);

		HTTP_GrandPrixInfo result = (HTTP_GrandPrixInfo)HTTP_Recv.instance.GetRecvData("HTTP_GrandPrixInfo");
		// Only the exact status string "004" marks the event inactive. Every other status marks it
		// active.
		if (result.status == "004")
		{
			EventDataBase.instance.grandPrixDataBase.isEventActive = false;
		}
		else
		{
			EventDataBase.instance.grandPrixDataBase.isEventActive = true;
		}

		m_CurState = eState.Title_LoadTradeCarValueDB;
		Generic_HTTP.TradeTrophyList(gameObject, HTTP_Recv.instance.WaitForTradeTrophyList);
	}

	void CompleteTradeTrophyList()
	{
		// Fills TradeCarValueDB from the stored buy-value list. Update then waits in
		// Title_LoadTradeCarValueDB for its load-complete flag.
		TradeCarValueDB.instance.Create((HTTP_TradeBuyValueList)HTTP_Recv.instance.GetRecvData("HTTP_TradeBuyValueList"));
	}

	public void FailGrandPrixInfoServer()
	{
		Debug.Log("[FailGrandPrixInfoServer]");

		Loading.ReleaseObject();

		PopUp pop = PopUp.Create(PopUp.eStyle.Done, gameObject, "QuitOk", string.Empty, "Reboot");
		pop.SetLabelSize(24, 24);
	}

	//-------------------------------------------------------------------
	//	CRSystem
	//-------------------------------------------------------------------
	void NextScene()
	{
		LoadLobby();
	}

	public void LoadLobby()
	{
		// Entering Start makes Update wait on the black fade created below, then load the Lobby
		// scene. The UI selection is cleared, and the title ad banner is hidden when that setting
		// is on.
		m_CurState	= eState.Start;

		copyrightLabel.NextPhase();


		version.alpha = 0;
		Loading.ReleaseObject();
		fade = FadeEffect.Shot(transform.parent.gameObject, Color.black, 0.0f, 1.0f, 0.3f, false);

		UICamera.selectedObject	= null;

		if (Glocalization.instance.system.enableTitleADBanner == true)
		{
			Plugins.HideBanner();
		}
	}

	void RestartGame()
	{
		if (Glocalization.instance.system.enableTitleADBanner == true)
		{
			Plugins.HideBanner();
		}
		// The banner is hidden first, then the application is rebooted through OSPlatform.
		OSPlatform.instance.RebootApplication();
	}

	void CompleteCheckService()
	{
		Loading.ReleaseObject();
		// The test-account picker is for the custom mode only; the other platforms sign in at once.
		if (SocialPlatform.instance is SocialPlatform_Editor_Custom)
		{
			// Update has no case for this state, so the sequence waits here until
			// OnIDSelectedResponseHandle sets Title.
			m_CurState = eState.TItle_CheckInputLoginID;
			m_TestIDInputModule.SetVisible(true);
		}
		else
		{
			m_CurState = eState.Title;
		}
	}

	protected void	OnIDSelectedResponseHandle			(string ID)
	{
		var editor	= SocialPlatform.instance as SocialPlatform_Editor_Custom;
		// If the platform is not the custom editor one, an error is logged and the state stays in
		// TItle_CheckInputLoginID.
		if (editor == null)
		{
			Debug.LogError("do change EditorMode by Glocalization.socialPlatform");
			return;
		}

		m_TestIDInputModule.SetVisible(false);
		// The chosen ID is stored on the platform before the state is set to Title, so the next
		// Update starts Initialize with that ID.
		editor.loginID	= ID;
		m_CurState		= eState.Title;
	}


	void FailCheckService()
	{
		Loading.ReleaseObject();
		// Confirming this popup runs QuitOk.
		PopUp.Create(PopUp.eStyle.Done, gameObject, "QuitOk", string.Empty, "SVC_9001");
	}

	void FailNoticeService()
	{
		Loading.ReleaseObject();
	}

	void QuitOk()
	{
		// Logout call
		HTTP_Login loginResult	= (HTTP_Login)HTTP_Recv.instance.GetRecvData("HTTP_Login");

		// The logout request is sent only when a login result is stored. The application then
		// quits without waiting for the reply.
		if (loginResult != null)	Generic_HTTP.Logout(gameObject, HTTP_Recv.instance.WaitForLogout);

		PopUp.ReleaseObject();
		// Quit
		OSPlatform.instance.QuitApplication();
	}

	void UnRegisterPopUpOk()
	{
		PopUp.ReleaseObject();
		// Unregisters through the plugin, then logs out if a login result exists. The application
		// is not quit here.
		Plugins.UnregisterKakao();

		// 로그아웃
		HTTP_Login loginResult	= (HTTP_Login)HTTP_Recv.instance.GetRecvData("HTTP_Login");

		if (loginResult != null)	Generic_HTTP.Logout(gameObject, HTTP_Recv.instance.WaitForLogout);
	}

	void CancelWithdrawalOk()
	{
		// 팝업 및 로딩 UI 진행
		PopUp.ReleaseObject();
		// The popup is closed and a loading overlay is shown while the cancel request is pending.
		Loading.Create(string.Empty);


		Generic_HTTP.CancelWithDrawal(gameObject, HTTP_Recv.instance.WaitForCancelWithdrawal);
	}

	void CancelWithDrawalCompleteServer()
	{
		Loading.ReleaseObject();

		// 팝업 및 로딩 UI 진행
		PopUp pop = PopUp.Create(PopUp.eStyle.Done, gameObject, "CompleteCancelWithDrawalOk", string.Empty, "CompleteCancelWithDrawal");
		pop.SetLabelSize(24, 24);
	}

	void CompleteCancelWithDrawalOk()
	{
		// 탈퇴 후 자동 로그인
		Loading.Create("GameServerLogin");
		// The completion popup's button leads here, and the game-server login is repeated with the
		// stored social user data.
		Login();
	}

	void BlockUserOpenURL()
	{
		// Both the popup and the loading overlay are released before the external page is opened.
		PopUp.ReleaseObject();
		Loading.ReleaseObject();

		Application.OpenURL("http://support.example/mail_new/_NoMemberAsk.asp");
	}
}
