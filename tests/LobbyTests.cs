extern alias server;
using UnityEngine;
using Xunit;

/// <summary>
/// The lobby: reached as the game reaches it, by the title's sign-in and data loading, then the
/// Lobby scene's objects; each test drives one lobby job as a player would.
/// </summary>
public class LobbyTests : GameTest
{
	public LobbyTests(ServerFixture fixture) : base(fixture)
	{
	}

	// Signs in on the title, lets it load the data and the Lobby level, builds the lobby's objects
	// and runs frames until MainMenu has run its Init.
	static MainMenu _EnterLobby()
	{
		Title title = TitleScene.Build();
		RunUntil(() => title.m_SocialLoginButton.gameObject.activeInHierarchy);
		EngineHost.Press(title.m_SocialLoginButton.gameObject);
		RunUntil(() => EngineHost.loadedLevel != null);
		Assert.Equal("Lobby", EngineHost.loadedLevel);

		MainMenu mainMenu = LobbyScene.Build();
		RunUntil(() => Generic_MainMenu.instance != null);
		// The lobby's first frame on screen: the shown panels start.
		EngineHost.Frame();
		return mainMenu;
	}

	// The names on the rank rows, top to bottom.
	static string _RowNames(RankManager rankManager)
	{
		string names = "";
		for (int i = 0; rankManager.transform.Find(string.Format("{0:D4}_RankUnit", i)) != null; i++)
		{
			names += (i > 0 ? "," : "") + rankManager.transform.Find(string.Format("{0:D4}_RankUnit", i)).GetComponent<RankUnit>().nameLabel.text;
		}
		return names;
	}

	[Fact]
	public void LobbyOpensOnTheRankingAndSwitchesMenus()
	{
		MainMenu mainMenu = _EnterLobby();
		Transform panels = mainMenu.transform.parent;
		GameObject rankRoot = panels.Find("MainRankRoot").gameObject;
		GameObject gift = panels.Find("Gift").gameObject;

		// The ranking is shown first, with the tire board synchronised with the server.
		Assert.True(rankRoot.activeSelf);
		Assert.False(gift.activeSelf);
		RunUntil(() => m_Server.RequestsTo("/user/tire/check").Count == 1);
		RunUntil(() => mainMenu.tireBoard.timeLabel.text.Contains(":"));
		Assert.Equal(5, CRSystem.instance.tireCount);

		EngineHost.Press(GameObject.Find("GiftButton"));
		Assert.True(gift.activeSelf);
		Assert.False(rankRoot.activeSelf);
		Assert.True(mainMenu.checkBox[(int)CRSystem.eSelectMenu.Gift].isChecked);
		Assert.Equal(CRSystem.eSelectMenu.Gift, CRSystem.instance.selectMenu);
		Assert.True(mainMenu.returnButton.isEnabled);
		Assert.Equal("12000", mainMenu.moneyInfo.label[(int)MoneyInfo.eLabel.MyMoney].text);

		EngineHost.Press(mainMenu.returnButton.gameObject);
		Assert.True(rankRoot.activeSelf);
		Assert.False(gift.activeSelf);
		Assert.False(mainMenu.checkBox[(int)CRSystem.eSelectMenu.Gift].isChecked);
		Assert.Equal(CRSystem.eSelectMenu.MainRankRoot, CRSystem.instance.selectMenu);
		Assert.False(mainMenu.returnButton.isEnabled);
	}

	[Fact]
	public void GlobalRankingAndGrandPrixButtonsOpenTheirPages()
	{
		m_Server.Settings.grandPrix.status = "001";
		MainMenu mainMenu = _EnterLobby();
		Transform presentButton = mainMenu.transform.parent.Find("MainRankRoot/PresentButton");
		GameObject globalRanking = presentButton.Find("GlobalRankingButton").gameObject;
		GameObject grandPrix = presentButton.Find("GrandPrixButton").gameObject;

		Assert.True(globalRanking.activeInHierarchy);
		EngineHost.Press(globalRanking);
		Assert.NotNull(UIGlobalRankingPopup.ms_Instance);

		Assert.True(grandPrix.activeInHierarchy);
		EngineHost.Press(grandPrix);
		Assert.Contains("/event/grandprix/infoForm?infoReq=", (string)AndroidPlugins.Last("createWebView").args[4]);
	}

