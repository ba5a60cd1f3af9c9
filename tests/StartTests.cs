using UnityEngine;
using Xunit;

/// <summary>
/// The start: from the title scene through the service check, sign-in and the game-server login
/// to the lobby, and the title's other routes.
/// </summary>
public class StartTests : GameTest
{
	public StartTests(ServerFixture fixture) : base(fixture)
	{
	}

	// Runs the title until it asks the player to sign in, and taps the button.
	static Title _SignIn()
	{
		Title title = TitleScene.Build();
		RunUntil(() => title.m_SocialLoginButton.gameObject.activeInHierarchy);
		EngineHost.Press(title.m_SocialLoginButton.gameObject);
		return title;
	}

	[Fact]
	public void StartupCreatesTheReceiversAndTheAndroidKakaoIAPPlatforms()
	{
		new GameObject("StartupGameObject").AddComponent<StartupGameObject>();

		foreach (string receiver in new[] { "OSPlatformBehaviour", "Kakao", "FenretoS", "IAP" })
		{
			Assert.NotNull(GameObject.Find(receiver));
		}
		Assert.IsType<OSPlatform_Android>(OSPlatform.instance);
		Assert.IsType<SocialPlatform_Kakao>(SocialPlatform.instance);
		Assert.IsType<BillingPlatform_IAP>(BillingPlatform.instance);
	}

	[Fact]
	public void TitleChecksTheServiceAndShowsTheBannerAndTheTextNotice()
	{
		m_Server.Settings.notice = "Servers restart at dawn";
		m_Server.Settings.noticeUrl = "http://127.0.0.1/banner";
		Title title = TitleScene.Build();

		// The banner's web view comes first; its exit lets the title go on.
		RunUntil(() => AndroidPlugins.Last("createWebView") != null);
		Assert.Equal("http://127.0.0.1/banner", AndroidPlugins.Last("createWebView").args[4]);
		EngineHost.Press(title.noticeUrl.transform.Find("NoticeExit").gameObject);
		RunUntil(() => title.m_SocialLoginButton.gameObject.activeInHierarchy);

		Assert.Single(m_Server.RequestsTo("/service/inspection/check"));
		Assert.Equal("Servers restart at dawn", AndroidPlugins.Last("systemAlertDialog").args[1]);
		Assert.Equal(1f, title.version.alpha);
	}

	[Fact]
	public void SignInLoadsTheDataAndEntersTheLobby()
	{
		_SignIn();
		RunUntil(() => EngineHost.loadedLevel != null);

		Assert.Equal("Lobby", EngineHost.loadedLevel);
		Assert.Equal(1001L, HTTP.instance.accountSeq);
		Assert.Equal(m_Server.CryptoKey, HTTP.instance.cryptoKey);
		Assert.Equal(12000, CRSystem.instance.myMoney);
		Assert.Equal("Mina", SocialPlatformDataBase.instance.userData.nickName);
		Assert.NotNull(AndroidPlugins.Last("initializeIAP"));
		Assert.True(m_Server.RequestsTo("/user/car/list")[0].isCrypto);
		Assert.Single(m_Server.RequestsTo("/ranking/current/list"));
		// The profile matches the social one, so it is not sent again.
		Assert.Empty(m_Server.RequestsTo("/user/info/update"));
	}

	// Sees each line the server logs, on the server's thread, before that reply goes out.
	class ServerLogWatcher : System.IO.StringWriter
	{
		readonly System.Action<string> m_OnLine;

		public ServerLogWatcher(System.Action<string> onLine)
		{
			m_OnLine = onLine;
		}

		public override void WriteLine(string line)
		{
			m_OnLine(line);
		}
	}

	[Fact]
	public void FailedDataStepShowsTheRebootPopupAndRebootsToTheTitle()
	{
		// The server holds an old nickname, so the title sends the social profile after the user
		// info; by then the server no longer knows the account, and the update fails.
		m_Server.FindAccount("10000001").nickname = "Mina K.";
		m_Server.LogWriter = new ServerLogWatcher(line =>
		{
			if (line.Contains("/user/info/get"))
			{
				m_Server.FindAccount("10000001").accountSeq = 9999;
			}
		});
		_SignIn();

		RunUntil(() => PopUp.GetCurrentPopUp() != null && PopUp.GetCurrentPopUp().key == "Reboot");
		Assert.Single(m_Server.RequestsTo("/user/info/update"));
		Assert.Null(Loading.currentLoading);
		PressPopup(PopUp.eButtonType.Done);
		RunUntil(() => EngineHost.loadedLevel != null);

		Assert.Equal("Title", EngineHost.loadedLevel);
	}

