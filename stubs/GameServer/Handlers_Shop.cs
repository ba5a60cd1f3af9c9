// Stand-in for the game server: shop and billing paths (net.md table rows 39-42, 45-51).
// Nothing paid is granted here without a confirmed store receipt: the store stand-in answers
// every purchase unpaid and no store ever confirms one to this server, so a registered purchase
// can only be cancelled.
using System;
using System.Text.Json.Nodes;

public partial class GameServer
{
	/// <summary>The toolbox (itemCode 4) holds one of these items (TB_BestOil .. TB_Emergency).</summary>
	private const int ms_ToolBox = 4;
	private const int ms_FirstToolBoxItem = 8;
	private const int ms_LastToolBoxItem = 12;

	private void _RegisterShop()
	{
		_Route("/shop/item/list", "shopReq", _ItemList);
		_Route("/shop/item/buy", "shopReq", _BuyItem);
		_Route("/shop/item/buy/season2", "shopReq", _BuyItemSeason2);
		_Route("/shop/item/rebuy", "shopReq", _RebuyToolBox);
		_Route("/shop/gold/exchange", "shopReq", _ExchangeGold);
		_Route("/shop/tire/exchange", "shopReq", _ExchangeTire);
		_Route("/shop/package/buy", "shopReq", _BuyPackage);
		_Route("/shop/billing/raven/register", "purchaseReq", _RavenRegister);
		_Route("/shop/billing/raven/confirm", "purchaseReq", _RavenConfirm);
		_Route("/shop/billing/raven/cancel", "purchaseReq", _RavenCancel);
		_Route("/shop/billing/raven/remain/transaction", "purchasesReq", _RavenRemainTransaction);
	}

	/// <summary>HTTP_GetItemList: toolboxRetryCount i, toolboxRebuyGoldAmt l, items[{itemCode, itemCount}].</summary>
	private JsonObject _ItemList(Request request)
	{
		JsonObject reply = _Ok();
		reply["toolboxRetryCount"] = Settings.toolboxRetryCount;
		reply["toolboxRebuyGoldAmt"] = Settings.toolboxRebuyGoldAmt;
		reply["items"] = _ToArray(request.account.items);
		return reply;
	}

	/// <summary>
	/// HTTP_BuyItem: toolboxItemNo i (-1 for a plain item, else the toolbox item drawn),
	/// remainGoldAmt l. A plain item adds one, up to prices.maxItemCount.
	/// </summary>
	private JsonObject _BuyItem(Request request)
	{
		return _BuyItemFor(request, false);
	}

	/// <summary>NetRecive.BuyShopItem (no caller): as /shop/item/buy plus rebuyGoldAmt i; retry redraws the toolbox.</summary>
	private JsonObject _BuyItemSeason2(Request request)
	{
		JsonObject reply = _BuyItemFor(request, request.GetBool("retry"));
		if (reply["success"].GetValue<bool>())
		{
			reply["rebuyGoldAmt"] = (int)Settings.toolboxRebuyGoldAmt;
		}
		return reply;
	}

	private JsonObject _BuyItemFor(Request request, bool isRebuy)
	{
		Account account = request.account;
		int itemCode = request.GetInt("itemCode");
		ItemPrice price = Settings.prices.items.Find(x => x.itemCode == itemCode);
		if (price == null)
		{
			return _Fail(ErrorNotFound);
		}
		if (itemCode != ms_ToolBox && account.ItemCount(itemCode) >= Settings.prices.maxItemCount)
		{
			return _Fail(ErrorAlreadyDone);
		}
		JsonObject refusal = _Pay(account, isRebuy ? Settings.toolboxRebuyGoldAmt : price.gold, 0);
		if (refusal != null)
		{
			return refusal;
		}
		int toolboxItemNo = -1;
		if (itemCode == ms_ToolBox)
		{
			toolboxItemNo = _DrawToolBox(account);
		}
		else
		{
			account.SetItemCount(itemCode, account.ItemCount(itemCode) + 1);
		}
		JsonObject reply = _Ok();
		reply["toolboxItemNo"] = toolboxItemNo;
		reply["remainGoldAmt"] = account.gold;
		return reply;
	}