	[Fact]
	public void WeeklyRankingListsByScoreAroundThePlayerAndSwitchesTabs()
	{
		// Rivals above and below the player (drive 15200), so the list is longer than its five visible rows.
		foreach (int score in new int[] { 40000, 35000, 20000, 12000, 5000, 1000 })
		{
			server::GameServer.DummyUser rival = new server::GameServer.DummyUser();
			rival.carNo = 1;
			rival.carName = "Rival" + score;
			rival.score = score;
			rival.pictureUrl = string.Empty;
			m_Server.Settings.dummyUsers.Add(rival);
		}
		MainMenu mainMenu = _EnterLobby();
		RankManager rankManager = mainMenu.viewPortRank.rankManager;
		GameObject rankRoot = mainMenu.transform.parent.Find("MainRankRoot").gameObject;

		// The title's list, highest score first, scrolled so the player's row (the fifth) is in the middle.
		Assert.Equal(CRSystem.eRankType.Drive, CRSystem.instance.currentRankType);
		Assert.Equal("Rival40000,Rival35000,Sora,Rival20000,Me,Rival12000,Joon,Rival,Rival5000,Rival1000", _RowNames(rankManager));
		Assert.True(rankManager.transform.Find("0004_RankUnit").GetComponent<RankUnit>().isMe);
		Assert.Equal(2 * 117 + 230.5f, rankManager.transform.localPosition.y);

		// The total tab: drive and hurdle added up (Sora 30500 + 12000, the player 15200 + 8400).
		EngineHost.Press(rankRoot.transform.Find("RankTab/TotalTab").gameObject);
		Assert.Equal(CRSystem.eRankType.Total, CRSystem.instance.currentRankType);
		Assert.Equal("Sora,Rival40000,Rival35000,Me,Rival20000,Rival12000,Joon,Rival,Rival5000,Rival1000", _RowNames(rankManager));
		Assert.Equal(1 * 117 + 230.5f, rankManager.transform.localPosition.y);
		Assert.Single(m_Server.RequestsTo("/ranking/current/list"));
	}

	[Fact]
	public void NewWeekShowsLastWeeksRankingAndRewardThenTheNextPopup()
	{
		// This install showed last week's popup and has since entered in a week that was not new.
		m_Server.FindAccount(1001L).newWeek = true;
		PlayerPrefs.SetInt("OpenedNewWeekPop", 1);
		PlayerPrefs.SetInt("ClearOpenedNewWeekPop", 0);
		MainMenu mainMenu = _EnterLobby();
		RankManager rankManager = mainMenu.viewPortRank.rankManager;

		// Last week's list (drive: 21000, Sora 18000, Joon 12000) over the hidden menu, then the reward for first place.
		RunUntil(() => PopUp.GetCurrentPopUp() != null);
		Assert.Equal("rewardMent", PopUp.GetCurrentPopUp().key);
		Assert.False(mainMenu.gameObject.activeSelf);
		Assert.Equal("Me,Sora,Joon", _RowNames(rankManager));
		Assert.Single(m_Server.RequestsTo("/ranking/previous/list"));
		Assert.Single(m_Server.RequestsTo("/ranking/previous/reward"));
		Assert.Contains(m_Server.FindAccount(1001L).presents, present => present.presentType == "002" && present.presentQty == 3);

		PressPopup(PopUp.eButtonType.Done);
		LastWeekRankBG lastWeek = (LastWeekRankBG)Object.FindObjectOfType(typeof(LastWeekRankBG));
		EngineHost.Press(lastWeek.transform.Find("ExitButton").gameObject);
		EngineHost.Frame();

		// This week's list again, and the lobby's next notify popup: the new presents.
		Assert.True(mainMenu.gameObject.activeSelf);
		Assert.Equal("Sora,Me,Joon,Rival", _RowNames(rankManager));
		Assert.Equal(1, PlayerPrefs.GetInt("OpenedNewWeekPop"));
		RecvGiftNotify newPresent = (RecvGiftNotify)Object.FindObjectOfType(typeof(RecvGiftNotify));
		EngineHost.Press(newPresent.transform.Find("OkButton").gameObject);

		// The gift page's own popup, once the lobby's are done.
		EngineHost.Press(GameObject.Find("GiftButton"));
		RunUntil(() => Object.FindObjectOfType(typeof(GiftTutorialPop)) != null);
	}

