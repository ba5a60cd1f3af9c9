/*
 * Drives the lobby screen: it makes one hidden copy of each menu prefab next to this object, gives
 * each copy the shared viewport, title, money and tire widgets, and then shows one menu at a time.
 * Control follows the PhaseComponent table. Update runs the handler for the current phase. Create
 * loads and clones the prefabs and starts a coroutine that moves through Connecting to Init, and
 * Init sets up every menu and ends in Process, which does nothing. The selected menu is kept here
 * and in CRSystem.instance.selectMenu. Tabs, the return button and versus setup all switch menus
 * through VisibleMenu, which updates the menu objects, checkboxes and return button together.
 */
using UnityEngine;
using System.Collections;

//! entrance of lobby scene implements by Generic memthod
public class Generic_MainMenu : PhaseComponent
{
	// Custom & UI Design & Phase diagram.
	public UIButton[]			menuButton;
	public UIButton				returnButton;
	public UISprite				returnSprite;
	
    // Custom & UI Design & Phase diagram - checkbox.
	public UICheckbox[]	        checkBox;
	
	//! 현재 드라이버 아이콘.
	public UISprite				driverIcon;

	// New표시.
	public GameObject			m_NewMarkShop;		// 상점 New표시.
	public GameObject			m_NewMarkMyCarHouse;// 차고 New표시.
	public GameObject			m_NewMarkDriver;	// 드라이버 New표시.
	public GameObject			m_NewMarkMailBox;	// 우편 New표시.
	public GameObject			m_NewMarkInvite;	// 초대 New표시.

	/// <summary>
	/// The widgets below are handed by reference to every menu component in the Setting* methods,
	/// so all menus drive the same car view, rank list, title, money display and tire board.
	/// </summary>
	public ViewPortCar			viewPortCar;
	public ViewPortRank			viewPortRank;

	public TitleMenu			titleMenu;
	public MoneyInfo			moneyInfo;
	public TireBoard			tireBoard;

	public GameObject			viewPort;
	
	/// <summary>
	/// Assigned at runtime by SettingMyCarHouseMain with the garage menu's component rather than in
	/// the Inspector.
	/// </summary>
	[HideInInspector]
	public MyCarHouseMain		myCarRoom;
	
	// Current Menu.
	public CRSystem.eSelectMenu		currentMenu
	{
		get{ return _currentMenu;}
		set
		{
			_currentMenu = value;

			// Every assignment is mirrored into CRSystem so the choice outlives this component;
			// Init reads it back to reopen the same menu on the next lobby entry.
			CRSystem.instance.selectMenu	= _currentMenu;
		}
	}

	/// <summary>
	/// Bound to OnGlobalRankingPopupResult in Create and passed to each global ranking popup this
	/// menu opens.
	/// </summary>
	protected PopupStd.ResultHandle	m_GlobalRankingPopupResultHandle;

	// Initialize
	CRSystem.eSelectMenu	_currentMenu		= CRSystem.eSelectMenu.MainRankRoot;

	/// <summary>
	/// Maps the menu enum value (as int) to its loaded prefab; only the cloning loop in Create
	/// reads it.
	/// </summary>
	Hashtable		hashPrefab = new Hashtable();
	/// <summary>
	/// Maps a prefab name to its live hidden clone. Every lookup uses eSelectMenu.ToString(), so a
	/// prefab is found only when its name equals its enum member, e.g. the ShopMain prefab under
	/// "ShopMain"; any other name gives null.
	/// </summary>
	Hashtable		hashGameObject = new Hashtable();


	/// <summary>
	/// Set only at the end of Init, so instance stays null while the lobby is still creating or
	/// syncing.
	/// </summary>
	protected static Generic_MainMenu ms_Instance = null;
    
    public static Generic_MainMenu instance
    {
        get
        {
            return ms_Instance;
        }
    }

