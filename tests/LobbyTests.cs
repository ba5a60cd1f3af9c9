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
		return mainMenu;
	}

	static GameObject _Find(string path)
	{
		return GameObject.Find(path);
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
}