	// The rank row of the player with that name.
	static RankUnit _Row(RankManager rankManager, string name)
	{
		foreach (RankUnit row in rankManager.GetComponentsInChildren<RankUnit>())
		{
			if (row.nameLabel.text == name)
			{
				return row;
			}
		}
		return null;
	}

	[Fact]
	public void SendATireToAFriendAndSwitchOffReceivingOnOwnRow()
	{
		MainMenu mainMenu = _EnterLobby();
		RankManager rankManager = mainMenu.viewPortRank.rankManager;
		RankUnit joon = _Row(rankManager, "Joon");
		int joonPresents = m_Server.FindAccount(1002L).presents.Count;

		EngineHost.Press(joon.giftButton.gameObject);
		Assert.Equal("SendTire", PopUp.GetCurrentPopUp().key);
		PressPopup(PopUp.eButtonType.Ok);
		RunUntil(() => PopUp.GetCurrentPopUp() != null && PopUp.GetCurrentPopUp().key == "SentTire");
		PressPopup(PopUp.eButtonType.Done);
		RunUntil(() => joon.rankData.sentPresent);

		// The tire went into Joon's gift box, the Kakao message to Joon, and the row shows it as given.
		Assert.Equal(1002L, m_Server.RequestsTo("/tire/present/send")[0].body["tireReq"]["targetAccountSeq"].GetValue<long>());
		Assert.Equal(joonPresents + 1, m_Server.FindAccount(1002L).presents.Count);
		Assert.Equal("Mina sent you a tire!", AndroidPlugins.Last("sendMessageKakao").args[0]);
		Assert.Equal("10000002", AndroidPlugins.Last("sendMessageKakao").args[1]);
		Assert.Equal("BTTire1", joon.sprite[(int)RankUnit.eSprite.Gift].spriteName);
		Assert.False(joon.giftButton.isEnabled);

		// On the player's own row the same button refuses tires from now on.
		RankUnit me = _Row(rankManager, "Me");
		Assert.Equal("BTTire6", me.sprite[(int)RankUnit.eSprite.Gift].spriteName);
		EngineHost.Press(me.giftButton.gameObject);
		Assert.Equal("Refusal", PopUp.GetCurrentPopUp().key);
		PressPopup(PopUp.eButtonType.Ok);
		RunUntil(() => m_Server.RequestsTo("/setting/present/allow").Count == 1 && Loading.currentLoading == null);
		EngineHost.Frame();
		Assert.False(m_Server.RequestsTo("/setting/present/allow")[0].body["allowReq"]["allow"].GetValue<bool>());
		Assert.False(m_Server.FindAccount(1001L).canPresent);
		Assert.False(CRSystem.instance.canPresent);
		Assert.Equal("BTTire2", me.sprite[(int)RankUnit.eSprite.Gift].spriteName);
	}

