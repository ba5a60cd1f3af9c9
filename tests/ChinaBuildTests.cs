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

	// Signs in through Title_cn as job 1 does, then the lobby's panel with the object tagged Popup.
	static void _SignInToLobby()
	{
		TitleCnScene.Build();
		RunUntil(() => EngineHost.loadedLevel == "Lobby");
		EngineHost.Frame();
		GameObject panel = new GameObject("Panel");
		panel.AddComponent<UIPanel>();
		GameObject popup = new GameObject("Popup");
		popup.tag = "Popup";
		popup.transform.parent = panel.transform;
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

	[Fact]
	public void TrophyPurchaseAndGiftAreRefusedByTheStoreAndCancelled()
	{
		_SignInToLobby();

		// For yourself: pack 2, Yes, the store answers unpaid, the error popup, Ok.
		ShopTrophy.Create(HTTP.instance.accountSeq);
		EngineHost.Press(ShopTrophy.getThis.transform.Find("Trophy1").gameObject);
		PressPopup(PopUp.eButtonType.Ok);
		RunUntil(() => m_Server.RequestsTo("/shop/billing/raven/cancel").Count == 1);
		RunUntil(() => PopUp.GetCurrentPopUp() != null && PopUp.GetCurrentPopUp().key == "BilingPlatform_ER_1003");
		PressPopup(PopUp.eButtonType.Done);
		RunUntil(() => ShopTrophy.getThis == null);

		// A gift to Joon (1002): pack 1, Yes, unpaid, the error popup, Ok.
		ShopTrophy.Create(1002);
		EngineHost.Press(ShopTrophy.getThis.transform.Find("Trophy0").gameObject);
		PressPopup(PopUp.eButtonType.Ok);
		RunUntil(() => m_Server.RequestsTo("/shop/billing/raven/cancel").Count == 2);
		PressPopup(PopUp.eButtonType.Done);
		RunUntil(() => ShopTrophy.getThis == null);

		var register = m_Server.RequestsTo("/shop/billing/raven/register");
		var cancel = m_Server.RequestsTo("/shop/billing/raven/cancel");
		Assert.Equal("chacha_CN_002", (string)register[0].body["purchaseReq"]["marketItemId"]);
		Assert.Equal("chacha_CN_001", (string)register[1].body["purchaseReq"]["marketItemId"]);
		Assert.Equal(1002L, (long)register[1].body["purchaseReq"]["targetAccountSeq"]);
		Assert.Equal(AndroidPlugins.Last("Purchase").args[9], cancel[0].body["purchaseReq"]["nonce"].ToString());
		Assert.Equal(AndroidPlugins.Last("PurchaseSendPresent").args[10], cancel[1].body["purchaseReq"]["nonce"].ToString());
		Assert.Empty(m_Server.RequestsTo("/shop/billing/raven/confirm"));
		Assert.Equal(30, CRSystem.instance.myTrophy);
	}
}
