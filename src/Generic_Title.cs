/*
 * Runs the title screen from a white fade-in and the title animation into a chain of coroutines:
 * service check, notices, social platform start-up and login, social data loading, game server
 * login, billing start-up and game data download. The chain ends in a black fade-out and a load of
 * the Lobby scene. Update only advances the two animation phases. After that,
 * ModeSelectPageProcess hands control to the coroutines, and each stage starts the next with
 * StartCoroutine instead of returning to a caller. Most failed steps open the reboot popup through
 * RebootApplication. User choices come back through popup and button callbacks named by string.
 * Guest play skips the chain and loads the Game scene, limited per day by counters kept in
 * GamePrefs.
 */
using UnityEngine;
using System.Collections;

public class Generic_Title : TitlePhase
{
    /// <summary>
    /// Phase object shown before this screen's sequence.
    /// </summary>
    public TitlePhase touchScreenObject;
    /// <summary>
    /// Update polls this sequence's animation to know when the title animation has finished.
    /// </summary>
    public TitleAnimSequence titleAnimSeq;
    /// <summary>
    /// Started in ModeSelectPageProcess and moved on by NextPhase in MoveLobbySceneProcess just
    /// before the scene change.
    /// </summary>
    public TitlePhase copyrightLabel;
    public ContentsGauge contentsGauge;

    /// <summary>
    /// Hidden in Start and shown only when guest mode is enabled. It is hidden again once guest
    /// play is chosen or refused.
    /// </summary>
    public UIButton m_GuestPlayButton;
    public UIButton m_SocialPlayButton;
    /// <summary>
    /// Shown when the player must log in by hand. It is hidden while a login request is running so
    /// it cannot be tapped twice.
    /// </summary>
    public UIButton m_SocialLoginButton;

    public UISprite titleBg;
    public UILabel version;

    /// <summary>
    /// Terms dialog. Its answer arrives through m_AcceptTermsResponse in AcceptTermsResultHandle.
    /// </summary>
    public Terms m_AcceptTermsDialog;
    /// <summary>
    /// Shows the main banner page and reports back through a ResponseSyncReciver handle when it
    /// closes.
    /// </summary>
    public NoticeUrl noticeUrl;

    /// <summary>
    /// Holds the fade that is currently running. RunPhase sets it for the fade-in, and Update
    /// destroys it and clears it when the fade ends. MoveLobbySceneProcess sets it again for the
    /// fade-out before the scene load.
    /// </summary>
    FadeEffect fade = null;

    /// <summary>
    /// Delegate built once in Awake so the same handler object is handed to the terms dialog each
    /// time it is shown.
    /// </summary>
    PopupStd.ResultHandle m_AcceptTermsResponse;

    /// <summary>
    /// Handshake flag between _WaitForNoticePopup, which clears it and polls it every frame, and
    /// the _NoticeAlertOk callback, which sets it when the native alert is dismissed.
    /// </summary>
    protected bool m_IsNoticeAlertOk;

    protected override void Awake()
    {
        base.Awake();

        // Wraps AcceptTermsResultHandle so the terms dialog can report Done or any other result
        // back to this object.
        m_AcceptTermsResponse = new PopupStd.ResultHandle(AcceptTermsResultHandle);

        // Starts every title visit as a non-guest session. Only OnGuestPlayOk sets this flag to
        // true.
        CRSystem.instance.isGuestLogin = false;
    }

    protected override void Start()
    {
        base.Start();

        // Prepares the gauge and hides the guest button. The button stays hidden until
        // ModeSelectPageProcess decides whether guest mode is offered.
        contentsGauge.init();
        NGUITools.SetActive(m_GuestPlayButton.gameObject, false);

        // Start and RunPhase both set Title_Fade. Update therefore begins with the fade check,
        // whichever of the two runs last.
        mPhase = ePhase.Title_Fade;

        LocalizePool.CreateLocalizeObject();

        // Multi touch off
        Input.multiTouchEnabled = false;

        // Sound Setting
        AudioListener.volume = CRSystem.instance.isSound;

        // The version label stays invisible until SetNoticeNextStep reveals it after the notices.
        // MoveLobbySceneProcess hides it again.
        version.alpha = 0.0f;
    }

    // override parent class method
    public override void RunPhase()
    {
        base.RunPhase();

        bg.alpha = 0.0f;
        // Starts a white fade over the panel and keeps the handle. Update waits for isEnded before
        // it destroys the fade and plays the title animation.
        fade = FadeEffect.Shot(panel.gameObject, Color.white, 1.0f, 0.0f, 1.0f, false);
        mPhase = ePhase.Title_Fade;
    }