	[Fact]
	public void ChallengeAFriendFromTheRankingRowAndSwitchOffChallengesOnOwnRow()
	{
		MainMenu mainMenu = _EnterLobby();
		RankManager rankManager = mainMenu.viewPortRank.rankManager;

		// The own row's versus button: green (others may challenge), pressed, red.
		RankUnit me = _Row(rankManager, "Me");
		Assert.Equal("BTVSMode2", me.sprite[(int)RankUnit.eSprite.VersusIcon].spriteName);
		EngineHost.Press(me.versusButton.gameObject);
		RunUntil(() => me.sprite[(int)RankUnit.eSprite.VersusIcon].spriteName == "BTVSMode0");
		Assert.False(m_Server.FindAccount(1001L).versusAllow);

		// Joon's row challenges him: the garage's start races a new match (0).
		RankUnit joon = _Row(rankManager, "Joon");
		Assert.True(joon.versusButton.isEnabled);
		EngineHost.Press(joon.versusButton.gameObject);
		Assert.Equal(CRSystem.ePlayMode.VersusPlay, CRSystem.instance.playMode);
		EngineHost.Press(mainMenu.transform.parent.Find("MyCarHouseMain/GameStart").gameObject);
		EngineHost.Press(((DriveModeInfo)Object.FindObjectOfType(typeof(DriveModeInfo))).transform.Find("DriveMode").gameObject);
		RunUntil(() => EngineHost.loadedLevel == "Game");
		ModesScene.SendGameEnd();
		RunUntil(() => m_Server.RequestsTo("/play/game/finish").Count == 1);
		Assert.Equal(1002L, (long)m_Server.RequestsTo("/play/game/finish")[0].body["gameFinishReq"]["versusAccountSeq"]);

		// Joon signs in and finds Mina's challenge in his versus list.
		_Restart();
		AndroidPlugins.signInUserId = "10000002";
		ModesScene.SignIn();
		VersusMain versus = ModesScene.Versus(ModesScene.Lobby());
		Generic_HTTP.GetVersusList(versus.gameObject, new Generic_HTTP.OnRequest(HTTP_Recv.instance.WaitForGetVersusList));
		RunUntil(() => System.Array.Exists(versus.viewPortRank.rankManager.GetComponentsInChildren<RankUnit>(), x => x.nameLabel.text == "Mina" && x.versusData.matchResult == "002"));
	}

	[Fact]
	public void GiftBoxReceivesOneThenAllFiftyAtATime()
	{
		// Besides Joon's tire (1) and the publisher's 500 gold (2): 50 more tires.
		for (int i = 0; i < 50; i++)
		{
			server::GameServer.Present present = new server::GameServer.Present();
			present.presentSeq = 100 + i;
			present.accountSeq = 1003L;
			present.recvDate = "2024-05-01 09:00:00";
			m_Server.FindAccount(1001L).presents.Add(present);
		}
		MainMenu mainMenu = _EnterLobby();
		RankManager rankManager = mainMenu.viewPortRank.rankManager;
		Gift gift = mainMenu.transform.parent.Find("Gift").GetComponent<Gift>();

		EngineHost.Press(GameObject.Find("GiftButton"));
		RunUntil(() => gift.allOkButton.isEnabled);
		Assert.Equal(52, rankManager.giftCount);
		Assert.True(mainMenu.m_NewMarkMailBox.activeSelf);

		// Joon's tire, the first row.
		GiftUnit first = rankManager.transform.Find("0000_GiftUnit").GetComponent<GiftUnit>();
		Assert.Equal("Joon sent you 1 tire.", first.local.GetLabel("Comment_Label").text);
		EngineHost.Press(first.transform.Find("GetButton").gameObject);
		RunUntil(() => PopUp.GetCurrentPopUp() != null && PopUp.GetCurrentPopUp().key == "RecvTireComplete");
		Assert.Equal(1L, m_Server.RequestsTo("/tire/present/recv")[0].body["tireReq"]["presentSeq"].GetValue<long>());
		Assert.Equal(6, CRSystem.instance.tireCount);
		Assert.Equal(51, rankManager.giftCount);
		PressPopup(PopUp.eButtonType.Done);

		// All: the first 50 (the gold and 49 tires) in one request; one tire is left.
		EngineHost.Press(gift.allOkButton.gameObject);
		RunUntil(() => m_Server.RequestsTo("/user/info/get").Count == 2 && Loading.currentLoading == null);
		EngineHost.Frame();
		Assert.Equal(50, m_Server.RequestsTo("/tire/present/recvAll")[0].body["tireReq"]["presentSeqs"].AsArray().Count);
		Assert.Equal("RecvAllGiftComplete", PopUp.GetCurrentPopUp().key);
		Assert.Single(m_Server.FindAccount(1001L).presents);
		Assert.Equal(1, rankManager.giftCount);
		Assert.Equal(m_Server.FindAccount(1001L).presents[0].presentSeq, rankManager.presentSeq(0));
		Assert.Equal(12500, CRSystem.instance.myMoney);
		Assert.Equal("12500", mainMenu.moneyInfo.label[(int)MoneyInfo.eLabel.MyMoney].text);
		Assert.Equal(55, CRSystem.instance.tireCount);
	}