	public override void Create()
	{
        Debug.Log("MainMenu Create in");

		// Counts lobby entries. Create raises it before SyncServerData reads it, so the first
		// entry sees 1 and skips the user-info request.
		CRSystem.instance.lobbyInitCount = CRSystem.instance.lobbyInitCount + 1;
		
		Input.multiTouchEnabled = false;

		// Replaces the Inspector array with every UIButton under this object; EnableMenuButtons
		// toggles exactly this set.
		menuButton = GetComponentsInChildren<UIButton> ();


		// Hash - Prefab & GameObject.
		hashPrefab[(int)CRSystem.eSelectMenu.MainRankRoot] = (GameObject)UnityEngine.Resources.Load("UI/Prefabs/MainRankRoot");
		// Each menu is loaded once from Resources; a wrong path leaves a null entry that the
		// cloning loop below cannot instantiate.
		hashPrefab[(int)CRSystem.eSelectMenu.ShopMain] = (GameObject)UnityEngine.Resources.Load("UI/Prefabs/ShopMain");
		hashPrefab[(int)CRSystem.eSelectMenu.MyCarHouseMain] = (GameObject)UnityEngine.Resources.Load("UI/Prefabs/MyCarHouseMain");
		hashPrefab[(int)CRSystem.eSelectMenu.DriverMain] = (GameObject)UnityEngine.Resources.Load("UI/Prefabs/DriverMain");
		hashPrefab[(int)CRSystem.eSelectMenu.Gift] = (GameObject)UnityEngine.Resources.Load("UI/Prefabs/Gift");
		hashPrefab[(int)CRSystem.eSelectMenu.InviteFriend] = (GameObject)UnityEngine.Resources.Load("UI/Prefabs/InviteFriend");
		hashPrefab[(int)CRSystem.eSelectMenu.VersusMain] = (GameObject)UnityEngine.Resources.Load("UI/Prefabs/VersusMain");
		
		m_GlobalRankingPopupResultHandle	= OnGlobalRankingPopupResult;

		foreach( DictionaryEntry hashElement in hashPrefab )
		{
			GameObject srcObject = (GameObject)hashElement.Value;
			
			GameObject copyObject = (GameObject)GameObject.Instantiate(srcObject);
			
			Transform copyTransform = copyObject.transform;
			// The clones become siblings of this object, at unit scale and at the parent's origin.
			copyTransform.parent = transform.parent;
			copyTransform.localScale = Vector3.one;
			copyTransform.localPosition = Vector3.zero;
			// Instantiate appends "(Clone)" to the name; restoring the prefab name keeps the key
			// equal to the enum name that every lookup uses.
			copyObject.name = srcObject.name;
			
			hashGameObject[copyObject.name] = copyObject;
			// Every clone starts hidden; Init and VisibleMenu decide which one shows.
			NGUITools.SetActive(copyObject, false);
		}
		
		// The global listener volume comes from the saved sound setting: 0 silences all audio, 1
		// plays at full volume.
		AudioListener.volume = (float)CRSystem.instance.isSound;
		
		// Start Scene.
		StartCoroutine(StartUpLobbyScene());
	}
	
	/// <summary>
	/// Startup sequence: phase is Connecting while the server sync runs, then Init, which Update
	/// executes on a later frame.
	/// </summary>
	IEnumerator StartUpLobbyScene()
	{
		// Connecting has no override here, so Update does nothing until the sync finishes.
		phase = ePhase.Connecting;
		
        // 게임 정보를 갱신.
        yield return (StartCoroutine(SyncServerData()));

		phase = ePhase.Init;
		
		yield break;
	}
	
