/*
 * Shows a trade popup in which the player gives up one owned car for a car they do not own, then
 * sends the trade to the server. Build copies every car record into a name-keyed dictionary and
 * picks the first sell and buy choices. The arrow handlers step through that dictionary, wrapping
 * at the ends, until a car passes the same filters, then refresh the icon, gauges and name board.
 * The buy side also has a class view, S or R, that flips each time the buy carousel wraps and sets
 * the base price. Confirming checks trophies, asks for confirmation and runs a network command; on
 * success it applies server data, logs, reports Ok and destroys the popup.
 */
using System.Text;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TradeCarPop : PopupBase
{

    /// <summary>
    /// Indexes into slider_sell and slider_buy: Speed 0, Accel 1, Oil 2, Weight 3. Each slider
    /// array therefore needs at least MaxCount (4) entries, in that order. It is separate from
    /// Generic_MyCarHouseMain.eGaugeType, which is the enum the rate calculation takes.
    /// </summary>
    public enum eGaugeType
    {
        Speed = 0,
        Accel,
        Oil,
        Weight,
        MaxCount
    }

    public enum eTradeType
    {
        CarSell = 0,
        CarBuy,
        None
    }

    /// <summary>
    /// The single live popup. Create destroys any earlier instance before making a new one, and
    /// ReleaseObject clears this field.
    /// </summary>
    private static TradeCarPop ms_Instance = null;

    public UISprite carIcon_Sell;
    public UISprite carIcon_Buy;
    public UISprite carClassSprite_Sell;
    public UISprite carClassSprite_Buy;
    public UISprite m_CarClassSprite_SellName;
    public UISprite m_CarClassSprite_BuyName;

    public UISlider[] slider_sell;
    public UISlider[] slider_buy;

    public UILabel tradeSellTrophy;
    public UILabel popTradeSellTrophy;

    public UILabel carNameLabel_Sell;
    public UILabel carNameLabel_Buy;
    public UILabel tradeOriginTrophyLabel;
    public UILabel tradeSaleTrophyLabel;
    public UILabel popTradeSaleTrophy;
    public UILabel popTradeCarName;

    /// <summary>
    /// Class previewed on the buy side, S or R. Build starts it at S, and it changes only when a
    /// buy-side step wraps past either end of the car list. It chooses the buy icon sprite, the
    /// ability values shown and the class sent to the server.
    /// </summary>
    private CRSystem.eCarClassType m_CurCarClassView_Buy;

    private CarDynamicData curCarInfo_Buy = null;
    private CarDynamicData curCarInfo_Sell = null;

    private int[] TrophyValueArray = null;

    /// <summary>
    /// Every car record keyed by carName, filled in Build; Dictionary.Add throws if two records
    /// share a name. Its enumeration order is the carousel order that all the Get*CarName methods
    /// walk.
    /// </summary>
    private Dictionary<string, CarDynamicData> m_CarList = new Dictionary<string, CarDynamicData>();

    /// <summary>
    /// Base trophy price before the sell-car discount. The buy-side wrap logic sets it to 120 while
    /// the view is S and 260 while it is R.
    /// </summary>
    public int originPrice = 120;

    /// <summary>
    /// Classes last written to the name boards, used only to format the trade message.
    /// </summary>
    private CRSystem.eCarClassType m_CurCarClass_Buy;
    private CRSystem.eCarClassType m_CurCarClass_Sell;

    public UILabel m_TitleName;
    

    /// <summary>
    /// Destroys any open instance, instantiates the prefab, and parents it under the object tagged
    /// Popup when one exists (z -5, unit scale). It stores the result handler before calling Build,
    /// because Build may exit at once and send a result.
    /// </summary>
    public static TradeCarPop Create(PopupStd.ResultHandle resultHandle)
    {
        ReleaseObject();

        GameObject gameObject = GameObject.Instantiate(Resources.Load("UI/Prefabs/TradeCarPop") as GameObject) as GameObject;

        GameObject goPopup = GameObject.FindGameObjectWithTag("Popup");
        if (goPopup != null)
        {
            gameObject.transform.parent = goPopup.transform;
            gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, -5.0f);
            gameObject.transform.localRotation = Quaternion.identity;
            gameObject.transform.localScale = Vector3.one;
        }

        ms_Instance = gameObject.GetComponent<TradeCarPop>();
        ms_Instance.m_ResultHandle = resultHandle;
        ms_Instance.Build();
        return ms_Instance;
    }

    /// <summary>
    /// Does nothing when no instance exists. DestroyImmediate removes the object at once, which
    /// also stops any coroutines running on it.
    /// </summary>
    public static void ReleaseObject()
    {
        if (ms_Instance == null)
            return;

        GameObject.DestroyImmediate(ms_Instance.gameObject);
        ms_Instance = null;
    }

    /// <summary>
    /// Walks every car once. Each car passing the sell filter (owned, IsPosibleSellCar, user class
    /// not C) overwrites the sell choice, and each car passing the buy filter (not owned,
    /// isGotyaEvent false, not Taegeuk) overwrites the buy choice, so the last match in list order
    /// is what is shown. The UI updates run inside the loop for every match.
    /// </summary>
    private void Build()
    {
        //기존 차량 교환 타이틀로 변경
        m_TitleName.text = Localization.instance.Get("TradeCarTitleName");

        bool carHave_Sell = false;
        bool carHave_Buy = false;

        // The buy preview always starts at class S, which pairs with the 120 base price the S view
        // uses elsewhere.
        m_CurCarClassView_Buy = CRSystem.eCarClassType.S;

        ArrayList tempCarInfoArray = CarInfoManager.instance.carInfoArrayContainer;
        for (int i = 0; i < tempCarInfoArray.Count; ++i)
        {
            CarDynamicData carInfo = tempCarInfoArray[i] as CarDynamicData;

            m_CarList.Add(carInfo.carName, carInfo);

            if (carInfo.isHaveCar == true && carInfo.IsPosibleSellCar() == true && carInfo.IsUserClassType(CRSystem.eCarClassType.C) == false)
            {                
                curCarInfo_Sell = carInfo;
                setCarIcon(TradeCarPop.eTradeType.CarSell);
                GetCarAbilityBySell(curCarInfo_Sell);
                SetCarNameBoard(curCarInfo_Sell.carName, curCarInfo_Sell.userCarClassType, eTradeType.CarSell);
                carHave_Sell = true;
            }
            
            if (carInfo.isHaveCar == false && carInfo.isGotyaEvent == false && carInfo.carName != "Taegeuk")
            {                
                curCarInfo_Buy = carInfo;
                setCarIcon(TradeCarPop.eTradeType.CarBuy);
                GetCarAbilityByBuy(curCarInfo_Buy.carName, m_CurCarClassView_Buy);
                SetCarNameBoard(curCarInfo_Buy.carName, m_CurCarClassView_Buy, eTradeType.CarBuy);
                carHave_Buy = true;
            }
        }
        
            // Buy candidates are checked first, so when both lists are empty only the no-buy
            // message appears. In either case the popup reports Cancel and destroys itself.
            if (carHave_Buy == false)
            {
                PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "TradeCarNoting_Buy");
                OnExit();
                return;
            }

            if (carHave_Sell == false)
            {
                PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "TradeCarNoting_Sell");
                OnExit();
                return;
            }
        
    }

    /// <summary>
    /// Only the sell side is tinted here, red for class R and white otherwise; the buy-side tint is
    /// set by the buy stepping methods instead.
    /// </summary>
    private void SetCarNameBoard(string carName, CRSystem.eCarClassType classType, eTradeType tradeType)
    {
        if(tradeType == eTradeType.CarSell)
        {           
            if (classType == CRSystem.eCarClassType.R)
            {
                carClassSprite_Sell.color = Color.red;
                m_CarClassSprite_SellName.color = Color.red;
            }
            else
            {
                carClassSprite_Sell.color = Color.white;
                m_CarClassSprite_SellName.color = Color.white;
            }
                
                
                carClassSprite_Sell.spriteName = "PTMyCarClass" + classType.ToString();
                carNameLabel_Sell.text = Localization.instance.Get("CarName_" + carName.ToString());
                m_CurCarClass_Sell = classType;
        }
        else if(tradeType == eTradeType.CarBuy)
        {
                carClassSprite_Buy.spriteName = "PTMyCarClass" + classType.ToString();
                carNameLabel_Buy.text = Localization.instance.Get("CarName_" + carName.ToString());
                m_CurCarClass_Buy = classType;
        }

        // The price is computed only once both cars are chosen: sale = originPrice - discount,
        // clamped at 0. Example: origin 120 and discount 40 give sale 80 and popTradeSellTrophy
        // 40. Discount 150 gives sale 0 and popTradeSellTrophy 120, while tradeSellTrophy still
        // shows 150.
        if (curCarInfo_Sell != null && curCarInfo_Buy != null)
        {
            int discountTrophy = TradeCarValueDB.instance.GetDiscountTrophy(curCarInfo_Sell);
            tradeSellTrophy.text = discountTrophy.ToString();

            int originTrophy = originPrice;
            tradeOriginTrophyLabel.text = originTrophy.ToString();

            int salePrice = originTrophy - discountTrophy;

            if (salePrice < 0)
                salePrice = 0;

            // Shows the discount actually applied, which the clamp above caps at the base price.
            popTradeSellTrophy.text = (originTrophy - salePrice).ToString();
            popTradeSaleTrophy.text = salePrice.ToString();
            tradeSaleTrophyLabel.text = salePrice.ToString();

            // The format string receives the buy name, buy class, sell name and sell class, in
            // that order.
            string tradeMessage = string.Format(Localization.instance.Get("TradeCarNameMessage"), carNameLabel_Buy.text, m_CurCarClass_Buy.ToString(), carNameLabel_Sell.text, m_CurCarClass_Sell.ToString());
            popTradeCarName.text = tradeMessage;
        }
    }

    /// <summary>
    /// The sprite name is carName_Class. The buy icon uses the previewed class, while the sell icon
    /// uses the car's own class. The atlas is reloaded from Resources only when its name differs
    /// from the one already assigned.
    /// </summary>
    public void setCarIcon(eTradeType _tradeType)
    {
        StringBuilder sprite_name = new StringBuilder();

        if (_tradeType == eTradeType.CarBuy)
        {
            if (curCarInfo_Buy.carIconAtlasName != carIcon_Buy.atlas.name)
            {
                UIAtlas atlas = (UIAtlas)Resources.Load("UI/" + curCarInfo_Buy.carIconAtlasName, typeof(UIAtlas));
                carIcon_Buy.atlas = atlas;
            }

            sprite_name.Append(curCarInfo_Buy.carName);
            sprite_name.Append("_");
            sprite_name.Append(m_CurCarClassView_Buy.ToString());
            carIcon_Buy.spriteName = sprite_name.ToString();
        }
        else if (_tradeType == eTradeType.CarSell)
        {
            if (curCarInfo_Sell.carIconAtlasName != carIcon_Sell.atlas.name)
            {
                UIAtlas atlas = (UIAtlas)Resources.Load("UI/" + curCarInfo_Sell.carIconAtlasName, typeof(UIAtlas));
                carIcon_Sell.atlas = atlas;
            }

            sprite_name.Append(curCarInfo_Sell.carName);
            sprite_name.Append("_");
            sprite_name.Append(curCarInfo_Sell.userCarClassType.ToString());
            carIcon_Sell.spriteName = sprite_name.ToString();
        }
    }

    /// <summary>
    /// Here discountTrophy holds the price to pay: originPrice minus the sell car's discount,
    /// clamped at 0, the same value SetCarNameBoard shows as the sale price. Without enough
    /// trophies it offers the trophy shop; otherwise it opens a confirmation popup given the name
    /// TradeBuyCarOK, which matches the method below.
    /// </summary>
    public void OnBuyTradeCar()
    {
        int originTrophy = originPrice;
        int discountTrophy = originTrophy - TradeCarValueDB.instance.GetDiscountTrophy(curCarInfo_Sell);

        Vector3 localPosition = new Vector3(0.0f, 0.0f, -630.0f);

        string messageLocKey = "CarName_" + (curCarInfo_Buy.carName.ToString());
        string messageLocValue = Localization.instance.Get(messageLocKey);

        if (discountTrophy < 0)
        {
            discountTrophy = 0;
        }

        if (CheckTrophy(discountTrophy) == false)
        {
            PopUp.Create(PopUp.eStyle.YesNo, this.gameObject, "OnBuyTrophy", string.Empty, "ShortTrophy");
            return;
        }
        PopUp.Create(localPosition, PopUp.eStyle.YesNo, this.gameObject, "TradeBuyCarOK", string.Empty, "BuyTradeCar", messageLocValue, discountTrophy, m_CurCarClassView_Buy);
    }

    /// <summary>
    /// Having exactly the cost counts as enough.
    /// </summary>
    private bool CheckTrophy(long cost)
    {
        if (PlayerDataBase.instance.trophy >= cost)
            return true;
        return false;
    }

    /// <summary>
    /// Opens the trophy shop for the current account. The short-trophy popup in OnBuyTradeCar
    /// passes this method's name.
    /// </summary>
    private void OnBuyTrophy()
    {
        Vector3 temp_Pos = this.gameObject.transform.localPosition;

        Vector3 t_Pos = new Vector3(0.0f, 0.0f, -150.0f);

        ShopTrophy.Create(t_Pos, HTTP.instance.accountSeq);
    }


    /// <summary>
    /// Steps forward, wrapping at the end, until it reaches an owned, sellable car whose class is
    /// not C. If only the current car qualifies, the loop goes all the way round and lands on it
    /// again. GetNextCarName returns empty only for a name that is not in the list.
    /// </summary>
    public void OnSellRightBtn()
    {
        while (true)
        {
            string nextCarName = GetNextCarName(curCarInfo_Sell.carName);
            if (nextCarName == string.Empty)
                break;

            curCarInfo_Sell = GetCurCarInfo(nextCarName);
            if (curCarInfo_Sell.isHaveCar == true && curCarInfo_Sell.IsPosibleSellCar() == true && curCarInfo_Sell.IsUserClassType(CRSystem.eCarClassType.C) == false)
                break;
        }

        setCarIcon(TradeCarPop.eTradeType.CarSell);
        GetCarAbilityBySell(curCarInfo_Sell);
        tradeSellTrophy.text = TradeCarValueDB.instance.GetDiscountTrophy(curCarInfo_Sell).ToString();
        SetCarNameBoard(curCarInfo_Sell.carName, curCarInfo_Sell.userCarClassType, eTradeType.CarSell);
    }

    /// <summary>
    /// Same as OnSellRightBtn, but steps backward through the list.
    /// </summary>
    public void OnSellLeftBtn()
    {
        while (true)
        {
            string nextCarName = GetPrevCarName(curCarInfo_Sell.carName);
            if (nextCarName == string.Empty)
                break;

            curCarInfo_Sell = GetCurCarInfo(nextCarName);
            if (curCarInfo_Sell.isHaveCar == true && curCarInfo_Sell.IsPosibleSellCar() == true && curCarInfo_Sell.IsUserClassType(CRSystem.eCarClassType.C) == false)
                break;
        }

        setCarIcon(TradeCarPop.eTradeType.CarSell);
        GetCarAbilityBySell(curCarInfo_Sell);
        tradeSellTrophy.text = TradeCarValueDB.instance.GetDiscountTrophy(curCarInfo_Sell).ToString();
        SetCarNameBoard(curCarInfo_Sell.carName, curCarInfo_Sell.userCarClassType, eTradeType.CarSell);
    }

    /// <summary>
    /// The right arrow steps backward with GetPrevCarName_Buy, skipping cars that fail the buy
    /// filter. Wrapping past the first car flips the class view and the base price, so a full cycle
    /// visits every candidate once as S and once as R.
    /// </summary>
    public void OnBuyRightBtn()
    {
        while (true)
        {
            string nextCarName = GetPrevCarName_Buy(curCarInfo_Buy.carName);
            if (nextCarName == string.Empty)
                break;

            curCarInfo_Buy = GetCurCarInfo(nextCarName);
            if (curCarInfo_Buy.isHaveCar == false && curCarInfo_Buy.isGotyaEvent == false && curCarInfo_Buy.carName != "Taegeuk")
                break;
        }

        setCarIcon(TradeCarPop.eTradeType.CarBuy);
        GetCarAbilityByBuy(curCarInfo_Buy.carName, m_CurCarClassView_Buy);
        SetCarNameBoard(curCarInfo_Buy.carName, m_CurCarClassView_Buy, eTradeType.CarBuy);
    }

    /// <summary>
    /// The left arrow steps forward with GetNextCarName_Buy. Wrapping past the last car flips the
    /// class view, as in OnBuyRightBtn.
    /// </summary>
    public void OnBuyLeftBtn()
    {
        while (true)
        {
            string nextCarName = GetNextCarName_Buy(curCarInfo_Buy.carName);
            if (nextCarName == string.Empty)
                break;

            curCarInfo_Buy = GetCurCarInfo(nextCarName);
            if (curCarInfo_Buy.isHaveCar == false && curCarInfo_Buy.isGotyaEvent == false && curCarInfo_Buy.carName != "Taegeuk")
                break;
        }

        setCarIcon(TradeCarPop.eTradeType.CarBuy);
        GetCarAbilityByBuy(curCarInfo_Buy.carName, m_CurCarClassView_Buy);
        SetCarNameBoard(curCarInfo_Buy.carName, m_CurCarClassView_Buy, eTradeType.CarBuy);
    }

    /// <summary>
    /// Scans the dictionary linearly for a matching key and returns null when the name is absent.
    /// </summary>
    public CarDynamicData GetCurCarInfo(string CurCarName)
    {
        foreach(var Cur in m_CarList)
        {
            CarDynamicData val = Cur.Value;
            string str = Cur.Key;

            if(str == CurCarName)
            {
                return Cur.Value;
            }

        }

        return null;
    }

    /// <summary>
    /// Returns the key after CurCarName in enumeration order, wrapping to the first key at the end;
    /// with a single car it returns that same name. Returns empty when CurCarName is not a key.
    /// </summary>
    public string GetNextCarName(string CurCarName)
    {
        IDictionaryEnumerator Enumerator = m_CarList.GetEnumerator();

        while(Enumerator.MoveNext())
        {
            string str = (string)Enumerator.Key;

            if(str == CurCarName)
            {
                if(Enumerator.MoveNext())
                {
                    return (string)Enumerator.Key;
                }
                else
                {
                    Enumerator.Reset();
                    Enumerator.MoveNext();
                    return (string)Enumerator.Key;
                }
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Keeps the last key seen so it can return the one before CurCarName. When CurCarName is
    /// first, Str is still empty, so the enumerator is walked again to reach the last key. Example
    /// with keys A, B, C: B gives A, and A gives C.
    /// </summary>
    public string GetPrevCarName(string CurCarName)
    {
        IDictionaryEnumerator Enumerator = m_CarList.GetEnumerator();
        string Str = string.Empty;

        while (Enumerator.MoveNext())
        {
            string str = (string)Enumerator.Key;

            if (str == CurCarName)
            {
                if(Str == string.Empty)
                {
                    Enumerator.Reset();

                    while (Enumerator.MoveNext())
                    {
                        Str = (string)Enumerator.Key;
                    }
                }
                return Str;
            }
            else
            {
                Str = str;
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Like GetNextCarName, but wrapping past the last key also toggles the buy view. S becomes R,
    /// with originPrice 260 and red class sprites; R becomes S, with 120 and white sprites.
    /// </summary>
    public string GetNextCarName_Buy(string CurCarName)
    {
        IDictionaryEnumerator Enumerator = m_CarList.GetEnumerator();

        while (Enumerator.MoveNext())
        {
            string str = (string)Enumerator.Key;


            if (str == CurCarName)
            {
                if (Enumerator.MoveNext())
                {
                    return (string)Enumerator.Key;
                }
                else
                {
                    if(m_CurCarClassView_Buy == CRSystem.eCarClassType.S)
                    {
                        carClassSprite_Buy.color = Color.red;
                        m_CarClassSprite_BuyName.color = Color.red;

                        m_CurCarClassView_Buy = CRSystem.eCarClassType.R;
                        originPrice = 260;
                    
                        Enumerator.Reset();
                        Enumerator.MoveNext();
                        return (string)Enumerator.Key;             
                    }
                    else if(m_CurCarClassView_Buy == CRSystem.eCarClassType.R)
                    {
                        carClassSprite_Buy.color = Color.white;
                        m_CarClassSprite_BuyName.color = Color.white;

                        m_CurCarClassView_Buy = CRSystem.eCarClassType.S;
                        originPrice = 120;
                    
                        Enumerator.Reset();
                        Enumerator.MoveNext();
                        return (string)Enumerator.Key;
                    }
                }
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Like GetPrevCarName, but wrapping from the first key to the last toggles the buy view the
    /// same way GetNextCarName_Buy does.
    /// </summary>
    public string GetPrevCarName_Buy(string CurCarName)
    {
        IDictionaryEnumerator Enumerator = m_CarList.GetEnumerator();
        string Str = string.Empty;

        while (Enumerator.MoveNext())
        {
            string str = (string)Enumerator.Key;

            if (str == CurCarName)
            {
                if (Str == string.Empty)
                {
                    if(m_CurCarClassView_Buy == CRSystem.eCarClassType.R)
                    {
                        carClassSprite_Buy.color = Color.white;
                        m_CarClassSprite_BuyName.color = Color.white;

                        m_CurCarClassView_Buy = CRSystem.eCarClassType.S;
                        originPrice = 120;
                    
                        Enumerator.Reset();

                        while (Enumerator.MoveNext())
                        {
                            Str = (string)Enumerator.Key;
                        }
                    }
                    else if(m_CurCarClassView_Buy == CRSystem.eCarClassType.S)
                    {
                        carClassSprite_Buy.color = Color.red;
                        m_CarClassSprite_BuyName.color = Color.red;

                        m_CurCarClassView_Buy = CRSystem.eCarClassType.R;
                        originPrice = 260;
                    
                        Enumerator.Reset();

                        while (Enumerator.MoveNext())
                        {
                            Str = (string)Enumerator.Key;
                        }
                    }
                    
                    
                }
                return Str;
            }
            else
            {
                Str = str;
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Converts the car's current accel, max speed and oil mileage abilities, plus its weight, into
    /// gauge rates and puts them on the sell sliders.
    /// </summary>
    public void GetCarAbilityBySell(CarDynamicData carInfo)
    {

        float currentAcceRate = Generic_MyCarHouseMain.GenerateGaugeBarRateByAblity(Generic_MyCarHouseMain.eGaugeType.Accel, carInfo.GetCurrentLateAccelAbility());
        float currentSpeedRate = Generic_MyCarHouseMain.GenerateGaugeBarRateByAblity(Generic_MyCarHouseMain.eGaugeType.Speed, carInfo.GetCurrentMaxSpeedAbility());
        float currentOilRate = Generic_MyCarHouseMain.GenerateGaugeBarRateByAblity(Generic_MyCarHouseMain.eGaugeType.Oil, carInfo.GetCurrentOilMileageAbility());
        float carWeightRate = Generic_MyCarHouseMain.GenerateGaugeBarRateByAblity(Generic_MyCarHouseMain.eGaugeType.Weight, carInfo.carWeight);

        SetSellGauge(currentAcceRate, currentSpeedRate, currentOilRate, carWeightRate);
    }



    /// <summary>
    /// Fetches the record that GetCarDataByName returns and assigns the previewed class to its
    /// userCarClassType before reading the abilities. It calls Reset on that record once the gauge
    /// values are taken.
    /// </summary>
    public void GetCarAbilityByBuy(string carName, CRSystem.eCarClassType eClassType)
    {
        CarDynamicData carData = CarInfoManager.instance.GetCarDataByName(carName);
        carData.userCarClassType = eClassType;

        float currentAcceRate = Generic_MyCarHouseMain.GenerateGaugeBarRateByAblity(Generic_MyCarHouseMain.eGaugeType.Accel, carData.GetCurrentLateAccelAbility());
        float currentSpeedRate = Generic_MyCarHouseMain.GenerateGaugeBarRateByAblity(Generic_MyCarHouseMain.eGaugeType.Speed, carData.GetCurrentMaxSpeedAbility());
        float currentOilRate = Generic_MyCarHouseMain.GenerateGaugeBarRateByAblity(Generic_MyCarHouseMain.eGaugeType.Oil, carData.GetCurrentOilMileageAbility());
        float carWeightRate = Generic_MyCarHouseMain.GenerateGaugeBarRateByAblity(Generic_MyCarHouseMain.eGaugeType.Weight, carData.carWeight);
        SetBuyGauge(currentAcceRate, currentSpeedRate, currentOilRate, carWeightRate);
        carData.Reset();
    }

    /// <summary>
    /// The indices come from this class's eGaugeType, so the buy and sell slider arrays must both
    /// be ordered Speed, Accel, Oil, Weight.
    /// </summary>
    private void SetBuyGauge(float accel, float speed, float oil, float weight)
    {

        slider_buy[(int)eGaugeType.Accel].sliderValue = accel;
        slider_buy[(int)eGaugeType.Speed].sliderValue = speed;
        slider_buy[(int)eGaugeType.Oil].sliderValue = oil;
        slider_buy[(int)eGaugeType.Weight].sliderValue = weight;


    }

    private void SetSellGauge(float accel, float speed, float oil, float weight)
    {

        slider_sell[(int)eGaugeType.Accel].sliderValue = accel;
        slider_sell[(int)eGaugeType.Speed].sliderValue = speed;
        slider_sell[(int)eGaugeType.Oil].sliderValue = oil;
        slider_sell[(int)eGaugeType.Weight].sliderValue = weight;


    }



    /// <summary>
    /// The Cancel result is sent first. ReleaseObject then destroys this object and clears the
    /// instance.
    /// </summary>
    private void OnExit()
    {
        SendResult(PopupResult.eResultType.Cancel);
        ReleaseObject();
    }

    /// <summary>
    /// Confirmation callback. It passes the buy car's index, the sell car's index and carSeq, and
    /// the previewed class as text, to the network coroutine.
    /// </summary>
    private void TradeBuyCarOK()
    {
        int buyCarNo = curCarInfo_Buy.index;
        int junkCarNo = curCarInfo_Sell.index;
        long junkCarSeq = curCarInfo_Sell.carSeq;
        StartCoroutine(WaitForTradeBuyCar(buyCarNo, junkCarNo, junkCarSeq, m_CurCarClassView_Buy.ToString()));
    }

    /// <summary>
    /// Shows a loading indicator while the command is dispatched and waited on, then destroys the
    /// command and hides the loader before checking the result. Only a successful result goes on to
    /// TradeBuyCarCompleteServer.
    /// </summary>
    private IEnumerator WaitForTradeBuyCar(int buyCarNo, int junkCarNo, long junkCarSeq, string compensateClass)
    {
        Loading.Create();

        ODTradeBuyCarCommand command = OANetCommand.MakeInstance<ODTradeBuyCarCommand>();
        command.Init(buyCarNo, junkCarNo, junkCarSeq, compensateClass);
        yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));

        ResponseResult result = command.responseResult;
        command.DestroyInstance();

        Loading.ReleaseObject();

        if (result.isSuccess == true)
        {
            TradeBuyCarCompleteServer();

        }

    }

    /// <summary>
    /// The sell car's index, class and levels are read for the trade log before UpdateServerData is
    /// handed that same record.
    /// </summary>
    private void TradeBuyCarCompleteServer()
    {
        Debug.Log("[TradeCarPop::TradeBuyCarCompleteServer]");

       long junkCarIndex =  curCarInfo_Sell.index;
       string junkCarClass = curCarInfo_Sell.userCarClassType.ToString();
       int junkCarAccel = curCarInfo_Sell.accelLevel;
       int junkCarSpeed = curCarInfo_Sell.speedLevel;
       int junkCarOil = curCarInfo_Sell.oilLevel;

       HTTP_TradeBuy HTTPTradeBuy = (HTTP_TradeBuy)HTTP_Recv.instance.GetRecvData("HTTP_TradeBuy");

       CarInfoManager.UpdateServerData(HTTPTradeBuy, curCarInfo_Buy, curCarInfo_Sell, m_CurCarClassView_Buy);

       // For class R the skill list is refreshed, and that coroutine destroys the popup when it
       // succeeds. The popup is destroyed below only for S, because destroying it here would stop
       // the coroutine running on it.
       if(m_CurCarClassView_Buy == CRSystem.eCarClassType.R)
       {
           StartCoroutine(GameServer_SkillList());
       }

       // Trophies spent equal the local count minus the server's remaining count; for example, 300
       // local and 180 remaining gives 120. The local count is then set to the server value.
       long useTrophy =  PlayerDataBase.instance.trophy - HTTPTradeBuy.remainTrophyCnt;
       PlayerDataBase.instance.trophy = HTTPTradeBuy.remainTrophyCnt;

       Generic_HTTP_Log.TradeBuyCar(junkCarIndex, junkCarClass, junkCarAccel, junkCarSpeed, junkCarOil,
                                        curCarInfo_Buy.index, useTrophy, PlayerDataBase.instance.trophy);

           
       CompleteBuyMent.Create(new Vector3(0.0f, 0.0f, -10.0f), new Color(0.0f, 0.0f, 0.0f, 0.5f),
                                  "BuyComplete");

        SendResult(PopupResult.eResultType.Ok, curCarInfo_Buy);
           

        if(m_CurCarClassView_Buy == CRSystem.eCarClassType.S)
           ReleaseObject();
    }

    /// <summary>
    /// Queries the car skill list behind a loading indicator, stores the result through
    /// UpdateServerData, and destroys the popup on success.
    /// </summary>
    private IEnumerator GameServer_SkillList()
    {
        Loading.Create("ResourceLoading");
        NetQuery.CarSkillList query = new NetQuery.CarSkillList();
        query.Build();

        NetDispatcherResult netResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult));

        Loading.ReleaseObject();

        if (netResult.isSuccess == true)
        {
            NetRecive.CarSkillList packet = netResult.GetReciveData<NetRecive.CarSkillList>();
            CarInfoManager.UpdateServerData(packet);
            ReleaseObject();
        }
    }
    
}