	// Presses a button of the options popup and waits for its request, if it makes one.
	static void _PressOption(OptionMain option, string button)
	{
		EngineHost.Press(option.transform.Find(button).gameObject);
		RunUntil(() => Loading.currentLoading == null);
	}

	[Fact]
	public void OptionsSwitchSoundBoastPrivacyQualityAndOpenLinks()
	{
		MainMenu mainMenu = _EnterLobby();
		EngineHost.Press(GameObject.Find("OptionButton"));
		OptionMain option = (OptionMain)Object.FindObjectOfType(typeof(OptionMain));
		EngineHost.Frame();
		Assert.Equal("10000001", option.userID_Label.text);
		Assert.Equal("switch_on", option.soundSprite.spriteName);
		Assert.Equal("switch_on", option.boastSprite.spriteName);
		Assert.Equal("switch_off", option.qualitySprite.spriteName);

		// Sound off; boasts refused; the profile no longer shown; low quality.
		_PressOption(option, "SoundButton");
		_PressOption(option, "AlertButton");
		_PressOption(option, "PrivacyButton");
		_PressOption(option, "QualityButton");
		Assert.Equal(0, PlayerPrefs.GetInt("isSound"));
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal("switch_off", option.soundSprite.spriteName);
		Assert.True(m_Server.RequestsTo("/user/boast/set")[0].body["boastReq"]["boastReject"].GetValue<bool>());
		Assert.True(m_Server.FindAccount(1001L).boastReject);
		Assert.Equal("switch_off", option.boastSprite.spriteName);
		Assert.Equal("N", m_Server.RequestsTo("/user/info/profile/display/agree")[0].body["infoReq"]["agreement"].GetValue<string>());
		Assert.False(m_Server.FindAccount(1001L).profileAgree);
		Assert.Equal(PlayOption.eQuality.Low, CRSystem.instance.GetQuality());
		Assert.Equal("switch_on", option.qualitySprite.spriteName);

		// The policy page, and the Q&A popup and back.
		_PressOption(option, "ServiceButton");
		Assert.Equal(Glocalization.instance.address.gamePolicy, EngineHost.openedUrl);
		_PressOption(option, "QAndAButton");
		OptionQAndAPop qAndA = (OptionQAndAPop)Object.FindObjectOfType(typeof(OptionQAndAPop));
		EngineHost.Press(qAndA.transform.Find("ExitButton").gameObject);
		Assert.True(qAndA == null);

		// A refused change shows the server's error.
		m_Server.FindAccount(1001L).accountSeq = 9999L;
		_PressOption(option, "AlertButton");
		Assert.Equal(server::GameServer.ErrorNoAccount, PopUp.GetCurrentPopUp().key);
		Assert.Equal("switch_off", option.boastSprite.spriteName);
	}

	[Fact]
	public void LogOutRebootsToTitleAndWithdrawalUnregistersAndReboots()
	{
		_EnterLobby();
		EngineHost.Press(GameObject.Find("OptionButton"));
		OptionMain option = (OptionMain)Object.FindObjectOfType(typeof(OptionMain));
		EngineHost.Press(option.transform.Find("LogOutButton").gameObject);
		Assert.Equal("KakaoLogOut", PopUp.GetCurrentPopUp().key);
		PressPopup(PopUp.eButtonType.Ok);
		RunUntil(() => EngineHost.loadedLevel == "Title");
		RunUntil(() => m_Server.RequestsTo("/user/auth/logout").Count == 1);
		Assert.NotNull(AndroidPlugins.Last("logoutKakao"));

		// Signed in again from the title, the player withdraws.
		EngineHost.loadedLevel = null;
		_EnterLobby();
		EngineHost.Press(GameObject.Find("OptionButton"));
		option = (OptionMain)Object.FindObjectOfType(typeof(OptionMain));
		EngineHost.Press(option.transform.Find("WithOutButton").gameObject);
		Assert.Equal("WithOutNotice", PopUp.GetCurrentPopUp().key);
		PressPopup(PopUp.eButtonType.Ok);
		RunUntil(() => PopUp.GetCurrentPopUp() != null && PopUp.GetCurrentPopUp().key == "WithOutMsg");
		PressPopup(PopUp.eButtonType.Ok);
		RunUntil(() => EngineHost.loadedLevel == "Title");
		Assert.NotNull(AndroidPlugins.Last("unregisterKakao"));
		Assert.Single(m_Server.RequestsTo("/user/auth/withdrawal"));
		Assert.Equal("withdrawing", m_Server.FindAccount(1001L).state);
	}