	/// <summary>
	/// The body runs at most once, because the loop always leaves through break or yield break. On
	/// the first lobby entry it returns at once. On later entries it shows a loading overlay,
	/// requests user info, hides the overlay, and then either stores the result in CRSystem or
	/// opens the reboot popup.
	/// </summary>
	IEnumerator SyncServerData()
	{
		while(true)
		{
			if(CRSystem.instance.lobbyInitCount == 1)
			{
				break;
			}
			
			// 로딩 시작.
			Loading.Create(string.Empty);
			
			ODGetUserInfoCommand	commandGetUserInfo	= OANetCommand.MakeInstance<ODGetUserInfoCommand>();
			commandGetUserInfo.Init();
			yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(commandGetUserInfo));
			ResponseResult			result				= commandGetUserInfo.responseResult;
			commandGetUserInfo.DestroyInstance();
			
			// 로딩 끝.
			Loading.ReleaseObject();
			
			// A failure stores nothing and the coroutine still ends, so StartUpLobbyScene moves on
			// to Init behind the reboot popup, using whatever user data CRSystem already holds.
			if(result.isSuccess == true)
			{
				// 메인 캐릭터 코드 설정.
				HTTP_UserInfo recv = (HTTP_UserInfo)HTTP_Recv.instance.GetRecvData("HTTP_UserInfo");
				CRSystem.instance.SetUserInfo(recv, false);
				
                Debug.Log("GetUserInfoComplelte");
			}
			else
			{
				// 재접속 창.
				RebootApplicationPopup.Create();
			}
			yield break;
		}
	}
	
	/// <summary>
	/// Hides all five new marks first, then turns back on those whose condition holds: driver and
	/// shop from Glocalization options, mailbox through GiftIconVisible, garage when CarInfoManager
	/// reports a new car. The invite mark is never turned on here.
	/// </summary>
	void UpdateNewMarkUI()
	{
		// Initialize NewMark.
		NNUtil.SetActive(m_NewMarkShop, false);
		NNUtil.SetActive(m_NewMarkMyCarHouse, false);
		NNUtil.SetActive(m_NewMarkDriver, false);
		NNUtil.SetActive(m_NewMarkMailBox, false);
		NNUtil.SetActive(m_NewMarkInvite, false);
		
		if( Glocalization.instance.option.isVisibleLobbyDriverTabNewIcon == true )
			NNUtil.SetActive(m_NewMarkDriver, true);
		
		if( Glocalization.instance.option.isVisibleLobbyShopTabNewIcon == true )
			NNUtil.SetActive(m_NewMarkShop, true);


		// Gift New Mark.
		GiftIconVisible();
		
		// Mycar New Mark.
		if(CarInfoManager.instance.isNewCarInDataBase==true)
		{
			NNUtil.SetActive(m_NewMarkMyCarHouse, true);
		}
	}
	
	/// <summary>
	/// Runs once when phase is Init. It resets the player model and puts CRSystem into lobby mode
	/// with normal play. It then sets up every menu copy, which needs the clones made in Create.
	/// Last, it refreshes the marks, restores the selected menu and switches to Process.
	/// </summary>
	public override void Init()
	{
		// Clear Player Model.
		Player.instance.Clear();
		Player.instance.ReleasePlayerModel();
		
		// change mode lobby setting
		CRSystem.instance.mode			= CRSystem.eMode.Lobby;
		CRSystem.instance.playMode		= CRSystem.ePlayMode.NormalPlay;
		
		// scene child object init
		SettingMainRankRoot();
		SettingMyCarHouseMain();
		SettingShop();
		SettingDriver();
		SettingGift();
		SettingInvite();
		SettingVersusMain();
		SetVersusNumIcon();

		GlobalRankingDataBase.instance.ResetUpdateTime();

        UpdateNewMarkUI();

		// receive function pointer assign
		foreach( UICheckbox c in checkBox )
		    c.onStateChange = OnChangeCheckBoxState;

        // check box on value.
		if( CRSystem.instance.selectMenu != CRSystem.eSelectMenu.MAX_COUNT_SELECT_MENU )
			currentMenu		= CRSystem.instance.selectMenu;
		else
			currentMenu		= CRSystem.eSelectMenu.MainRankRoot;

		// Runs after currentMenu is restored because SetReturnButton inside it picks the button
		// state from currentMenu.
		ClearVersusMode();
		
        // 로비에서 최초 실행시.
		NotifyPopupManager.instance.Execute(NotifyPopupDatabase.eStageType.Lobby);

		// Shows the restored menu without hiding another, since every clone is still hidden; if no
		// clone matches the name, all menus stay hidden. SetChecked leaves MainRankRoot unchecked.
		GameObject menuObject = (GameObject)hashGameObject[currentMenu.ToString()];
		if(menuObject != null) {
			NGUITools.SetActiveSelf(menuObject, true);
			menuObject.SendMessage("Visible", true);
			SetChecked( currentMenu );
		}
		
		// Driver Thumbnail.
		SetChangeDriverIcon(CRSystem.instance.GetSelectDriver());
		
		// GiftIcon Visible.
		GiftIconVisible();

		// set Versus Request Number Icon
		SetVersusNumIcon();
		
		// Timer Sync.
		Timer.instance.SyncServerTireCount();
        
        // Published only after all menus are set up, so code reaching instance finds a ready
        // lobby.
        ms_Instance = this;
		
		// Moving to Process keeps Update from running Init again on the next frame.
		phase = ePhase.Process;
	}
	
	void PopupFunc()
	{
		VisibleMenu(currentMenu, CRSystem.eSelectMenu.VersusMain);
	}
	
	void OpenReview()
	{
        StartCoroutine(WaitForEventReview());
    }

    /// <summary>
    /// Shows a loading overlay, runs one synchronous server command, and then calls CompleteReview
    /// on success or FailReview with the server error code.
    /// </summary>
    IEnumerator WaitForEventReview()
	{
		Loading.Create(string.Empty);
		
		ODEventReviewCommand	command	= OANetCommand.MakeInstance<ODEventReviewCommand>();
		command.Init();
		yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));
		ResponseResult			result	= command.responseResult;
		command.DestroyInstance();
		
		Loading.ReleaseObject();
		
		if(result.isSuccess == true)
		{
			// 성공.
			CompleteReview();
		}
		else
		{
			// 실패.
			FailReview(result.errorCode);
		}
        yield break;
	}
	
	void CompleteReview()
	{
		Loading.ReleaseObject();

		// The reward comes from the cached response; with no cached HTTP_Event the money is left
		// alone and the store page is not opened.
		HTTP_Event recv = (HTTP_Event)HTTP_Recv.instance.GetRecvData("HTTP_Event");
		if( recv != null )
		{
			// 보상 받음.
			CRSystem.instance.myMoney = recv.remainGoldAmt;
			moneyInfo.myMoney = CRSystem.instance.myMoney;
		
			// 안드로이드 마켓으로 갑니당~
			Application.OpenURL("market://details?id=com.jalvetro.chachacha");
		}
	}
	
	void FailReview(string errorCode)
	{
		// Shows an error popup aimed at this object, with the server error code as its argument.
		PopUp module = PopUp.Create(PopUp.eStyle.Done, gameObject, "FailReview", string.Empty, "NetworkError", new object[]{errorCode});
		module.SetLabelSize(24, 24);
	}
	
	public override void Process()
	{
	}

	public override void Clear()
	{
	}
	public override void Release()
	{
	}
	
	public void VisibleOptionButton(bool flag)
	{
	}

	// setting versus
	public void SettingVersus(long versusAccountSeq, long matchNo, string gameMode)
	{
		// Server game modes: "001" selects Normal, "002" selects Hard, and any other code keeps
		// the current play level.
		if( gameMode == "001" )
			CRSystem.instance.playLevel = CRSystem.ePlayLevel.Normal;
		else if( gameMode == "002" )
			CRSystem.instance.playLevel = CRSystem.ePlayLevel.Hard;

		SettingVersus( versusAccountSeq, matchNo );
	}

	public void SettingVersus(long versusAccountSeq, long matchNo)
	{
		// Versus mode must be set before SetReturnButton, which reads playMode to choose the
		// versus sprite.
		CRSystem.instance.playMode				= CRSystem.ePlayMode.VersusPlay;
		
		SetReturnButton();
		
		CRSystem.instance.versusAccountSeq		= versusAccountSeq;
		CRSystem.instance.versusMatchNo			= matchNo;
		
		viewPortCar.UpdateReadyButtonUI();
			
			// Opens the garage so a car can be picked; OnMyCarButton does nothing if the garage is
			// already open.
			OnMyCarButton();
	}
	
	/// <summary>
	/// Resets CRSystem's versus state, then updates the return button and the ready button from it;
	/// Init calls this, so each lobby entry starts outside versus mode.
	/// </summary>
	public void ClearVersusMode()
	{
		CRSystem.instance.ClearVersusMode();
		
		SetReturnButton();
		
		viewPortCar.UpdateReadyButtonUI();
	}
	
	/// <summary>
	/// Three states. Versus mode shows the versus sprite and keeps the button enabled on any menu.
	/// Otherwise the main rank view disables it, and any other menu enables it as a back button.
	/// </summary>
	public void SetReturnButton()
	{
		// Versus.
		if( CRSystem.instance.playMode == CRSystem.ePlayMode.VersusPlay )
		{
			returnSprite.spriteName = "BTVSModeMain";
			returnButton.isEnabled = true;
		}
		else
		{
			if( currentMenu == CRSystem.eSelectMenu.MainRankRoot )
			{
				returnButton.isEnabled = false;
				
				returnSprite.spriteName = "BtBack2";
			}
			else
			{
				returnButton.isEnabled = true;
				
				returnSprite.spriteName = "BtBack0";
			}
		}
	}

	//! 드라이버 아이콘 변경.
	public void SetChangeDriverIcon(CRSystem.eDriverType charNo)
	{
		// Builds the sprite name from the driver number: type 0 gives "PTDriverPc", type 3 gives
		// "PTDriverPc3". Nothing happens without a driverIcon.
		if( driverIcon != null )
		{
			string prefixStr	= "PTDriverPc";
			
			string sendStr		= string.Empty;
			int id				= (int)charNo;
			if( id != 0 )
				sendStr		= id.ToString();
			
			string spriteName		= prefixStr + sendStr;
			driverIcon.spriteName			= spriteName;
		}
	}
	
	void Start()
	{
	}
	
	void Update()
	{
		// Each frame calls the handler for the current phase from the table that
		// PhaseComponent.Awake builds; with the default phase value Create, the first frame runs
		// Create.
		phaseProc[(int)phase]();
	}

	public void EnableMenuButtons( bool flag )
	{
		foreach( UIButton m in menuButton )
			m.isEnabled = flag;
	}
	/// <summary>
	/// Each Setting* method follows one pattern. It fetches the hidden clone by enum name and
	/// activates it. It gives the clone's component the shared widgets and a reference to this
	/// menu, then hides the clone again. A missing component logs an error and pauses the editor,
	/// but the assignments after it still run.
	/// </summary>
	void SettingMainRankRoot()
	{
		GameObject sourceObject = (GameObject)hashGameObject[CRSystem.eSelectMenu.MainRankRoot.ToString()];
		
		NGUITools.SetActiveSelf(sourceObject, true);
		
		// Component Assign.
		MainRankRoot	mainRankRoot	= sourceObject.GetComponent<MainRankRoot>();
		if(mainRankRoot == null)
		{
			Debug.LogError( "[MainMenu::Init] Not Find MainRankRoot Component!" );
			Debug.Break();
		}
		
		mainRankRoot.viewPortCar		= viewPortCar;
		mainRankRoot.viewPortRank		= viewPortRank;
		mainRankRoot.titleMenu			= titleMenu;
		mainRankRoot.moneyInfo			= moneyInfo;
		mainRankRoot.tireBoard			= tireBoard;
		mainRankRoot.mainMenu			= this as MainMenu;
		// The global-ranking button opens this menu's popup.
		UIButtonMessage globalRankingMessage	= mainRankRoot.globalRankingButton.AddComponent<UIButtonMessage>();
		// The added UIButtonMessage makes a click on the global ranking button call
		// OnGlobalRankingPopup on this object.
		globalRankingMessage.target			= gameObject;
		globalRankingMessage.functionName	= "OnGlobalRankingPopup";
		
		NGUITools.SetActiveSelf(sourceObject, false);
	}

	/// <summary>
	/// The mailbox mark shows when the cached gift list holds at least one present of type "002" or
	/// "003"; it stays hidden when no list is cached or the list is empty.
	/// </summary>
	public void GiftIconVisible()
	{
		// Gift Mark.
		NNUtil.SetActive(m_NewMarkMailBox, false);
		HTTP_GetGiftList recv = (HTTP_GetGiftList)HTTP_Recv.instance.GetRecvData("HTTP_GetGiftList");
		if( recv != null)
		{
			for(int i=0 ; i<recv.presentsCount ; ++i)
			{
				if(recv.presentType(i) == "002" || recv.presentType(i) == "003")
				{
					NNUtil.SetActive(m_NewMarkMailBox, true);
					break;
				}
			}
		}
	}
	
	void SettingMyCarHouseMain()
	{
		GameObject sourceObject = (GameObject)hashGameObject[CRSystem.eSelectMenu.MyCarHouseMain.ToString()];
		
		NGUITools.SetActiveSelf(sourceObject, true);
		
		// Component Assign.
		MyCarHouseMain myCarHouseMain = sourceObject.GetComponent<MyCarHouseMain>();
		if(myCarHouseMain == null)
		{
			Debug.LogError( "[MainMenu::SettingMyCarHouseMain] Not Find MyCarHouseMain" );
			Debug.Break();
		}
		
		myCarHouseMain.viewPortCar	= viewPortCar;
		myCarHouseMain.viewPortRank	= viewPortRank;
		myCarHouseMain.titleMenu	= titleMenu;
		myCarHouseMain.moneyInfo	= moneyInfo;
		myCarHouseMain.tireBoard	= tireBoard;
		myCarHouseMain.mainMenu		= this as MainMenu;
		myCarRoom					= myCarHouseMain;
		
		NGUITools.SetActiveSelf(sourceObject, false);
	}
	
	void SettingShop()
	{
		GameObject sourceObject = (GameObject)hashGameObject[CRSystem.eSelectMenu.ShopMain.ToString()];
		
		NGUITools.SetActiveSelf(sourceObject, true);
		
		// Component Assign.
		ShopMain shopMain = sourceObject.GetComponent<ShopMain>();
		if(shopMain == null)
		{
			Debug.LogError( "[MainMenu::SettingShopMain] Not Find ShopMain" );
			Debug.Break();
		}
		
		shopMain.viewPortCar	= viewPortCar;
		shopMain.moneyInfo		= moneyInfo;
		shopMain.mainMenu		= this as MainMenu;
		shopMain.titleMenu		= titleMenu;
		shopMain.tireBoard		= tireBoard;
		
		NGUITools.SetActiveSelf(sourceObject, false);
	}
	
	void SettingDriver()
	{
		GameObject sourceObject = (GameObject)hashGameObject[CRSystem.eSelectMenu.DriverMain.ToString()];
		
		NGUITools.SetActiveSelf(sourceObject, true);
		
		// Component Assign.
		DriverMain driverMain = sourceObject.GetComponent<DriverMain>();
		if(driverMain == null)
		{
			Debug.LogError( "[MainMenu::SettingDriver] Not Find DriverMain" );
			Debug.Break();
		}
		
		driverMain.viewPortCar		= viewPortCar;
		driverMain.viewPortRank		= viewPortRank;
		driverMain.moneyInfo		= moneyInfo;
		driverMain.mainMenu			= this as MainMenu;
		driverMain.titleMenu		= titleMenu;
		driverMain.tireBoard		= tireBoard;
		
		NGUITools.SetActiveSelf(sourceObject, false);
	}
	
	void SettingGift()
	{
		GameObject sourceObject = (GameObject)hashGameObject[CRSystem.eSelectMenu.Gift.ToString()];
		
		NGUITools.SetActiveSelf(sourceObject, true);
		
		// Component Assign.
		Gift gift = sourceObject.GetComponent<Gift>();
		if(gift == null)
		{
			Debug.LogError( "[MainMenu::SettingGift] Not Find Gift" );
			Debug.Break();
		}
		
		gift.viewPortCar	= viewPortCar;
		gift.viewPortRank	= viewPortRank;
		gift.titleMenu		= titleMenu;
		gift.moneyInfo		= moneyInfo;
		gift.tireBoard		= tireBoard;
		gift.mainMenu		= this as MainMenu;
		// Gift is also registered with the rank manager; no other menu is.
		viewPortRank.rankManager.giftComponent = gift;
		
		NGUITools.SetActiveSelf(sourceObject, false);
	}
	
	void SettingInvite()
	{
		GameObject sourceObject = (GameObject)hashGameObject[CRSystem.eSelectMenu.InviteFriend.ToString()];
		
		NGUITools.SetActiveSelf(sourceObject, true);
		
		// Component Assign.
		InviteFriend inviteFriend = sourceObject.GetComponent<InviteFriend>();
		if(inviteFriend == null)
		{
			Debug.LogError( "[MainMenu::SettingInvite] Not Find InviteFriend" );
			Debug.Break();
		}
		
		inviteFriend.viewPortCar	= viewPortCar;
		inviteFriend.viewPortRank	= viewPortRank;
		inviteFriend.titleMenu		= titleMenu;
		inviteFriend.moneyInfo		= moneyInfo;
		inviteFriend.tireBoard		= tireBoard;
		inviteFriend.mainMenu		= this as MainMenu;
		
		NGUITools.SetActiveSelf(sourceObject, false);
	}
	
	void SettingVersusMain()
	{
		GameObject sourceObject = (GameObject)hashGameObject[CRSystem.eSelectMenu.VersusMain.ToString()];
		
		NGUITools.SetActiveSelf(sourceObject, true);
		
		// Component Assign.
		VersusMain versusMain = sourceObject.GetComponent<VersusMain>();
		if(versusMain == null)
		{
			Debug.LogError( "[MainMenu::SettingVersus] Not Find Versus" );
			Debug.Break();
		}
		
		versusMain.viewPortCar		= viewPortCar;
		versusMain.viewPortRank		= viewPortRank;
		versusMain.titleMenu		= titleMenu;
		versusMain.moneyInfo		= moneyInfo;
		versusMain.tireBoard		= tireBoard;
		versusMain.mainMenu			= this as MainMenu;
		
		NGUITools.SetActiveSelf(sourceObject, false);
	}

	public void SetVersusNumIcon()
	{
		// Set Versus Request Number Icon
	    CRSystem.instance.GetVersusListCount();
	}
	
	/// <summary>
	/// Opens the global ranking popup with the handle stored in Create; the result handler only
	/// logs.
	/// </summary>
	void OnGlobalRankingPopup()
	{
		Debug.Log("OnGlobalRankingPopup");
		UIGlobalRankingPopup.Create(m_GlobalRankingPopupResultHandle, false);
	}
	
	void OnGlobalRankingPopupResult(PopupResult Result)
	{
		Debug.Log("OnGlobalRankingPopupResult");
	}

	
	/// <summary>
	/// Each tab handler returns early when its menu is already open, and otherwise switches through
	/// VisibleMenu from the current menu.
	/// </summary>
	void OnStoreButton()
	{
		if(currentMenu == CRSystem.eSelectMenu.ShopMain)
			return;
		
        VisibleMenu(currentMenu, CRSystem.eSelectMenu.ShopMain);
	}
	
	public void OnMyCarButton()
	{
		if(currentMenu == CRSystem.eSelectMenu.MyCarHouseMain)
			return;
		
        VisibleMenu(currentMenu, CRSystem.eSelectMenu.MyCarHouseMain);
	}
	
	public void OnCharacter()
	{
		if(currentMenu == CRSystem.eSelectMenu.DriverMain)
			return;
		
        VisibleMenu(currentMenu, CRSystem.eSelectMenu.DriverMain);
	}
	
	void OnGiftMsg()
	{
		if(currentMenu == CRSystem.eSelectMenu.Gift)
			return;
		
        VisibleMenu(currentMenu, CRSystem.eSelectMenu.Gift);
	}
	
	public void OnInvite()
	{
		if(currentMenu == CRSystem.eSelectMenu.InviteFriend)
			return;
		
        VisibleMenu(currentMenu, CRSystem.eSelectMenu.InviteFriend);
	}
	
	void OnOption()
	{
		OptionMain.Create();
	}
	
	void OnCloseOptionPopup()
	{
	}
	
	void OnVersus()
	{
		if(currentMenu == CRSystem.eSelectMenu.VersusMain)
			return;
		
        VisibleMenu(currentMenu, CRSystem.eSelectMenu.VersusMain);
		SetVersusNumIcon();
	}
	
	/// <summary>
	/// One-sided switch: shows onMenu without hiding the menu that was open, clears the rank list
	/// and records onMenu as current.
	/// </summary>
	public void VisibleMenu(CRSystem.eSelectMenu onMenu)
	{
		SettingRank(onMenu);

		GameObject onGameObject	= (GameObject)hashGameObject[onMenu.ToString()];
		
		if(onGameObject == null)
		{
			Debug.LogError( "[MainMenu::VisibleMenu] Not Find offMenu GameObject : " + onMenu.ToString() );
			Debug.Break();
		}
		
		// The rank list is cleared before the new menu's Visible call, so the menu starts with an
		// empty list.
		viewPortRank.rankManager.RemoveAllUnitList ();
		
		NGUITools.SetActiveSelf(onGameObject, true);
		onGameObject.SendMessage("Visible", true, SendMessageOptions.DontRequireReceiver);
		
		currentMenu = onMenu;
        
		SetReturnButton();
	}

	/// <summary>
	/// Two-sided switch used by the tabs and the return button. Checkboxes and rank tabs update
	/// first, even when both menus are the same. A missing object logs an error and pauses the
	/// editor without stopping. Only a real change clears the rank list and sends Visible(false) to
	/// the old menu and Visible(true) to the new one.
	/// </summary>
	public void VisibleMenu(CRSystem.eSelectMenu offMenu, CRSystem.eSelectMenu onMenu)
	{
		string	offName	= offMenu.ToString();
		string	onName	= onMenu.ToString();
		
		SetChecked(offMenu, onMenu);
		SettingRank(onMenu);

		GameObject offGameObject	= (GameObject)hashGameObject[offMenu.ToString()];
		GameObject onGameObject	= (GameObject)hashGameObject[onMenu.ToString()];
		
		if(offGameObject == null)
		{
			Debug.LogError( "[MainMenu::VisibleMenu] Not Find offMenu GameObject : " + offMenu.ToString() );
			Debug.Break();
		}
		if(onGameObject == null)
		{
			Debug.LogError( "[MainMenu::VisibleMenu] Not Find offMenu GameObject : " + onMenu.ToString() );
			Debug.Break();
		}


        // 같을때..
		if( offMenu == onMenu )
			return;
		
		viewPortRank.rankManager.RemoveAllUnitList ();
		
		offGameObject.SendMessage("Visible", false, SendMessageOptions.DontRequireReceiver);
		NGUITools.SetActiveSelf(onGameObject, true);
		onGameObject.SendMessage("Visible", true, SendMessageOptions.DontRequireReceiver);
		
		// currentMenu must change before SetReturnButton, which chooses the back button state from
		// it.
		currentMenu = onMenu;
        
		SetReturnButton();
	}
	/// <summary>
	/// Shows the main rank root and its tabs when it is the target, and hides the tabs while the
	/// return sprite is the versus sprite. Both VisibleMenu versions call this before
	/// SetReturnButton, so the sprite still reflects the mode from before the switch.
	/// </summary>
	void SettingRank(CRSystem.eSelectMenu onMenu)
	{
		GameObject sourceObject = (GameObject)hashGameObject[CRSystem.eSelectMenu.MainRankRoot.ToString()];
		MainRankRoot _mainRank = sourceObject.GetComponent<MainRankRoot>();
		if( onMenu == CRSystem.eSelectMenu.MainRankRoot )
		{
			NGUITools.SetActive(_mainRank.gameObject, true);
			if(_mainRank != null)
			    _mainRank.TabsOnOff(true);
		}
		if( returnSprite.spriteName == "BTVSModeMain" )
		{
			if(_mainRank != null)
				_mainRank.TabsOnOff(false);
		}
	}
	

	
	/// <summary>
	/// checkBox is indexed by the eSelectMenu value, so its order must follow the enum;
	/// MainRankRoot is never checked.
	/// </summary>
	void  SetChecked( CRSystem.eSelectMenu on )
	{
		if(  on != CRSystem.eSelectMenu.MainRankRoot )
			checkBox[(int)on].isChecked = true;
	}
	
	/// <summary>
	/// optionCanBeNone is raised before each change so the group accepts the box being turned off;
	/// OnChangeCheckBoxState lowers it again on every box after any checkbox changes state.
	/// </summary>
	void SetChecked( CRSystem.eSelectMenu off, CRSystem.eSelectMenu on )
	{
		if(  off != CRSystem.eSelectMenu.MainRankRoot )
		{
			checkBox[(int)off].optionCanBeNone = true;
			checkBox[(int)off].isChecked = false;
		}
		if(  on != CRSystem.eSelectMenu.MainRankRoot )
		{
			checkBox[(int)on].optionCanBeNone = true;
			checkBox[(int)on].isChecked = true;
		}
	}
	
	void OnChangeCheckBoxState(bool flag)
	{
		foreach( UICheckbox c in checkBox )
			c.optionCanBeNone = false;
	}
	
	public void CheckVersusPop()
	{
	}
	
	public void setViewPortCarVisible()
	{
		NGUITools.SetActive(viewPortCar.gameObject, true);
	}
}