	/// <summary>
	/// HTTP_ReBuyToolBox: toolboxItemNo i, remainGoldAmt l. itemCode is the toolbox item held;
	/// another one is drawn for Settings.toolboxRebuyGoldAmt.
	/// </summary>
	private JsonObject _RebuyToolBox(Request request)
	{
		Account account = request.account;
		if (account.ItemCount(ms_ToolBox) <= 0 && !account.items.Exists(x => x.itemCode >= ms_FirstToolBoxItem && x.itemCode <= ms_LastToolBoxItem && x.itemCount > 0))
		{
			return _Fail(ErrorNotFound);
		}
		JsonObject refusal = _Pay(account, Settings.toolboxRebuyGoldAmt, 0);
		if (refusal != null)
		{
			return refusal;
		}
		JsonObject reply = _Ok();
		reply["toolboxItemNo"] = _DrawToolBox(account);
		reply["remainGoldAmt"] = account.gold;
		return reply;
	}

	/// <summary>Fills the toolbox with a toolbox item other than the one it held; returns its code.</summary>
	private static int _DrawToolBox(Account account)
	{
		int held = 0;
		for (int code = ms_FirstToolBoxItem; code <= ms_LastToolBoxItem; ++code)
		{
			if (account.ItemCount(code) > 0)
			{
				held = code;
			}
			account.items.RemoveAll(x => x.itemCode == code);
		}
		int drawn;
		do
		{
			drawn = Random.Shared.Next(ms_FirstToolBoxItem, ms_LastToolBoxItem + 1);
		}
		while (drawn == held);
		account.SetItemCount(ms_ToolBox, 1);
		account.SetItemCount(drawn, 1);
		return drawn;
	}

	/// <summary>HTTP_ExchangeGold: remainGoldAmt l, remainTrophyCnt l. Trophies for gold by exchangeNo.</summary>
	private JsonObject _ExchangeGold(Request request)
	{
		Account account = request.account;
		int exchangeNo = request.GetInt("exchangeNo");
		Exchange exchange = Settings.prices.exchanges.Find(x => x.exchangeNo == exchangeNo && x.gold > 0);
		if (exchange == null)
		{
			return _Fail(ErrorNotFound);
		}
		JsonObject refusal = _Pay(account, 0, exchange.trophy);
		if (refusal != null)
		{
			return refusal;
		}
		account.gold += exchange.gold;
		JsonObject reply = _Ok();
		reply["remainGoldAmt"] = account.gold;
		reply["remainTrophyCnt"] = (long)account.trophies;
		return reply;
	}

	/// <summary>HTTP_ExchangeTire: remainTrophyCnt l, remainTireCnt l. Trophies for tires by exchangeNo.</summary>
	private JsonObject _ExchangeTire(Request request)
	{
		Account account = request.account;
		int exchangeNo = request.GetInt("exchangeNo");
		Exchange exchange = Settings.prices.exchanges.Find(x => x.exchangeNo == exchangeNo && x.tires > 0);
		if (exchange == null)
		{
			return _Fail(ErrorNotFound);
		}
		JsonObject refusal = _Pay(account, 0, exchange.trophy);
		if (refusal != null)
		{
			return refusal;
		}
		_RefreshTires(account);
		account.tires += exchange.tires;
		_RefreshTires(account);
		JsonObject reply = _Ok();
		reply["remainTrophyCnt"] = (long)account.trophies;
		reply["remainTireCnt"] = (long)account.tires;
		return reply;
	}

	/// <summary>
	/// HTTP_BuyPackage: packageType i, remainGoldAmt l, remainTrophyCnt l, missions i[]. The
	/// package's price buys a class up of the selected car, a driver and tires, as the row says.
	/// </summary>
	private JsonObject _BuyPackage(Request request)
	{
		Account account = request.account;
		int packageNo = request.GetInt("packageNo");
		PackagePrice package = Settings.prices.packages.Find(x => x.packageNo == packageNo);
		Car car = account.SelectedCar();
		if (package == null || (package.classUp && car == null))
		{
			return _Fail(ErrorNotFound);
		}
		if (package.classUp && _NextClass(car.carClass) == null)
		{
			return _Fail(ErrorAlreadyDone);
		}
		JsonObject refusal = _Pay(account, package.gold, package.trophy);
		if (refusal != null)
		{
			return refusal;
		}
		if (package.classUp)
		{
			_ClassUp(account, car);
		}
		if (package.characterNo > 0 && account.FindCharacter(package.characterNo) == null)
		{
			Character character = new Character();
			character.characterNo = package.characterNo;
			account.characters.Add(character);
		}
		_RefreshTires(account);
		account.tires += package.tires;
		_RefreshTires(account);
		JsonObject reply = _Ok();
		reply["packageType"] = package.packageType;
		reply["remainGoldAmt"] = account.gold;
		reply["remainTrophyCnt"] = (long)account.trophies;
		reply["missions"] = new JsonArray();
		return reply;
	}