	[Fact]
	public void InviteAFriendAndEarnTheFirstInviteReward()
	{
		// Hana, a Kakao friend who does not play yet, invited 40 days ago: past the resend day.
		server::GameServer.Invitation before = new server::GameServer.Invitation();
		before.userId = "20000001";
		before.inviteDate = System.DateTime.UtcNow.AddDays(-40).ToString("yyyy-MM-dd HH:mm:ss");
		m_Server.FindAccount(1001L).invitations.Add(before);
		MainMenu mainMenu = _EnterLobby();
		RankManager rankManager = mainMenu.viewPortRank.rankManager;

		EngineHost.Press(GameObject.Find("InviteButton"));
		InviteUnit hana = rankManager.transform.Find("000_InviteUnit").GetComponent<InviteUnit>();
		Assert.Equal("Hana", hana.userIdLabel.text);
		Assert.True(hana.inviteButton.isEnabled);
		EngineHost.Press(hana.inviteButton.gameObject);
		Assert.Equal("InviteMessage", PopUp.GetCurrentPopUp().key);
		PressPopup(PopUp.eButtonType.Ok);

		// The invitation, the Kakao message, and the first-invite reward: 1 + 5 tires.
		RunUntil(() => PopUp.GetCurrentPopUp() != null && PopUp.GetCurrentPopUp().key.StartsWith("You invited 1 friends!"));
		Assert.Equal("20000001", m_Server.RequestsTo("/invitation/invite")[0].body["invitationReq"]["targetUserId"].GetValue<string>());
		Assert.Equal("Mina invites you to race.", AndroidPlugins.Last("sendMessageKakao").args[0]);
		Assert.Equal("20000001", AndroidPlugins.Last("sendMessageKakao").args[1]);
		Assert.Equal(1, CRSystem.instance.inviteCount);
		Assert.Equal(11, CRSystem.instance.tireCount);
		Assert.False(hana.inviteButton.isEnabled);

		// Back in the lobby hours later, before the resend day: Hana cannot be invited again.
		_Restart();
		_EnterLobby();
		EngineHost.Press(GameObject.Find("InviteButton"));
		Assert.False(GameObject.Find("000_InviteUnit").GetComponent<InviteUnit>().inviteButton.isEnabled);
	}