	/// <summary>
	/// Per-frame driver for the opening only. It does nothing until the base phase is running. It
	/// handles just Title_Fade and Title_Anim, so in the later phases all progress comes from
	/// coroutines and callbacks.
	/// </summary>
	void Update ()
    {
        if (!isRun)
        {
            return;
        }
        switch (mPhase)
        {
            case ePhase.Title_Fade:
                {
                    if (fade.isEnded == true)
                    {
                        // The fade object is destroyed at once and the field cleared. Together
                        // with the phase change, this stops the next frame from reading isEnded
                        // again.
                        GameObject.DestroyImmediate(fade.gameObject);
                        fade = null;
                        mPhase = ePhase.Title_Anim;

                        titleAnimSeq.Play();
                    }
                }
                break;
            case ePhase.Title_Anim:
                {
                    // When the title animation has stopped, the phase moves on before
                    // ModeSelectPageProcess is called. This makes sure the mode selection starts
                    // only once.
                    if (titleAnimSeq.animation.isPlaying == false)
                    {
                        mPhase = ePhase.Title_MainInteractionProcess;

                        ModeSelectPageProcess();
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Shows or hides the guest and social play buttons together, so the player sees both choices
    /// or neither.
    /// </summary>
    protected void _SetVisibleSocialAndGuestPlayButton(bool visible)
    {
        NNUtil.SetActive(m_GuestPlayButton.gameObject, visible);
        NNUtil.SetActive(m_SocialPlayButton.gameObject, visible);
    }

    void ModeSelectPageProcess()
    {
        if(Glocalization.instance.spec.enableGuestMode == true)
        {
            _SetVisibleSocialAndGuestPlayButton(true);
        }else{
            OnClickSocialPlay();
        }

        copyrightLabel.RunPhase();
    }

    void OnClickSocialPlay()
    {
        // Hides both play buttons first, so a second tap cannot start another copy of the social
        // flow.
        _SetVisibleSocialAndGuestPlayButton(false);

        StartCoroutine(SocialPlayModeMainProcess());
    }

    /// <summary>
    /// Enforces a daily guest play limit. Only the day of the month is stored and compared. When it
    /// differs from today's day, the stored count goes back to 0. For example, a stored day of 14
    /// and today being the 15th resets the count. The same day number in a different month counts
    /// as the same day.
    /// </summary>
    void OnClickGuestPlay()
    {
        int guestLastPlayday = GamePrefs.instance.guestLastPlayDay;

        System.DateTime date = System.DateTime.Now;
        if (guestLastPlayday != date.Date.Day)
        {
            GamePrefs.instance.guestLastPlayDay = date.Date.Day;
            GamePrefs.instance.guestPlayCount = 0;
        }

        int guestPlayCount = GamePrefs.instance.guestPlayCount;

        // Example with allowGuestPlayCount 3: a count of 3 opens the Done popup, which calls
        // OnGuestPlayFail. A count of 1 opens an OkCancel popup whose text includes 3 - 1 = 2 and
        // which calls OnGuestPlayOk on confirm. The count is raised only in OnGuestPlayOk, so
        // cancelling costs no play.
        if (guestPlayCount >= Glocalization.instance.spec.allowGuestPlayCount)
        {
            string message = string.Format(Localization.instance.Get("GuestLogin_PlayMax"), Glocalization.instance.spec.allowGuestPlayCount - guestPlayCount);

            PopUp.Create(PopUp.eStyle.Done, this.gameObject, "OnGuestPlayFail", string.Empty, message);
        }
        else
        {
            Debug.Log("GuestPlayCount = " + guestPlayCount);
            GamePrefs.instance.guestPlayCount = guestPlayCount;

            string message = string.Format(Localization.instance.Get("GuestLoginMessage"), Glocalization.instance.spec.allowGuestPlayCount - guestPlayCount);

            PopUp.Create(PopUp.eStyle.OkCancel, this.gameObject, "OnGuestPlayOk", string.Empty, message);
        }
    }

    /// <summary>
    /// Pre-login stage. It runs a service check and a notice download, shows any banner and notice,
    /// and then starts the social start-up. The while(true) is a single pass that lets a failed
    /// step break out. The failing steps have already opened their own quit or reboot popups, so
    /// this loop simply stops.
    /// </summary>
    IEnumerator SocialPlayModeMainProcess()
    {
        while (true)
        {
            ResponseResult stepResult = new ResponseResult();

            yield return StartCoroutine(CheckService(stepResult));
            if (stepResult.isSuccess == false)
            {
                break;
            }

            yield return StartCoroutine(ReciveNotice(stepResult));
            if (stepResult.isSuccess == false)
            {
                break;
            }

            // Runs only after the notice request succeeded. MainBannerAndNotice reads the notice
            // packet that ReciveNotice fetched.
            yield return StartCoroutine(MainBannerAndNotice());

            SetNoticeNextStep();

            // Started and not yielded. This coroutine ends while the social start-up runs in its
            // own coroutine.
            StartCoroutine(SocialInitializeProcess());
            break;
        }
    }

    /// <summary>
    /// Starts the social platform behind a loading indicator. The ResponseSyncReciver pattern used
    /// here repeats throughout: create the receiver, pass its responseHandle to the async call,
    /// yield until it reports, copy the result, then destroy the receiver and release the indicator
    /// before acting on the result.
    /// </summary>
    IEnumerator SocialInitializeProcess()
    {
        string stringCode = SocialPlatformDefines.eStringCode.Social_WaitLogin.ToString();
        Loading.Create(stringCode);

        ResponseSyncReciver Reciver = ResponseSyncReciver.MakeInstance();
        SocialPlatform.instance.Initialize(Reciver.responseHandle);
        yield return StartCoroutine(Reciver.WaitForRecive());
        ResponseResult result = Reciver.result;
        Reciver.DestroyInstance();
        Loading.ReleaseObject();
        if (result.isSuccess == true)
        {
            SocialPlatformResponseResult.Initialize resultData = result.GetResultData<SocialPlatformResponseResult.Initialize>();

            // DoLogin, or a failed initialisation, goes to manual login (terms first if
            // enabled). Any other success skips straight to data loading.
            if (resultData.successType == SocialPlatformResponseResult.Initialize.eSuccessType.DoLogin)
            {
                this.UserInputLoginProcess();
            }
            else
            {
                StartCoroutine(SocialDataLoadingProcess());
            }
        }
        else
        {
            this.UserInputLoginProcess();
        }
    }

    /// <summary>
    /// Manual login entry point. With the terms process enabled, the terms dialog must be accepted
    /// before the login button appears. Otherwise the button is shown directly. Either way the flow
    /// pauses until the player presses it.
    /// </summary>
    protected void UserInputLoginProcess()
    {
        if(Glocalization.instance.system.enableAgreementTermsProcess == true)
        {
            this.DoProcessAcceptTerms();
        }else{
            _SetUserLoginInputPage();
        }
    }

    /// <summary>
    /// Runs when the login button is pressed. The button is hidden for the length of the request.
    /// </summary>
    IEnumerator SocialLoginProcess()
    {
        NGUITools.SetActive(m_SocialLoginButton.gameObject, false);
	
        string stringCode = SocialPlatformDefines.eStringCode.Social_WaitLogin.ToString();
        Loading.Create(stringCode);

        ResponseSyncReciver Reciver = ResponseSyncReciver.MakeInstance();
        SocialPlatform.instance.Login(Reciver.responseHandle);
        yield return StartCoroutine(Reciver.WaitForRecive());
        ResponseResult result = Reciver.result;
        Reciver.DestroyInstance();
        Loading.ReleaseObject();

        if (result.isSuccess == true)
        {
            StartCoroutine(SocialDataLoadingProcess());
        }
        else
        {
            // On failure the button comes back so the player can retry. The popup shows the
            // Social_LoginFail string code as its message and has no callback target.
            NGUITools.SetActive(m_SocialLoginButton.gameObject, true);
            string LoginFailCode = SocialPlatformDefines.eStringCode.Social_LoginFail.ToString();
            PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, LoginFailCode);
        }
    }

    /// <summary>
    /// Loads the social user's profile and friends, in that order. The non-app friend list is
    /// requested only when the phone-book based mode is off. The single-pass loop lets a failed
    /// step skip the rest.
    /// </summary>
    IEnumerator SocialDataLoadingProcess()
    {
        while (true)
        {
            ResponseResult stepResult = new ResponseResult();

            yield return StartCoroutine(SocialDataLoading_GetUserInfo(stepResult));
            if (stepResult.isSuccess == false)
            {
                break;
            }

            yield return StartCoroutine(SocialDataLoading_GetAppFriendsInfo(stepResult));
            if (stepResult.isSuccess == false)
            {
                break;
            }

            if(Glocalization.instance.system.usingPoneBookBase == false)
            {
                yield return StartCoroutine(SocialDataLoading_GetNoneAppFriendsInfo(stepResult));
                if (stepResult.isSuccess == false)
                {
                    break;
                }
            }

            break;
        }
        // Reached after the loop, whether it ended in success or an early break. Each failing step
        // above has already opened the reboot popup.
        StartCoroutine(GameServerLoginProcess());
    }

    /// <summary>
    /// Logs in to the game server through the command dispatcher. On success the HTTP_Login packet
    /// is read from HTTP_Recv and stored in CRSystem before billing is started. On failure the fail
    /// data goes to _GameServerLoginFail.
    /// </summary>
    IEnumerator GameServerLoginProcess()
    {
        Loading.Create("GameServerLogin");

        ODLoginCommand command = ODLoginCommand.MakeInstance<ODLoginCommand>();
        command.Init();
        yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));
        ResponseResult result = command.responseResult;
        command.DestroyInstance();
        Loading.ReleaseObject();

        if (result.isSuccess == true)
        {
            HTTP_Login loginInfo = (HTTP_Login)HTTP_Recv.instance.GetRecvData("HTTP_Login");
            CRSystem.instance.SetLoginInfo(loginInfo);

            StartCoroutine(BillingPlatformInitializeProcess());
        }
        else
        {
            ONetCommandFailResultData failData = result.GetResultData<ONetCommandFailResultData>();
            this._GameServerLoginFail(failData);
        }
    }

    /// <summary>
    /// Starts the billing platform with data built by BillingPlatformFactory. Game data loading
    /// starts only after billing has started. A failure goes straight to the reboot popup.
    /// </summary>
    IEnumerator BillingPlatformInitializeProcess()
    {
        Loading.Create(string.Empty);

        ResponseSyncReciver Reciver = ResponseSyncReciver.MakeInstance();
        BillingPlatformData.InitializeData initData = BillingPlatformFactory.instance.CreateInitializeData();

        BillingPlatform.instance.Initialize(Reciver.responseHandle, initData);
        yield return StartCoroutine(Reciver.WaitForRecive());
        ResponseResult result = Reciver.result;
        Reciver.DestroyInstance();
        Loading.ReleaseObject();
        
        if (result.isSuccess == true)
        {
            StartCoroutine(GameServerDataLoadingProcess());
        }
        else
        {
            RebootApplication();
        }
    }

    /// <summary>
    /// Downloads game data one step at a time. Each step is yielded, so requests never overlap. A
    /// single stepResult is reused, and every step overwrites it with InitSuccess or InitFail. The
    /// first failure breaks the loop and skips the lobby move. The failing step has already opened
    /// the reboot popup.
    /// </summary>
    IEnumerator GameServerDataLoadingProcess()
    {
        ResponseResult stepResult = new ResponseResult();

        while (true)
        {
            // The pending-transaction request is sent only when the active billing platform is a
            // BillingPlatform_FenretoS360.
            if( (BillingPlatform.instance is BillingPlatform_FenretoS360) == true)
            {
                yield return StartCoroutine(GameServer_RavenRemainTransaction(stepResult));
                if (stepResult.isSuccess == false)
                {
                    break;
                }
            }

            yield return StartCoroutine(GameServer_GetUserInfo(stepResult));
            if (stepResult.isSuccess == false)
            {
                break;
            }

            yield return StartCoroutine(GameServer_UpdateUserInfo(stepResult));
            if (stepResult.isSuccess == false)
            {
                break;
            }

            yield return StartCoroutine(GameServer_ServerEventControl(stepResult));
            if (stepResult.isSuccess == false)
            {
                break;
            }

            yield return StartCoroutine(GameServer_SkillList(stepResult));
            if (stepResult.isSuccess == false)
            {
                break;
            }

            yield return StartCoroutine(GameServer_MessageList(stepResult));
            if (stepResult.isSuccess == false)
            {
                break;
            }

            yield return StartCoroutine(GameServer_CarList(stepResult));
            if (stepResult.isSuccess == false)
            {
                break;
            }
            // The car open spec request depends on a system flag.
            if (Glocalization.instance.system.usingCarOpenSpecServerControl == true)
            {
                yield return StartCoroutine(GameServer_CarOpenSpec(stepResult));
                if (stepResult.isSuccess == false)
                {
                    break;
                }
            }
            yield return StartCoroutine(GameServer_GetCharacterList(stepResult));
            if (stepResult.isSuccess == false)
            {
                break;
            }

            yield return StartCoroutine(GameServer_GetItemList(stepResult));
            if (stepResult.isSuccess == false)
            {
                break;
            }

            yield return StartCoroutine(GameServer_GetInvitationList(stepResult));
            if (stepResult.isSuccess == false)
            {
                break;
            }

            // The Grand Prix, trade trophy and dummy user steps each run only when their feature
            // is enabled. A disabled feature leaves stepResult as the previous step set it, so the
            // checks after it still pass.
            if(Glocalization.instance.spec.enableGrandPrix == true)
            {
                yield return StartCoroutine(GameServer_GetGrandPrixInfo(stepResult));
                if (stepResult.isSuccess == false)
                {
                    break;
                }
            }

            if(ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.TradeCar) == true)
            {
                yield return StartCoroutine(GameServer_GetTradeTrophyList(stepResult));
                if (stepResult.isSuccess == false)
                {
                    break;
                }
            }

            if(ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.DummyUserList) == true)
            {
                yield return StartCoroutine(GameServer_DummyUserList(stepResult));
                if (stepResult.isSuccess == false)
                {
                    break;
                }
            }

            //글로벌 랭킹을 사용하든 사용 하지 않든~~~ 서버에 데이터 요청합니다~~~
            yield return StartCoroutine(GameServer_GetRankList(stepResult));
            if (stepResult.isSuccess == false)
            {
                break;
            }

            // Reached only when every step that ran succeeded. The scene transition then runs in
            // its own coroutine.
            StartCoroutine(MoveLobbySceneProcess());
            break;
        }
    }

    /// <summary>
    /// Clears the title screen and fades to black over the parent object. It polls the fade every
    /// frame. When the fade ends, it shows a loading indicator, begins the async load of the Lobby
    /// scene without waiting for it, and marks the phase Done.
    /// </summary>
    IEnumerator MoveLobbySceneProcess()
    {
        copyrightLabel.NextPhase();
        version.alpha = 0.0f;

        // Clears the NGUI selection so no title widget stays selected into the next scene.
        UICamera.selectedObject = null;

        if (Glocalization.instance.system.enableTitleADBanner)
        {
            Plugins.HideBanner();
        }

        fade = FadeEffect.Shot(transform.parent.gameObject, Color.black, 0.0f, 1.0f, 0.3f, false);
        while (true)
        {
            if (fade.isEnded)
            {
                Loading.Create(string.Empty);
                Debug.Log("Application.LoadLevelAsync Lobby");
                Application.LoadLevelAsync("Lobby");
                mPhase = ePhase.Done;
                break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Button callback that starts the login coroutine. Repeated taps are blocked because
    /// SocialLoginProcess hides the button first.
    /// </summary>
    void OnClickSocialLoginButton()
    {
        StartCoroutine(SocialLoginProcess());
    }

    /// <summary>
    /// Fetches the social user's profile and writes the outcome into the caller's stepResult. On
    /// failure the reboot popup opens before the failure is recorded. The order has no effect here,
    /// because the caller checks stepResult only after this coroutine finishes.
    /// </summary>
    IEnumerator SocialDataLoading_GetUserInfo(ResponseResult stepResult)
    {

        string stringCode = SocialPlatformDefines.eStringCode.Social_WaitGetUserInfo.ToString();
        Loading.Create(stringCode);

        ResponseSyncReciver Reciver = ResponseSyncReciver.MakeInstance();
        SocialPlatform.instance.GetUserInfo(Reciver.responseHandle);
        yield return StartCoroutine(Reciver.WaitForRecive());
        ResponseResult result = Reciver.result;
        Reciver.DestroyInstance();
        Loading.ReleaseObject();
        if (result.isSuccess == true)
        {
            stepResult.InitSuccess();
        }
        else
        {
            RebootApplication();
            stepResult.InitFail(string.Empty);
        }
    }


    /// <summary>
    /// Same pattern as SocialDataLoading_GetUserInfo, for the friends who use the app.
    /// </summary>
    IEnumerator SocialDataLoading_GetAppFriendsInfo(ResponseResult stepResult)
    {

        string stringCode = SocialPlatformDefines.eStringCode.Social_WaitFriendsInfo.ToString();
        Loading.Create(stringCode);

        ResponseSyncReciver Reciver = ResponseSyncReciver.MakeInstance();
        SocialPlatform.instance.GetAppFriends(Reciver.responseHandle);
        yield return StartCoroutine(Reciver.WaitForRecive());
        ResponseResult result = Reciver.result;
        Reciver.DestroyInstance();
        Loading.ReleaseObject();
        if (result.isSuccess == true)
        {
            stepResult.InitSuccess();
        }
        else
        {
            RebootApplication();
            stepResult.InitFail(string.Empty);
        }
    }

    /// <summary>
    /// Fetches friends who do not use the app. It reuses the Social_WaitFriendsInfo loading text of
    /// the previous step.
    /// </summary>
    IEnumerator SocialDataLoading_GetNoneAppFriendsInfo(ResponseResult stepResult)
    {

        string stringCode = SocialPlatformDefines.eStringCode.Social_WaitFriendsInfo.ToString();
        Loading.Create(stringCode);

        ResponseSyncReciver Reciver = ResponseSyncReciver.MakeInstance();
        SocialPlatform.instance.GetNoneAppFriends(Reciver.responseHandle);
        yield return StartCoroutine(Reciver.WaitForRecive());
        ResponseResult result = Reciver.result;
        Reciver.DestroyInstance();
        Loading.ReleaseObject();
        if (result.isSuccess == true)
        {
            stepResult.InitSuccess();
        }
        else
        {
            RebootApplication();
            stepResult.InitFail(string.Empty);
        }
    }


    /// <summary>
    /// Runs once the banner and notice have been dismissed. It shows the title ad banner when that
    /// is enabled and reveals the version label. The banner is hidden again by ViewTerm,
    /// MoveLobbySceneProcess, OnGuestPlayOk, QuitApplication and RebootApplication.
    /// </summary>
    void SetNoticeNextStep()
    {
        if(Glocalization.instance.system.enableTitleADBanner)
        {
            Plugins.ShowBanner();
        }

        version.alpha = 1.0f;
    }

    /// <summary>
    /// Shows the manual login button. The flow continues from OnClickSocialLoginButton.
    /// </summary>
    protected void _SetUserLoginInputPage()
    {
        NGUITools.SetActive(m_SocialLoginButton.gameObject, true);
    }

    /// <summary>
    /// Downloads the notice data. The banner and notice helpers below read the HTTP_CheckNotice
    /// packet from HTTP_Recv, and they run only after this step has succeeded.
    /// </summary>
    IEnumerator ReciveNotice(ResponseResult stepResult)
    {
        Loading.Create("Notice");

        ODNoticeCommand command = ODNoticeCommand.MakeInstance<ODNoticeCommand>();
        command.Init();
        yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));
        ResponseResult result = command.responseResult;
        command.DestroyInstance();
        Loading.ReleaseObject();
        if (result.isSuccess == true)
        {
            stepResult.InitSuccess();
        }
        else
        {
            stepResult.InitFail(string.Empty);
            RebootApplication();
        }
    }

    /// <summary>
    /// Shows the main banner page when the notice packet carries a non-empty noticeUrl, then the
    /// notice alert when it carries non-empty notice text. It waits for each to close before going
    /// on. When both are empty, it only waits one frame. The loop is a single pass.
    /// </summary>
    IEnumerator MainBannerAndNotice()
    {
        HTTP_CheckNotice packetCheckNotice = (HTTP_CheckNotice)HTTP_Recv.instance.GetRecvData("HTTP_CheckNotice");

        while (true)
        {
            yield return null;

            if (_HasMainBannerURL() == true)
            {
                ResponseSyncReciver reciver = ResponseSyncReciver.MakeInstance();
                noticeUrl.Show(reciver.responseHandle, packetCheckNotice.noticeUrl, "TitleMainBanner");
                yield return StartCoroutine(reciver.WaitForRecive());
                ResponseResult result = reciver.result;
                reciver.DestroyInstance();
            }

            if (_HasNoticeURL() == true)
            {
                yield return StartCoroutine(_WaitForNoticePopup());
            }

            break;
        }
    }

    /// <summary>
    /// Blocks the social flow until the notice alert is dismissed. The flag is cleared before the
    /// alert opens, so a dismissal from an earlier alert cannot end this wait early.
    /// </summary>
    IEnumerator _WaitForNoticePopup()
    {
        m_IsNoticeAlertOk = false;

        _ShowNotice();
        while (true)
        {
            yield return null;
            if (m_IsNoticeAlertOk == true)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Opens a native alert with the localized title, the notice text and a localized OK label.
    /// This object's name is given as the receiver for both buttons, each with _NoticeAlertOk as
    /// the callback, so either way of closing it ends _WaitForNoticePopup. It always returns true.
    /// </summary>
    public bool _ShowNotice()
    {
        // 공지사항
        HTTP_CheckNotice packetCheckNotice = (HTTP_CheckNotice)HTTP_Recv.instance.GetRecvData("HTTP_CheckNotice");
        string noticeTitle = Localization.instance.Get("NoticeTitle");
        string okMsg = Localization.instance.Get("Ok");

        Debug.Log("noticeTitle : " + noticeTitle);
        Debug.Log("checkNotice.notice : " + packetCheckNotice.notice);
        Debug.Log("okMsg : " + okMsg);
        Debug.Log("gameObject.name : " + gameObject.name);


            Plugins.SystemAlertDialog(noticeTitle, packetCheckNotice.notice,
                okMsg, gameObject.name, "_NoticeAlertOk",
                string.Empty, gameObject.name, "_NoticeAlertOk");
        

        return true;
    }

    /// <summary>
    /// Callback named by string in _ShowNotice. It releases the polling loop in
    /// _WaitForNoticePopup.
    /// </summary>
    void _NoticeAlertOk()
    {
        m_IsNoticeAlertOk = true;
    }

    /// <summary>
    /// True only when the packet's noticeUrl is neither null nor empty. For example, "" gives false
    /// and the banner step is skipped.
    /// </summary>
    public bool _HasMainBannerURL()
    {
        HTTP_CheckNotice packetCheckNotice = (HTTP_CheckNotice)HTTP_Recv.instance.GetRecvData("HTTP_CheckNotice");
        if (packetCheckNotice.noticeUrl == null)
            return false;
        if (packetCheckNotice.noticeUrl.Length == 0)
            return false;

        return true;
    }
    /// <summary>
    /// Tests the packet's notice text, not a URL field. A null or empty notice skips the alert.
    /// </summary>
    public bool _HasNoticeURL()
    {
        HTTP_CheckNotice packetCheckNotice = (HTTP_CheckNotice)HTTP_Recv.instance.GetRecvData("HTTP_CheckNotice");
        if (packetCheckNotice.notice == null)
            return false;
        if (packetCheckNotice.notice.Length == 0)
            return false;
        return true;
    }

    void DoProcessAcceptTerms()
    {
        Debug.Log("Start ProcessAcceptTerms");
        ViewTerm();
    }

    /// <summary>
    /// Opens the terms dialog and hides the title ad banner, if enabled, so the banner does not sit
    /// over the dialog.
    /// </summary>
    void ViewTerm()
    {
        m_AcceptTermsDialog.Show(m_AcceptTermsResponse);

        if (Glocalization.instance.system.enableTitleADBanner)
        {
            Plugins.HideBanner();
        }
    }

    /// <summary>
    /// A Done result means the terms were accepted, and the manual login button appears. Any other
    /// result asks the OS platform to restart the app, so the flow cannot go on without acceptance.
    /// </summary>
    protected void AcceptTermsResultHandle(PopupResult Result)
    {
        if (Result.resultType == PopupResult.eResultType.Done)
        {
            Debug.Log("Social Step : DoSocialLogin");
            _SetUserLoginInputPage();
        }
        else
        {
            OSPlatform.instance.OnRequestRestart(string.Empty);
        }
    }

    /// <summary>
    /// Checks that the service is available. Retries are switched off for this command. On failure
    /// the coroutine waits until the Done popup is acknowledged, then marks the step failed and
    /// opens the reboot popup. The popup's callback target is "QuitOk" and its message is the
    /// SVC_9001 string code.
    /// </summary>
    IEnumerator CheckService(ResponseResult stepResult)
    {
        Loading.Create("Check Service");

        ODCheckServiceCommand command = ODCheckServiceCommand.MakeInstance<ODCheckServiceCommand>();
        command.Init();
        command.retryType = OANetCommand.eRetryType.None;
        yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));
        ResponseResult result = command.responseResult;
        command.DestroyInstance();

        Loading.ReleaseObject();

        if (result.isSuccess == true)
        {
            stepResult.InitSuccess();
        }
        else
        {
            ResponseSyncReciver reciver = ResponseSyncReciver.MakeInstance();
            PopUp.CreateByHandle(PopUp.eStyle.Done, reciver.responseHandle, "QuitOk", string.Empty, "SVC_9001");
            yield return StartCoroutine(reciver.WaitForRecive());

            stepResult.InitFail(string.Empty);
            RebootApplication();
        }
    }

    /// <summary>
    /// Uses the lower-level NetDispatcher path. A NetDispatcherResult takes the place of a command
    /// object, and no response data is read on success.
    /// </summary>
    IEnumerator GameServer_RavenRemainTransaction(ResponseResult stepResult)
    {
        Loading.Create(string.Empty);

        NetQuery.Packet_BillingRavenRemainTransaction query = new NetQuery.Packet_BillingRavenRemainTransaction();
        query.Build();
        NetDispatcherResult netResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));
        Loading.ReleaseObject();
        if (netResult.isSuccess == true)
        {
            stepResult.InitSuccess();
        }
        else
        {
            RebootApplication();
            stepResult.InitFail(string.Empty);
        }
    }

    /// <summary>
    /// Fetches the game user info and stores it in CRSystem. The login log is written after
    /// SetUserInfo, and it reads gold, tire count and trophy from PlayerDataBase.
    /// </summary>
    IEnumerator GameServer_GetUserInfo(ResponseResult stepResult)
    {
        Loading.Create("GameServerRecvUserInfo");

        ODGetUserInfoCommand command = ODGetUserInfoCommand.MakeInstance<ODGetUserInfoCommand>();
        command.Init();
        yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));
        ResponseResult result = command.responseResult;
        command.DestroyInstance();
        Loading.ReleaseObject();
        if (result.isSuccess == true)
        {
            HTTP_UserInfo userInfo = (HTTP_UserInfo)HTTP_Recv.instance.GetRecvData("HTTP_UserInfo");
            CRSystem.instance.SetUserInfo(userInfo, true);
            
            Generic_HTTP_Log.LogIn(PlayerDataBase.instance.gold, PlayerDataBase.instance.tireCount, PlayerDataBase.instance.trophy);
            stepResult.InitSuccess();
        }
        else
        {
            stepResult.InitFail(string.Empty);
            RebootApplication();
        }
    }

    /// <summary>
    /// Sends the social nickname and picture to the game server when they may differ. The
    /// single-pass loop gives early exits. If global ranking is disabled, the step counts as a
    /// success and no request is sent.
    /// </summary>
    IEnumerator GameServer_UpdateUserInfo(ResponseResult stepResult)
    {
        while (true)
        {
            if (ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.GlobalRanking) == false)
            {
                stepResult.InitSuccess();
                break;
            }

            SocialPlatformData.SocialPlatformUserData socialUserData = SocialPlatformDataBase.instance.userData;
            // No request is sent when both the nickname and the picture URL already match the
            // social profile. These calls need CRSystem's nickName and pictureUrl to be non-null.
            if (CRSystem.instance.nickName.Equals(socialUserData.nickName)
                && CRSystem.instance.pictureUrl.Equals(socialUserData.profileImageUrl))
            {
                stepResult.InitSuccess();
                break;
            }

            Loading.Create("GameServerRecvUserInfo");

            ODUpdateUserInfoCommand command = ODUpdateUserInfoCommand.MakeInstance<ODUpdateUserInfoCommand>();
            command.Init();
            yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));
            ResponseResult result = command.responseResult;
            command.DestroyInstance();
            Loading.ReleaseObject();
            if (result.isSuccess == true)
            {
                stepResult.InitSuccess();
            }
            else
            {
                stepResult.InitFail(string.Empty);
                RebootApplication();
            }
            break;
        }
    }

    /// <summary>
    /// Stores the Grand Prix data in the event database. The step is marked successful before the
    /// data is applied, so a later change to stepResult during the apply would not be seen here.
    /// </summary>
    IEnumerator GameServer_GetGrandPrixInfo(ResponseResult stepResult)
    {
        Loading.Create("ResourceLoading");

        ODGrandPrixInfoCommand command = ODGrandPrixInfoCommand.MakeInstance<ODGrandPrixInfoCommand>();
        command.Init();
        yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));
        ResponseResult result = command.responseResult;
        command.DestroyInstance();
        Loading.ReleaseObject();
        if (result.isSuccess == true)
        {
            stepResult.InitSuccess();

            HTTP_GrandPrixInfo grandPrixInfo = (HTTP_GrandPrixInfo)HTTP_Recv.instance.GetRecvData("HTTP_GrandPrixInfo");
            EventDataBase.instance.grandPrixDataBase.UpdateServerData(grandPrixInfo);
        }
        else
        {
            stepResult.InitFail(string.Empty);
            RebootApplication();
        }
    }

    /// <summary>
    /// Fetches the character list and gives it to CRSystem as driver data.
    /// </summary>
    IEnumerator GameServer_GetCharacterList(ResponseResult stepResult)
    {
        Loading.Create("ResourceLoading");

        ODCharacterListCommand command = ODCharacterListCommand.MakeInstance<ODCharacterListCommand>();
        command.Init();
        yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));
        ResponseResult result = command.responseResult;
        command.DestroyInstance();
        Loading.ReleaseObject();
        if (result.isSuccess == true)
        {
            stepResult.InitSuccess();

            HTTP_GetCharacterList driver = (HTTP_GetCharacterList)HTTP_Recv.instance.GetRecvData("HTTP_GetCharacterList");
            CRSystem.instance.UpdateDriverData(driver);
        }
        else
        {
            stepResult.InitFail(string.Empty);
            RebootApplication();
        }
    }

    /// <summary>
    /// Fetches the item list and gives it to CRSystem.
    /// </summary>
    IEnumerator GameServer_GetItemList(ResponseResult stepResult)
    {
        Loading.Create("ResourceLoading");

        ODGetItemListCommand command = ODGetItemListCommand.MakeInstance<ODGetItemListCommand>();
        command.Init();

        yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));
        ResponseResult result = command.responseResult;
        command.DestroyInstance();
        Loading.ReleaseObject();
        if (result.isSuccess == true)
        {
            stepResult.InitSuccess();
            HTTP_GetItemList itemList = (HTTP_GetItemList)HTTP_Recv.instance.GetRecvData("HTTP_GetItemList");
            CRSystem.instance.UpdateItemData(itemList);
        }
        else
        {
            stepResult.InitFail(string.Empty);
            RebootApplication();
        }
    }

    /// <summary>
    /// Fetches the car list into CarInfoManager. The optional open spec step and the skill step
    /// also write car data there.
    /// </summary>
    IEnumerator GameServer_CarList(ResponseResult stepResult)
    {
        Loading.Create("ResourceLoading");

        ODCarListCommand command = ODCarListCommand.MakeInstance<ODCarListCommand>();
        command.Init();
        yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));
        ResponseResult result = command.responseResult;
        command.DestroyInstance();
        Loading.ReleaseObject();
        if (result.isSuccess == true)
        {
            stepResult.InitSuccess();
            HTTP_GetCarList carList = (HTTP_GetCarList)HTTP_Recv.instance.GetRecvData("HTTP_GetCarList");
            CarInfoManager.instance.UpdateServerData(carList);
        }
        else
        {
            stepResult.InitFail(string.Empty);
            RebootApplication();
        }
    }

    /// <summary>
    /// Fetches the car open spec data through NetDispatcher and hands the typed packet to
    /// CarInfoManager.
    /// </summary>
    IEnumerator GameServer_CarOpenSpec(ResponseResult stepResult)
    {
        Loading.Create("ResourceLoading");

        NetQuery.CarOpenSpec query = new NetQuery.CarOpenSpec();
        query.Build();
        NetDispatcherResult netResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));
        Loading.ReleaseObject();
        if (netResult.isSuccess == true)
        {
            stepResult.InitSuccess();

            NetRecive.CarOpenSpec packet = netResult.GetReciveData<NetRecive.CarOpenSpec>();
            CarInfoManager.instance.UpdateServerData(packet);
        }
        else
        {
            stepResult.InitFail(string.Empty);
            RebootApplication();
        }
    }

    /// <summary>
    /// Fetches the rank list, then has CRSystem build its rank data.
    /// </summary>
    IEnumerator GameServer_GetRankList(ResponseResult stepResult)
    {
        Loading.Create("ResourceLoading");

        ODGetRankListCommand command = ODGetRankListCommand.MakeInstance<ODGetRankListCommand>();
        command.Init();
        yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));
        ResponseResult result = command.responseResult;
        command.DestroyInstance();
        Loading.ReleaseObject();
        if (result.isSuccess == true)
        {
            stepResult.InitSuccess();

            CRSystem.instance.SetRankData();
        }
        else
        {
            stepResult.InitFail(string.Empty);
            RebootApplication();
        }
    }

    /// <summary>
    /// Fetches server messages into ServerNotifyMsgDataBase.
    /// </summary>
    public IEnumerator GameServer_MessageList(ResponseResult stepResult)
    {
        Loading.Create("ResourceLoading");

        NetQuery.MessageList query = new NetQuery.MessageList();
        query.Build();
        NetDispatcherResult netResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));
        Loading.ReleaseObject();
        if (netResult.isSuccess == true)
        {
            stepResult.InitSuccess();

            NetRecive.MessageList packet = netResult.GetReciveData<NetRecive.MessageList>();
            ServerNotifyMsgDataBase.instance.UpdateServerData(packet);
        }
        else
        {
            stepResult.InitFail(string.Empty);
            RebootApplication();
        }
    }

    /// <summary>
    /// Fetches car skill data. It is applied through the static CarInfoManager.UpdateServerData
    /// overload for skill packets.
    /// </summary>
    IEnumerator GameServer_SkillList(ResponseResult stepResult)
    {
        Loading.Create("ResourceLoading");

        NetQuery.CarSkillList query = new NetQuery.CarSkillList();
        query.Build();
        NetDispatcherResult netResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));
        Loading.ReleaseObject();
        if (netResult.isSuccess == true)
        {
            stepResult.InitSuccess();

            NetRecive.CarSkillList packet = netResult.GetReciveData<NetRecive.CarSkillList>();
            CarInfoManager.UpdateServerData(packet);
        }
        else
        {
            stepResult.InitFail(string.Empty);
            RebootApplication();
        }
    }

    /// <summary>
    /// Fetches the server event control data into the event database. It runs before the skill,
    /// message and car steps.
    /// </summary>
    IEnumerator GameServer_ServerEventControl(ResponseResult stepResult)
    {
        Loading.Create("ResourceLoading");

        NetQuery.ServerEventControl query = new NetQuery.ServerEventControl();
        query.Build();
        NetDispatcherResult netResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));
        Loading.ReleaseObject();
        if (netResult.isSuccess == true)
        {
            stepResult.InitSuccess();

            NetRecive.ServerEventControl packet = netResult.GetReciveData<NetRecive.ServerEventControl>();
            EventDataBase.instance.UpdateServerData(packet);
        }
        else
        {
            stepResult.InitFail(string.Empty);
            RebootApplication();
        }
    }

    /// <summary>
    /// Rebuilds CRSystem's invite list from the response. The list is cleared first so a repeated
    /// load does not add duplicates, and then one InviteData is added for each index below
    /// invitationsCount. A count of 0 leaves the list empty.
    /// </summary>
    IEnumerator GameServer_GetInvitationList(ResponseResult stepResult)
    {
        Loading.Create("ResourceLoading");

        ODInvitationListCommand command = ODInvitationListCommand.MakeInstance<ODInvitationListCommand>();
        command.Init();
        yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));
        ResponseResult result = command.responseResult;
        command.DestroyInstance();
        Loading.ReleaseObject();
        if (result.isSuccess == true)
        {
            stepResult.InitSuccess();

            HTTP_InviteList invationList = (HTTP_InviteList)HTTP_Recv.instance.GetRecvData("HTTP_InviteList");

            CRSystem.instance.inviteDataList.Clear();

            for (int inviteCount = 0; inviteCount < invationList.invitationsCount; ++inviteCount)
            {
                CRSystem.InviteData inviateData = new CRSystem.InviteData();
                inviateData.userId = invationList.userId(inviteCount);
                inviateData.inviteDate = invationList.inviteDate(inviteCount);
                CRSystem.instance.inviteDataList.Add(inviateData);
            }
        }
        else
        {
            stepResult.InitFail(string.Empty);
            RebootApplication();
        }
    }

    /// <summary>
    /// Builds the trade car value table from the HTTP_TradeBuyValueList packet.
    /// </summary>
    IEnumerator GameServer_GetTradeTrophyList(ResponseResult stepResult)
    {
        Loading.Create("ResourceLoading");

        ODTradeTrophyListCommand command = ODTradeTrophyListCommand.MakeInstance<ODTradeTrophyListCommand>();
        command.Init();
        yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));
        ResponseResult result = command.responseResult;
        command.DestroyInstance();
        Loading.ReleaseObject();
        if (result.isSuccess == true)
        {
            stepResult.InitSuccess();

            HTTP_TradeBuyValueList packet = (HTTP_TradeBuyValueList)HTTP_Recv.instance.GetRecvData("HTTP_TradeBuyValueList");
            TradeCarValueDB.instance.Create(packet);
        }
        else
        {
            stepResult.InitFail(string.Empty);
            RebootApplication();
        }
    }

    /// <summary>
    /// Builds the event dummy user data from the response packet.
    /// </summary>
    IEnumerator GameServer_DummyUserList(ResponseResult stepResult)
    {
        Loading.Create("ResourceLoading");

        NetQuery.DummyUserList query = new NetQuery.DummyUserList();
        query.Build();
        NetDispatcherResult netResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));
        Loading.ReleaseObject();
        if (netResult.isSuccess == true)
        {
            stepResult.InitSuccess();

            NetRecive.DummyUserList packet = netResult.GetReciveData<NetRecive.DummyUserList>();
            EventDataBase.instance.eventDummyUserDataBase.Build(packet);
        }
        else
        {
            stepResult.InitFail(string.Empty);
            RebootApplication();
        }
    }

    /// <summary>
    /// Confirm callback of the guest popup. Raising the count here, and nowhere else, means a
    /// cancelled popup does not use up a daily play. It sets normal play level, game mode, the
    /// default car and the first driver, and marks the session as guest.
    /// </summary>
    void OnGuestPlayOk()
    {
        GamePrefs.instance.guestPlayCount++;

        if (Glocalization.instance.system.enableTitleADBanner)
        {
            Plugins.HideBanner();
        }

        CRSystem.instance.playLevel = CRSystem.ePlayLevel.Normal;
        CRSystem.instance.mode = CRSystem.eMode.Game;
        CRSystem.instance.carName = CRSystem.defaultCarName;
        Player.instance.driverType = CRSystem.eDriverType.Driver_1;
        CRSystem.instance.isGuestLogin = true;

        NGUITools.SetActive(m_GuestPlayButton.gameObject, false);

        // Fades to black on the object tagged Popup, reporting to OnFinishFadeEffect on this
        // object. The Game scene load is started at once and is not waited for here.
        GameObject popupTop = GameObject.FindGameObjectWithTag("Popup");
        FadeEffect.ShotLoading(popupTop, this.gameObject, "OnFinishFadeEffect", Color.black, 0.0f, 1.0f, 0.5f, true);

        Application.LoadLevelAsync("Game");
    }

    /// <summary>
    /// Callback of the limit-reached popup. It hides the guest button so the player can only go on
    /// with social play.
    /// </summary>
    void OnGuestPlayFail()
    {
        Debug.Log("////////////////////////////guestPlayNum <0  ");
        NGUITools.SetActive(m_GuestPlayButton.gameObject, false);
    }

    /// <summary>
    /// Hides the banner before asking the OS platform to quit, so no ad view outlives the app
    /// session.
    /// </summary>
    void QuitApplication()
    {
        Plugins.HideBanner();

        OSPlatform.instance.QuitApplication();
    }

    /// <summary>
    /// Shared failure path for almost every step: hides the banner and shows the reboot popup. The
    /// calling coroutine still records the failure and stops its chain.
    /// </summary>
    void RebootApplication()
    {
        Plugins.HideBanner();
        RebootApplicationPopup.Create();
    }

    /// <summary>
    /// Branches on the error code in the HTTP_Login packet. The localized message for that code is
    /// used as a format string. Any code other than the two handled here goes to the reboot popup.
    /// </summary>
    void _GameServerLoginFail(ONetCommandFailResultData failData)
    {
        HTTP_Login loginInfo = (HTTP_Login)HTTP_Recv.instance.GetRecvData("HTTP_Login");
        string errorMessage = Localization.instance.Get(loginInfo.errorCode);

        if (loginInfo.errorCode == "SVC_1001")
        {
            System.DateTime releaseTime = GOStatic.ConvertUtcToDateTime(loginInfo.blockExpire);
            //UTC기준 2100년부터 영구정지
            string userMessage;
            string fotmat = Localization.instance.Get("SVC_1001_1");
            // A release time in year 2100 or later uses the SVC_1001_1 format with only the user
            // ID. An earlier year fills the code's own message with the release time and the user
            // ID. The OkQuestion popup wires QuitApplication and BlockUserOpenURL as its
            // callbacks.
            if (releaseTime.Year >= 2100)
            {
                userMessage = string.Format(fotmat, SocialPlatformDataBase.instance.userData.gameServerUserID);
            }
            else
            {
                userMessage = string.Format(errorMessage, releaseTime.ToString(), SocialPlatformDataBase.instance.userData.gameServerUserID);
            }
            PopUp.Create(PopUp.eStyle.OkQuestion, this.gameObject, "QuitApplication", "BlockUserOpenURL", userMessage);
        }
        else if (loginInfo.errorCode == "SVC_1002")
        {
            // For SVC_1002, Yes starts CancelWithdrawalOk and No starts UnRegisterPopUpOk.
            // SetLoginInfo on the packet runs right after the popup is created, before the player
            // answers.
            PopUp.Create(PopUp.eStyle.YesNo, this.gameObject, "CancelWithdrawalOk", "UnRegisterPopUpOk", errorMessage);
            loginInfo.SetLoginInfo();
        }
        else
        {
            RebootApplication();
        }
    }

    /// <summary>
    /// Callback of the SVC_1002 popup. It asks the OS platform to restart the app.
    /// </summary>
    void UnRegisterPopUpOk()
    {
        OSPlatform.instance.OnRequestRestart(string.Empty);
    }

    void CancelWithdrawalOk()
    {
        StartCoroutine(CancelWithDrawalProcess());
    }

    /// <summary>
    /// Sends the cancel-withdrawal request. On success the coroutine waits for the confirmation
    /// popup to be dismissed, then runs GameServerLoginProcess again, and the normal chain resumes
    /// from there. On failure the reboot popup opens.
    /// </summary>
    IEnumerator CancelWithDrawalProcess()
    {
        Loading.Create(string.Empty);

        ODCancelWithdrawalCommand command = ODCancelWithdrawalCommand.MakeInstance<ODCancelWithdrawalCommand>();
        command.Init();
        yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));
        ResponseResult result = command.responseResult;
        command.DestroyInstance();
        Loading.ReleaseObject();

        if (result.isSuccess == true)
        {
            ResponseSyncReciver reciver = ResponseSyncReciver.MakeInstance();
            PopUp pop = PopUp.CreateByHandle(PopUp.eStyle.Done, reciver.responseHandle, "OK", string.Empty, "CompleteCancelWithDrawal");
            yield return StartCoroutine(reciver.WaitForRecive());
            reciver.DestroyInstance();
            StartCoroutine(GameServerLoginProcess());
        }
        else
        {
            RebootApplication();
        }
    }

    /// <summary>
    /// Opens the configured help URL only when it is non-empty. The app quits in every case, so the
    /// blocked user cannot continue either way.
    /// </summary>
    void BlockUserOpenURL()
    {
        if (string.IsNullOrEmpty(Glocalization.instance.address.blockUserHelpURL) == false)
        {
            Application.OpenURL(Glocalization.instance.address.blockUserHelpURL);
        }
        OSPlatform.instance.QuitApplication();
    }
}