	/// <summary>
	/// NetRecive.Packet_BillingRavenRegist: nonce l, billRegistResult{resCode l, transactionId l,
	/// rate l, applicationId s, applicationKey s, privateKey s, notifyUrl s, applicationName s}.
	/// Registers the purchase (and the friend of a gift, targetAccountSeq); grants nothing.
	/// </summary>
	private JsonObject _RavenRegister(Request request)
	{
		Purchase purchase = new Purchase();
		purchase.nonce = _NextSerial();
		purchase.marketItemId = request.GetString("marketItemId");
		purchase.targetAccountSeq = request.GetLong("targetAccountSeq");
		purchase.registDate = _Now();
		request.account.purchases.Add(purchase);

		JsonObject result = new JsonObject();
		result["resCode"] = 0L;
		result["transactionId"] = purchase.nonce;
		result["rate"] = 1L;
		result["applicationId"] = "game-server-stand-in";
		result["applicationKey"] = string.Empty;
		result["privateKey"] = string.Empty;
		result["notifyUrl"] = string.Empty;
		result["applicationName"] = "game-server-stand-in";
		JsonObject reply = _Ok();
		reply["nonce"] = purchase.nonce;
		reply["billRegistResult"] = result;
		return reply;
	}

	/// <summary>
	/// NetRecive.Packet_BillingRavenConfirm: std. No store receipt ever reaches this server, so a
	/// confirm cancels the purchase and fails, granting nothing.
	/// </summary>
	private JsonObject _RavenConfirm(Request request)
	{
		Purchase purchase = _FindRegisteredPurchase(request);
		if (purchase == null)
		{
			return _Fail(ErrorNotFound);
		}
		purchase.state = "cancelled";
		_Log("purchase " + purchase.nonce + " (" + purchase.marketItemId + ") has no confirmed store receipt: cancelled, nothing granted");
		return _Fail(ErrorNoReceipt);
	}

	/// <summary>NetRecive.Packet_BillingRavenCancel: std.</summary>
	private JsonObject _RavenCancel(Request request)
	{
		Purchase purchase = _FindRegisteredPurchase(request);
		if (purchase == null)
		{
			return _Fail(ErrorNotFound);
		}
		purchase.state = "cancelled";
		return _Ok();
	}

	/// <summary>
	/// NetRecive.Packet_BillingRavenRemainTransaction: result [{nonce, marketItemId}], the
	/// purchases still registered (the client reads only success).
	/// </summary>
	private JsonObject _RavenRemainTransaction(Request request)
	{
		JsonArray result = new JsonArray();
		foreach (Purchase purchase in request.account.purchases)
		{
			if (purchase.state == "registered")
			{
				JsonObject row = new JsonObject();
				row["nonce"] = purchase.nonce;
				row["marketItemId"] = purchase.marketItemId;
				result.Add(row);
			}
		}
		JsonObject reply = _Ok();
		reply["result"] = result;
		return reply;
	}

	private static Purchase _FindRegisteredPurchase(Request request)
	{
		long nonce = request.GetLong("nonce");
		return request.account.purchases.Find(x => x.nonce == nonce && x.state == "registered");
	}

	/// <summary>Takes the price, or takes nothing and returns the refusal the client handles (SVC_5002, SVC_5015).</summary>
	protected static JsonObject _Pay(Account account, long gold, long trophies)
	{
		if (account.gold < gold)
		{
			return _Fail(ErrorNotEnoughGold);
		}
		if (account.trophies < trophies)
		{
			return _Fail(ErrorNotEnoughTrophy);
		}
		account.gold -= gold;
		account.trophies -= (int)trophies;
		return null;
	}
}