	// The account the open trophy shop gives to.
	static long _GiftRecipient()
	{
		return (long)typeof(ShopTrophy).GetField("reciveAccountSeq", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(ShopTrophy.getThis);
	}

	[Fact]
	public void PresentModeLeadsToTheTrophyGiftAndPleaseAsksAFriend()
	{
		MainMenu mainMenu = _EnterLobby();
		RankManager rankManager = mainMenu.viewPortRank.rankManager;
		Transform presentButton = mainMenu.transform.parent.Find("MainRankRoot/PresentButton");

		// Present mode: friends' rows offer a present, the player's own row stays as it was.
		EngineHost.Press(presentButton.Find("Present").gameObject);
		RankUnit joon = _Row(rankManager, "Joon");
		Assert.True(presentButton.Find("InfoBox").gameObject.activeSelf);
		Assert.Equal("BTEventBox", joon.sprite[(int)RankUnit.eSprite.Gift].spriteName);
		Assert.Equal("BTTire6", _Row(rankManager, "Me").sprite[(int)RankUnit.eSprite.Gift].spriteName);
		EngineHost.Press(joon.giftButton.gameObject);
		Assert.Equal("SendPresentMent", PopUp.GetCurrentPopUp().key);
		PressPopup(PopUp.eButtonType.Ok);
		Assert.Equal(1002L, _GiftRecipient());
		EngineHost.Press(ShopTrophy.getThis.transform.Find("Exit").gameObject);

		// Please mode: ask Joon for a trophy, once a day.
		EngineHost.Press(presentButton.Find("InfoBox/PleaseButton").gameObject);
		joon = _Row(rankManager, "Joon");
		Assert.True(joon.pleaseButton.gameObject.activeSelf);
		Assert.True(joon.pleaseButton.isEnabled);
		EngineHost.Press(joon.pleaseButton.gameObject);
		Assert.Equal("PleaseMessage", PopUp.GetCurrentPopUp().key);
		PressPopup(PopUp.eButtonType.Ok);
		Assert.Equal("PleaseSendMessageOk", PopUp.GetCurrentPopUp().key);
		Assert.NotEqual("Empty", PlayerPrefs.GetString("PP_10000002", "Empty"));
		Assert.False(joon.pleaseButton.isEnabled);
		Assert.Equal("Mina asks for a trophy. Help Mina out!", AndroidPlugins.Last("sendMessageKakao").args[0]);
		Assert.Equal("10000002", AndroidPlugins.Last("sendMessageKakao").args[1]);

		// Back to the ranking, still in present mode.
		EngineHost.Press(((RankBackgound)Object.FindObjectOfType(typeof(RankBackgound))).transform.Find("ExitButton").gameObject);
		Assert.Equal("BTEventBox", _Row(rankManager, "Joon").sprite[(int)RankUnit.eSprite.Gift].spriteName);
	}

	[Fact]
	public void BoastToAFriendBelowAfterARace()
	{
		MainMenu mainMenu = _EnterLobby();
		// The rank-change popup of a race's result, as the game's result holds it, with its boast button.
		GameObject popup = GameObject.FindGameObjectWithTag("Popup");
		GameObject changeRank = new GameObject("ChangeRank");
		changeRank.transform.parent = popup.transform;
		changeRank.AddComponent<AudioSource>();
		changeRank.AddComponent<ChangeRank>();
		GameObject boastButton = new GameObject("BoastButton");
		boastButton.transform.parent = changeRank.transform;
		boastButton.AddComponent<UIButton>();
		UIButtonMessage message = boastButton.AddComponent<UIButtonMessage>();
		message.target = changeRank;
		message.functionName = "OnViewBoast";

		// The players below the player in the total ranking (Sora 42500, the player 23600).
		EngineHost.Press(boastButton);
		RankManager boastList = ((ExitBoast)Object.FindObjectOfType(typeof(ExitBoast))).boastContents.GetComponentInChildren<RankManager>();
		Assert.Equal("Joon,Rival", _RowNames(boastList));
		Assert.False(changeRank.activeSelf);

		RankUnit joon = _Row(boastList, "Joon");
		EngineHost.Press(joon.giftButton.gameObject);
		Assert.Equal("SendBoast", PopUp.GetCurrentPopUp().key);
		PressPopup(PopUp.eButtonType.Ok);
		Assert.Equal("Mina scored 15200 this week. Can you beat it?", AndroidPlugins.Last("sendMessageKakao").args[0]);
		Assert.Equal("10000002", AndroidPlugins.Last("sendMessageKakao").args[1]);
		Assert.False(joon.giftButton.isEnabled);
		Assert.Equal("boast_impossible", joon.sprite[(int)RankUnit.eSprite.Gift].spriteName);
		Assert.Equal("Your score was sent.", ((CompleteBuyMent)Object.FindObjectOfType(typeof(CompleteBuyMent))).label.text);

		// Back to the result.
		EngineHost.Press(((ExitBoast)Object.FindObjectOfType(typeof(ExitBoast))).gameObject);
		Assert.True(changeRank.activeSelf);
		Assert.True(boastList == null);
	}
}