	[Fact]
	public void BlockedAccountQuitsAndWithdrawingAccountCancelsAndGoesOn()
	{
		m_Server.FindAccount("10000001").state = "blocked";
		m_Server.FindAccount("10000001").blockExpire = "2031-05-20 03:00:00";
		_SignIn();
		PressPopup(PopUp.eButtonType.Ok);
		// The popup tells the end of the block, in the game's time (UTC + 9).
		Assert.Contains(new System.DateTime(2031, 5, 20, 12, 0, 0).ToString(), PopUp.GetCurrentPopUp().localPool.GetLabel("PopupMent_Label").text);
		EngineHost.Frame();
		Assert.True(EngineHost.quitRequested);

		EngineHost.Reset();
		AndroidPlugins.Clear();
		m_Server.FindAccount("10000001").state = "withdrawing";
		_SignIn();
		PressPopup(PopUp.eButtonType.Ok);
		PressPopup(PopUp.eButtonType.Done);
		RunUntil(() => EngineHost.loadedLevel != null);

		Assert.Equal("Lobby", EngineHost.loadedLevel);
		Assert.Single(m_Server.RequestsTo("/user/auth/cancelwithdrawal"));
	}

	[Fact]
	public void GuestPlayCountsTheDayAndLoadsTheRace()
	{
		Glocalization.instance.spec.m_IsEnableGuestMode = true;
		Title title = TitleScene.Build();
		RunUntil(() => title.m_GuestPlayButton.gameObject.activeInHierarchy);

		EngineHost.Press(title.m_GuestPlayButton.gameObject);
		PressPopup(PopUp.eButtonType.Ok);
		RunUntil(() => EngineHost.loadedLevel != null);

		Assert.Equal("Game", EngineHost.loadedLevel);
		Assert.True(CRSystem.instance.isGuestLogin);
		Assert.Equal(1, GamePrefs.instance.guestPlayCount);

		// The day's plays are used up: a popup, and the button goes.
		EngineHost.Reset();
		Glocalization.instance.spec.m_IsEnableGuestMode = true;
		GamePrefs.instance.guestLastPlayDay = System.DateTime.Now.Day;
		GamePrefs.instance.guestPlayCount = Glocalization.instance.spec.allowGuestPlayCount;
		title = TitleScene.Build();
		RunUntil(() => title.m_GuestPlayButton.gameObject.activeInHierarchy);
		EngineHost.Press(title.m_GuestPlayButton.gameObject);
		PressPopup(PopUp.eButtonType.Done);
		EngineHost.Frame();

		Assert.False(title.m_GuestPlayButton.gameObject.activeSelf);
		Assert.Null(EngineHost.loadedLevel);
	}

	[Fact]
	public void BackKeyQuitsWithLogoutAndRestartRequestRebootsToTitle()
	{
		_SignIn();
		RunUntil(() => EngineHost.loadedLevel != null);
		EngineHost.KeyUp(KeyCode.Escape);
		RunUntil(() => EngineHost.quitRequested);

		Assert.Equal("Exit game", AndroidPlugins.Last("systemAlertDialog").args[0]);
		RunUntil(() => m_Server.RequestsTo("/user/auth/logout").Count == 1);

		EngineHost.UnitySendMessage("OSPlatformBehaviour", "OnRequestRestart", "Please restart");
		PressPopup(PopUp.eButtonType.Done);
		RunUntil(() => EngineHost.loadedLevel == "Title");
	}

	[Fact]
	public void QualityOptionIsKeptInPrefs()
	{
		CRSystem.instance.SetQuality(PlayOption.eQuality.Low);
		// The next start reads it back.
		_ResetSingletons();

		Assert.True(CRSystem.instance.IsQuality(PlayOption.eQuality.Low));
	}
}
