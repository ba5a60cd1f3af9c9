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
}
