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

	[Fact]
	public void SignInLoadsTheDataAndEntersTheLobby()
	{
		Title title = TitleScene.Build();

		RunUntil(() => title.m_SocialLoginButton.gameObject.activeInHierarchy);
		EngineHost.Press(title.m_SocialLoginButton.gameObject);
		RunUntil(() => EngineHost.loadedLevel != null);

		Assert.Equal("Lobby", EngineHost.loadedLevel);
		Assert.Equal(1001L, HTTP.instance.accountSeq);
		Assert.Equal(12000, CRSystem.instance.myMoney);
		Assert.Equal("Mina", SocialPlatformDataBase.instance.userData.nickName);
		Assert.Single(m_Server.RequestsTo("/user/auth/login"));
		Assert.Single(m_Server.RequestsTo("/ranking/current/list"));
		Assert.True(m_Server.RequestsTo("/user/car/list")[0].isCrypto);
	}
}
