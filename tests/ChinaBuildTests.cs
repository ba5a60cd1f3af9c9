using UnityEngine;
using Xunit;

/// <summary>
/// The Chinese build: the settings System/Glocalization_cn (FenretoS360 sign-in and billing), the
/// title Title_cn, purchases through the Raven exchange and the FenretoS360 social actions.
/// </summary>
public class ChinaBuildTests : GameTest
{
	public ChinaBuildTests(ServerFixture fixture) : base(fixture)
	{
		EngineHost.OverrideResource("System/Glocalization", "System/Glocalization_cn");
	}

	[Fact]
	public void TitleCnSignsInWithFenretoSAndEntersTheLobby()
	{
		AndroidPlugins.signInUserId = "10000002";
		TitleCnScene.Build();

		RunUntil(() => EngineHost.loadedLevel != null);

		Assert.Equal("Lobby", EngineHost.loadedLevel);
		Assert.NotNull(AndroidPlugins.Last("Login"));
		Assert.Equal("10000002", (string)m_Server.RequestsTo("/user/auth/login")[0].body["loginReq"]["userId"]);
		Assert.Equal(1002L, HTTP.instance.accountSeq);
		Assert.Equal("Joon", SocialPlatformDataBase.instance.userData.nickName);
		Assert.True(BillingPlatform.instance.isInitialize);
		Assert.Single(m_Server.RequestsTo("/user/car/compensate"));
		Assert.Single(m_Server.RequestsTo("/skill/get/list"));
	}
}
