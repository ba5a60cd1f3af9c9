/*
 * Registers the fixed store product list. Each entry gets an item code, a store product ID and a
 * number, plus one price in the RMB currency, which is also set as the database's price currency.
 * Six regular shop items are added in order, followed by two event items for buyers and
 * non-buyers.
 */
using UnityEngine;

public class StorePayDataBaseBuilder
{
    public static void Build(StorePayDataBase dataBase)
    {
        dataBase.priceCurrencyType = StorePayDataBase.ePriceCurrency.RMB;

        StorePayData paydata = null;

        paydata = new StorePayData();
        // Price and number rise together; for example, the first item pairs 10 with a price of 4,
        // and the sixth pairs 750 with 199.
        paydata.Init(StorePayDataBase.eItemCode.ShopItem_1, "chacha_CN_001", 10);
        paydata.AddPriceData(StorePayDataBase.ePriceCurrency.RMB, 4);
        dataBase.AddData(paydata);

        paydata = new StorePayData();
        paydata.Init(StorePayDataBase.eItemCode.ShopItem_2, "chacha_CN_002", 35);
        paydata.AddPriceData(StorePayDataBase.ePriceCurrency.RMB, 12);
        dataBase.AddData(paydata);

        paydata = new StorePayData();
        paydata.Init(StorePayDataBase.eItemCode.ShopItem_3, "chacha_CN_003", 60);
        paydata.AddPriceData(StorePayDataBase.ePriceCurrency.RMB, 19);
        dataBase.AddData(paydata);

        paydata = new StorePayData();
        paydata.Init(StorePayDataBase.eItemCode.ShopItem_4, "chacha_CN_004", 130);
        paydata.AddPriceData(StorePayDataBase.ePriceCurrency.RMB, 39);
        dataBase.AddData(paydata);

        paydata = new StorePayData();
        paydata.Init(StorePayDataBase.eItemCode.ShopItem_5, "chacha_CN_005", 420);
        paydata.AddPriceData(StorePayDataBase.ePriceCurrency.RMB, 119);
        dataBase.AddData(paydata);

        paydata = new StorePayData();
        paydata.Init(StorePayDataBase.eItemCode.ShopItem_6, "chacha_CN_006", 750);
        paydata.AddPriceData(StorePayDataBase.ePriceCurrency.RMB, 199);
        dataBase.AddData(paydata);


        // 이벤트 항목들 추가 (구매자 또는 재구매자)
        paydata = new StorePayData();
        // The event items take IDs 009 and 008 in that order. Each ID is set per entry and is not
        // derived from the item code.
        paydata.Init(StorePayDataBase.eItemCode.Event_BuyUserRebuy, "chacha_CN_009", 170);
        paydata.AddPriceData(StorePayDataBase.ePriceCurrency.RMB, 39);
        dataBase.AddData(paydata);

        // 이벤트 항목들 추가 (비구매자 혹은 미접속자)
        paydata = new StorePayData();
        paydata.Init(StorePayDataBase.eItemCode.Event_NoneBuyUser, "chacha_CN_008", 60);
        paydata.AddPriceData(StorePayDataBase.ePriceCurrency.RMB, 12);
        dataBase.AddData(paydata);

    }
}
