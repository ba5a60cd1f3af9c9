using System.Collections.Generic;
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

	// Signs in through Title_cn as job 1 does (a frame limit for a dozen real HTTP round trips),
	// then the lobby's panel with the object tagged Popup.
	static void _SignInToLobby()
	{
		TitleCnScene.Build();
		RunUntil(() => EngineHost.loadedLevel == "Lobby", 30000);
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

		RunUntil(() => EngineHost.loadedLevel != null, 30000);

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
		RunUntil(() => PopUp.GetCurrentPopUp() != null && PopUp.GetCurrentPopUp().key == "BilingPlatform_ER_1003");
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
		Assert.Equal("1200", AndroidPlugins.Last("Purchase").args[2]);
	}

	[Fact]
	public void SocialActionsGoThroughFenretoS()
	{
		_SignInToLobby();
		List<ResponseResult> results = new List<ResponseResult>();
		ResponseHandle.Handle handle = result => results.Add(result);
		SocialPlatformData.SocialPlatformFriendDataList friends = SocialPlatformDataBase.instance.friendDataList;

		// A gift message to the app friend Joon, as the shop and the rank rows send it.
		SocialPlatformData.SocialPlatformFriendData joon = friends.GetAppFriendDataForGameServerID("10000002");
		SocialPlatform.instance.SendMessage(handle, SocialPlatformFactory.instance.CreateSendMessageData("trophies for you", joon, SocialPlatformDefines.eSendMessageType.Gift));
		RunUntil(() => results.Count == 1);
		// An invitation to the first phone-book friend, as the invite list sends it.
		SocialPlatform.instance.GetNoneAppFriends(handle);
		RunUntil(() => results.Count == 2);
		SocialPlatform.instance.InviteFriend(handle, SocialPlatformFactory.instance.CreateInviteFriendData("come race", friends.noneAppFriendList[0]));
		RunUntil(() => results.Count == 3);
		// The race's score (no answer), then log out and unregister as the options do.
		SocialPlatform.instance.SendGameScore(handle, 15200L);
		SocialPlatform.instance.Logout(handle);
		RunUntil(() => results.Count == 4);
		SocialPlatform.instance.Unregister(handle);
		RunUntil(() => results.Count == 5);

		Assert.All(results, result => Assert.True(result.isSuccess));
		Assert.Equal(new object[] { "10000002", "trophies for you", SocialPlatformDefines.eSendMessageType.Gift }, AndroidPlugins.Last("SendMessage").args);
		Assert.Equal(new object[] { "20000001", "13820000001", "come race" }, AndroidPlugins.Last("InviteFriend").args);
		Assert.Equal(15200L, AndroidPlugins.Last("SendGameScore").args[0]);
		Assert.NotNull(AndroidPlugins.Last("Logout"));
		Assert.NotNull(AndroidPlugins.Last("unregister"));
	}
}
