/*
 * Runs the shop screen. When the screen is shown, it selects the first item, finds which toolbox
 * variant the player holds, and starts a coroutine that reloads owned item counts from the server
 * into the shared CRSystem item table. The selectItem setter fills the icon, name, description and
 * cost labels, then enables or greys the buy button through CheckBuy. Buying either opens the gold
 * or trophy screens, warns when gold is short, offers a toolbox re-buy when one is already owned,
 * or sends a buy request. Each server success writes money and counts back to CRSystem and
 * refreshes the labels and button. itemType must be set before selectItem, because CheckBuy reads
 * the itemType field rather than the value passed in.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;


public class Generic_ShopMain : MonoBehaviour
{
    public LocalizePool			local;
	public ViewPortCar			viewPortCar;
	public MoneyInfo         	moneyInfo;
	public MainMenu            	mainMenu;
	public TitleMenu			titleMenu;
	public TireBoard			tireBoard;
    public GameObject           couponButton;
    /// <summary>
    /// Indexed by eSprite; the SelectItem slot holds the icon that selectItem swaps and hides.
    /// </summary>
    public UISprite[]           sprite  				= null;
    /// <summary>
    /// Visible unchecks all of these and then checks index 0, so the array needs at least one
    /// element.
    /// </summary>
    public UICheckbox[]         checkBox 				= null;
    public UIButton             buyButton;
    public bool					bToolBoxBuy				= false;
    public UISprite             buyBtnSprite;
    /// <summary>
    /// Activated while the buy button is disabled and deactivated when it is enabled.
    /// </summary>
    public UISprite             colliderSprite;

    /// <summary>
    /// The selected item. The code casts it to eItemCode to read and write owned counts, so these
    /// reads rely on the two enums sharing numbers for regular items.
    /// </summary>
    public CRSystem.eItemType   itemType                = CRSystem.eItemType.BestOil;
    /// <summary>
    /// The toolbox variant code currently owned; MAX_COUNT_ITEM_CODE means none is known. Visible
    /// and SetToolBoxItem set it, and ReBuyToolBoxFailServer resets it.
    /// </summary>
    private CRSystem.eItemCode  getToolBoxItemNo        = CRSystem.eItemCode.MAX_COUNT_ITEM_CODE;

    /// <summary>
    /// Backing value for itemCost; -1 makes the cost label show localized "Buy" text instead of a
    /// number.
    /// </summary>
    private int _itemCost;


    /// <summary>
    /// Gold price per item used by selectItem. A toolbox re-buy is priced at a literal 300
    /// elsewhere in the class.
    /// </summary>
    public enum eItemCost : int
    {
        BestOil     = 900,
        Nos         = 800,
        Turbo       = 300,
        Box         = 600,
        OneShot     = 1000,
        Emergency   = 1500,
        FrontSensor = 700,
    }
   
    public enum eSprite : int
    {
        SelectItem      = 0,
    }

    //-----------------------------------
    // local label count set/get function
    //-----------------------------------
    public int bestOil {
        get{
            return CRSystem.instance.itemInfo.GetItemCount(CRSystem.eItemCode.BestOil);
        }
        set{
            int count = value;
            local.SetLabel("OilHave_Label", count.ToString());
            CRSystem.instance.itemInfo.SetItemCount(CRSystem.eItemCode.BestOil, count);
        }
    }
    public int nos {
        get{
            return CRSystem.instance.itemInfo.GetItemCount(CRSystem.eItemCode.Nos);
        }
        set{
            int count = value;
            local.SetLabel("NOSHave_Label", count.ToString());
            CRSystem.instance.itemInfo.SetItemCount(CRSystem.eItemCode.Nos, count);
        }
    }
    public int turbo {
        get{
            return CRSystem.instance.itemInfo.GetItemCount(CRSystem.eItemCode.Turbo);
        }
        set{
            int count = value;
            local.SetLabel("TurboHave_Label", count.ToString());
            CRSystem.instance.itemInfo.SetItemCount(CRSystem.eItemCode.Turbo, count);
        }
    }
    public int toolbox {
        get{
            return CRSystem.instance.itemInfo.GetItemCount(CRSystem.eItemCode.ToolBox);
        }
        set{
			// Owned toolboxes are capped at one; a server count of 3 is shown and stored as 1.
			int count = Mathf.Clamp(value, 0, 1);
            local.SetLabel("BoxHave_Label", count.ToString());
            CRSystem.instance.itemInfo.SetItemCount(CRSystem.eItemCode.ToolBox, count);
        }
    }
    public int oneShot {
        get{
            return CRSystem.instance.itemInfo.GetItemCount(CRSystem.eItemCode.OneShot);
        }
        set{
            int count = value;
            local.SetLabel("OneShotHave_Label", count.ToString());
            CRSystem.instance.itemInfo.SetItemCount(CRSystem.eItemCode.OneShot, count);
        }
    }
    public int emergency {
        get{
            return CRSystem.instance.itemInfo.GetItemCount(CRSystem.eItemCode.Emergency);
        }
        set{
            int count = value;
            local.SetLabel("EmergencyHave_Label", count.ToString());
            CRSystem.instance.itemInfo.SetItemCount(CRSystem.eItemCode.Emergency, count);
        }
    }
    public int frontSensor {
        get{
            return CRSystem.instance.itemInfo.GetItemCount(CRSystem.eItemCode.FrontSensor);
        }
        set{
            int count = value;
            local.SetLabel("FrontSensorHave_Label", count.ToString());
            CRSystem.instance.itemInfo.SetItemCount(CRSystem.eItemCode.FrontSensor, count);
        }
    }
    /// <summary>
    /// Write-only; takes a localization key, not display text.
    /// </summary>
    public string itemName {
        set{
            local.SetLocalize("ItemName_Label", value);
        }
    }
    public string itemComment {
        set{
            local.SetLocalize("ItemCommnet_Label", value);
        }
    }
    /// <summary>
    /// Storing -1 switches the label to the localized "Buy" word, used for items bought on other
    /// screens.
    /// </summary>
    public int itemCost {
        get{
            return _itemCost;
        }
        set{
            _itemCost = value;
            if (_itemCost == -1)
            {
                string getText = Localization.instance.Get("Buy");
                local.SetLabel("Cost_Label", getText);
            }
            else
            {
                local.SetLabel("Cost_Label", _itemCost.ToString());
            }
        }
    }
    /// <summary>
    /// Write-only. It shows the icon, fills the labels for the item and ends by running CheckBuy on
    /// the itemType field.
    /// </summary>
    public CRSystem.eItemType selectItem {
        set{
            NGUITools.SetActiveSelf(sprite[(int)eSprite.SelectItem].gameObject, true);
            switch(value)
            {
            case CRSystem.eItemType.BestOil:
                    sprite[(int)eSprite.SelectItem].spriteName = "PTAddIcon00";
                    itemName = "BestOil";
                    itemComment = "HighGasExp";
                    itemCost = (int)eItemCost.BestOil;
                    break;
            case CRSystem.eItemType.Nos:
                    sprite[(int)eSprite.SelectItem].spriteName = "PTAddIcon01";
                    itemName = "Nos";
                    itemComment = "NOSExp";
                    itemCost = (int)eItemCost.Nos;
                    break;
            case CRSystem.eItemType.Turbo:
                    sprite[(int)eSprite.SelectItem].spriteName = "PTAddIcon02";
                    itemName = "Turbo";
                    itemComment = "TurboExp";
                    itemCost = (int)eItemCost.Turbo;
                    break;
            case CRSystem.eItemType.ToolBox:
                    sprite[(int)eSprite.SelectItem].spriteName = "PTAddIcon03";
                    itemName = "ToolBox";
                    itemComment = "ToolBoxExp";
					// An owned toolbox is priced for a re-buy at 300 instead of the 600
					// first-purchase cost.
					if (toolbox == 1)
					{
						Debug.Log("ToolboxCount : " + CRSystem.instance.itemInfo.GetItemCount(getToolBoxItemNo));
						itemCost = 300;
					}
					else
					{
						Debug.Log("ToolboxCount : " + CRSystem.instance.itemInfo.GetItemCount(getToolBoxItemNo));
						itemCost = (int)eItemCost.Box;
					}
                    break;
            case CRSystem.eItemType.OneShot:
                    sprite[(int)eSprite.SelectItem].spriteName = "PTAddIcon04";
                    itemName = "OneShot";
                    itemComment = "OneShotExp";
                    itemCost = (int)eItemCost.OneShot;
                    break;
            case CRSystem.eItemType.Emergency:
                    sprite[(int)eSprite.SelectItem].spriteName = "PTAddIcon05";
                    itemName = "Emergency";
                    itemComment = "Efuel_exp";
                    itemCost = (int)eItemCost.Emergency;
                    break;
            case CRSystem.eItemType.FrontSensor:
                    sprite[(int)eSprite.SelectItem].spriteName = "PTAddIcon2_03";
                    itemName = "FrontSensor";
                    itemComment = "FrontSensorExp";
                    itemCost = (int)eItemCost.FrontSensor;
                    break;
            // Trophy and Gold store cost -1, so the label reads "Buy"; the purchase itself happens
            // in ShopTrophy or GoldMain.
            case CRSystem.eItemType.Trophy:
                    sprite[(int)eSprite.SelectItem].spriteName = "PTAddIcon1_02";
                    itemName = "Buytrophy";
                    itemComment = "BuyTrophyComment";
                    itemCost = -1;
                    break;
            case CRSystem.eItemType.Gold:
                    sprite[(int)eSprite.SelectItem].spriteName = "PTAddIcon2_02";
                    itemName = "BuyGold";
                    itemComment = "BuyGoldComment";
                    itemCost = -1;
                    break;
            // The sentinel hides the icon, blanks both text labels and sets cost to 0.
            case CRSystem.eItemType.MAX_COUNT_ITEM_TYPE:
                    NGUITools.SetActiveSelf(sprite[(int)eSprite.SelectItem].gameObject, false);
                    itemName = "EmptyKey";
                    itemComment = "EmptyKey";
                    itemCost = 0;
                    break;
            }
            Debug.Log("[selectItem : " + itemType);
            CheckBuy(itemType, itemCost);
        }
    }

    /// <summary>
    /// A count of 8 leaves the buy button enabled and 9 disables it; ToolBox is exempt.
    /// </summary>
    protected const int ItemBuyMaxCount = 9;
    protected void	 Awake()
    {
    }

    void	Start()
    {
    }

    /// <summary>
    /// viewPortCar, moneyInfo and the option button are reset whether the screen is shown or
    /// hidden. The selection reset, toolbox scan and server reload run only when it is shown.
    /// </summary>
    public void	Visible(bool flag)
    {
        NGUITools.SetActive(this.gameObject, flag);
        if (flag == true)
        {
            NotifyPopupManager.instance.Execute(NotifyPopupDatabase.eStageType.Shop);
        }

        // Fetched from this GameObject on first use and initialized once, before any label setter
        // runs.
        if (local == null)
        {
            local = this.GetComponent<LocalizePool>();
            local.Init();
        }

        viewPortCar.Init(ViewPortCar.eUseViewPort.Shop);
		moneyInfo.Init(flag);
        mainMenu.VisibleOptionButton(false);

        if (flag == true)
        {
            titleMenu.title = "Shop";
            titleMenu.comment = "EmptyKey";
            titleMenu.clockSprite.enabled = false;
            NGUITools.SetActive(tireBoard.gameObject, false);

            // Set before selectItem so that CheckBuy checks BestOil and not the previous
            // selection.
            itemType = CRSystem.eItemType.BestOil;
            
            selectItem = CRSystem.eItemType.BestOil;
            foreach (UICheckbox item in checkBox)
            {
                item.isChecked = false;
            }

            // Every box was cleared above, so exactly one box, index 0, ends up checked.
            checkBox[0].isChecked = true;

            CRSystem.ItemInfo itemInfo = CRSystem.instance.itemInfo;

            // Scans the six codes starting at TB_BestOil; if several are owned, the last one found
            // wins.
            for (int tempClamIdx=0; tempClamIdx < 6; tempClamIdx++)
            {
                if (itemInfo.GetItemCount((CRSystem.eItemCode)((int)CRSystem.eItemCode.TB_BestOil+tempClamIdx)) >= 1)
                {
                    getToolBoxItemNo = (CRSystem.eItemCode)((int)CRSystem.eItemCode.TB_BestOil+tempClamIdx);
                }
            }

            Debug.Log("////////////////////////////////getToolBoxItemNo : " + getToolBoxItemNo);

            // Copies CRSystem money and trophies into the display before the server reload.
            moneyInfo.myMoney = CRSystem.instance.myMoney;
            moneyInfo.myTrophy = CRSystem.instance.myTrophy;

            CRSystem.instance.isSyncItemList = false;
            // ItemInfo로 서버에서 받아온 보유 item 개수로 초기화
            StartCoroutine(GetItemList());
        }
    }

    /// <summary>
    /// Shows a loading overlay, dispatches the item-list command and waits. The result is copied
    /// before the command is destroyed, and the overlay is released before branching. On failure it
    /// opens the reboot popup instead of keeping stale counts.
    /// </summary>
    private IEnumerator GetItemList()
    {
        Loading.Create(string.Empty);

        ODGetItemListCommand command = OANetCommand.MakeInstance<ODGetItemListCommand>();
        command.Init();
        yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));

        ResponseResult responseResultBackup = command.responseResult;
        command.DestroyInstance();
        Loading.ReleaseObject();

        if (responseResultBackup.isSuccess == true)
        {
            GetItemListCompleteServer();
        }
        else
        {
            RebootApplicationPopup.Create();
        }
    }
    
    
    /// <summary>
    /// Rebuilds the item table from scratch. It creates the table if it is missing, clears it,
    /// writes one entry per server row, then pushes the counts into the labels.
    /// </summary>
    void    GetItemListCompleteServer()
    {
        Debug.Log("[ShopMain::GetItemListcompleteServer]");
        HTTP_GetItemList result = (HTTP_GetItemList)HTTP_Recv.instance.GetRecvData("HTTP_GetItemList");
        
        if (CRSystem.instance.itemInfo == null)
            CRSystem.instance.itemInfo = new CRSystem.ItemInfo();
        
        CRSystem.instance.itemInfo.ClearData();
        CRSystem.instance.RemoveItemList();
        CRSystem.eItemCode itemCode;
        int        itemCount;

        for (int i = 0; i < result.itemsCount; ++i)
        {
            itemCode = (CRSystem.eItemCode)result.itemCode(i);
            itemCount = result.itemCount(i);
            CRSystem.instance.itemInfo.SetItemCount(itemCode, itemCount);

            // Any code at or above TB_BestOil is a toolbox variant, which also marks the generic
            // ToolBox as owned.
            if (result.itemCode(i) >= (int)CRSystem.eItemCode.TB_BestOil)
            {
                CRSystem.instance.itemInfo.SetItemCount(CRSystem.eItemCode.ToolBox, 1);
            }
        }

        InitItemCount();
    }

    /// <summary>
    /// Assigns each count back through its property so the labels update; the toolbox count passes
    /// through the 0..1 clamp. Does nothing when the table is null.
    /// </summary>
    void	InitItemCount()
    {
        CRSystem.ItemInfo itemInfo = CRSystem.instance.itemInfo;
        if (itemInfo != null)
        {
            bestOil     = itemInfo.GetItemCount(CRSystem.eItemCode.BestOil);    
            nos         = itemInfo.GetItemCount(CRSystem.eItemCode.Nos);           
            turbo       = itemInfo.GetItemCount(CRSystem.eItemCode.Turbo);         
            toolbox     = itemInfo.GetItemCount(CRSystem.eItemCode.ToolBox); 
            oneShot     = itemInfo.GetItemCount(CRSystem.eItemCode.OneShot);        
            emergency   = itemInfo.GetItemCount(CRSystem.eItemCode.Emergency);                         
            frontSensor = itemInfo.GetItemCount(CRSystem.eItemCode.FrontSensor);                         
        }
    }

    private void GetItemListFailServer()
    {
        Loading.ReleaseObject();
    }


    /// <summary>
    /// Stops every checkbox from being cleared to none, whatever flag holds.
    /// </summary>
    void    OnChangeCheckBoxState(bool flag)
    {
        foreach (UICheckbox item in checkBox)
        {
            item.optionCanBeNone = false;
        }
    }

    /// <summary>
    /// Each item handler sets itemType before selectItem, because selectItem's CheckBuy reads the
    /// field.
    /// </summary>
    void    OnBestOil()
    {
        itemType = CRSystem.eItemType.BestOil;
        selectItem = itemType;
    }
    
    void    OnNos()
    {
        itemType = CRSystem.eItemType.Nos;
        selectItem = itemType;
    }
    
    void    OnTurbo()
    {
        itemType = CRSystem.eItemType.Turbo;
        selectItem = itemType;
    }
    
    void    OnBox()
    {
        itemType = CRSystem.eItemType.ToolBox;
        selectItem = itemType;
    }
    
    void    OnOneShot()
    {
        itemType = CRSystem.eItemType.OneShot;
        selectItem = itemType;
    }
    
    void    OnEmergency()
    {
        itemType = CRSystem.eItemType.Emergency;
        selectItem = itemType;
    }
    
    void    OnFrontSensor()
    {
        itemType = CRSystem.eItemType.FrontSensor;
        selectItem = itemType;
    }
    
    /// <summary>
    /// Besides selecting, this opens the trophy shop at once for the current account.
    /// </summary>
    void    OnTrophy()
    {
        itemType = CRSystem.eItemType.Trophy;
        selectItem = itemType;
		ShopTrophy.Create(HTTP.instance.accountSeq);
    }
    
    void    OnGold()
    {
        itemType = CRSystem.eItemType.Gold;
        selectItem = itemType;
        GoldMain.Create ();
    }


    /// <summary>
    /// Gold and Trophy reopen their own screens. Other items need enough gold first, and an owned
    /// toolbox goes to the re-buy dialog rather than a plain purchase.
    /// </summary>
    void    OnBuyItem()
    {
        if (itemType == CRSystem.eItemType.Gold)
        {
            GoldMain.Create ();
        }
        else if(itemType == CRSystem.eItemType.Trophy)
        {
            ShopTrophy.Create(HTTP.instance.accountSeq);
        }
        else
        {
            if (CheckGold(itemType, itemCost) == false)
            {
                // A Yes answer calls OnBuyGold on this GameObject.
                PopUp.Create(PopUp.eStyle.YesNo, gameObject, "OnBuyGold", string.Empty, "GoldEmpty");   // Event ReBuyOK
            }
            else
            {
            	if(itemType == CRSystem.eItemType.ToolBox && toolbox == 1)
            	{
                	ReBuyToolDialog();
            	}
            	else
            	{
                	StartCoroutine(RequestBuyItem(itemType));
            	}
            }
        }
    }

    /// <summary>
    /// Same dispatch pattern as GetItemList, but a failure shows the server's error code in a Done
    /// popup.
    /// </summary>
    IEnumerator RequestBuyItem(CRSystem.eItemType eitemType)
    {
        Loading.Create(string.Empty);

        ODBuyItemCommand command = OANetCommand.MakeInstance<ODBuyItemCommand>();
        command.Init(eitemType);
        yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));

        ResponseResult responseResultBackup = command.responseResult;
        command.DestroyInstance();
        Loading.ReleaseObject();

        if (responseResultBackup.isSuccess == true)
        {
            BuyItemCompleteSever();
        }
        else
        {
            PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, responseResultBackup.errorCode);
        }
    }

    /// <summary>
    /// usedMoney is taken before myMoney is overwritten; holding 5000 with 4100 left gives 900. A
    /// toolboxItemNo other than -1 means the server granted a toolbox variant. Otherwise the
    /// selected item's local count is raised by one.
    /// </summary>
    private void    BuyItemCompleteSever()
    {
        HTTP_BuyItem result = (HTTP_BuyItem)HTTP_Recv.instance.GetRecvData("HTTP_BuyItem");
        
        int itemCode = 0;
        long usedMoney = CRSystem.instance.myMoney - result.remainGoldAmt;
        if (result.toolboxItemNo != -1)
        {
            SetToolBoxItem(result.toolboxItemNo);
            Generic_HTTP_Log.ItemBuy(result.toolboxItemNo, usedMoney, result.remainGoldAmt);
        }
		else
		{
		    int count = CRSystem.instance.itemInfo.GetItemCount((CRSystem.eItemCode)itemType);
		    CRSystem.instance.itemInfo.SetItemCount((CRSystem.eItemCode)itemType, ++count);
			itemCode = (int)itemType;
            
            int toolboxcount = CRSystem.instance.itemInfo.GetItemCount(CRSystem.eItemCode.ToolBox);
            if(toolboxcount == 0)
            {
            	// label[2] shows the toolbox variant name (see SetToolBoxItem) and is hidden while
            	// no toolbox is owned.
            	viewPortCar.label[2].alpha = 0;
            }
		    string itemName = Localization.instance.Get(((CRSystem.eItemCode)itemCode).ToString());
		    CompleteBuyMent.Create(new Vector3(0.0f, 0.0f, -10.0f), new Color(0, 0, 0, 0.5f), "BuyItemComplete", itemName);
            
            Generic_HTTP_Log.ItemBuy(itemCode, usedMoney, result.remainGoldAmt);
		}

        // Money is stored before CheckBuy so the button state reflects the new balance and counts.
        CRSystem.instance.myMoney = result.remainGoldAmt;
		moneyInfo.myMoney = CRSystem.instance.myMoney;
        
        InitItemCount();
        CheckBuy(itemType, (int)itemCost);
    }

    void    OnBuyGold()
    {
        GoldMain.Create ();
    }


    /// <summary>
    /// Runs only when a variant is known. The popup shows its localized name and answers through
    /// ReBuyToolBoxOk or ReBuyToolBoxCancel.
    /// </summary>
    void    ReBuyToolDialog()
    {
        if (getToolBoxItemNo != CRSystem.eItemCode.MAX_COUNT_ITEM_CODE)
        {
            string itemName = Localization.instance.Get(getToolBoxItemNo.ToString());
            PopUp popup = PopUp.Create(PopUp.eStyle.ReBuyCancel, gameObject, "ReBuyToolBoxOk", "ReBuyToolBoxCancel", "ReBuyToolBoxMent", itemName);
            popup.SetLabelSize(24.0f, 24.0f);           
        }   
    }

    /// <summary>
    /// Checks the fixed re-buy price of 300. OnBox then reselects ToolBox before the request is
    /// sent for the current variant.
    /// </summary>
    void ReBuyToolBoxOk()
    {
        if (CheckGold(itemType, 300) == false)
        {
            PopUp.Create(PopUp.eStyle.YesNo, gameObject, "OnBuyGold", string.Empty, "GoldEmpty");   // Event ReBuyOK
            return;
        }
        
        if (getToolBoxItemNo != CRSystem.eItemCode.MAX_COUNT_ITEM_CODE)
        {
        	OnBox();
            StartCoroutine(RequestReBuyItem(getToolBoxItemNo));
        }
    }

    /// <summary>
    /// Keeps the 300 re-buy price on the cost label while the current variant is held once.
    /// </summary>
    void    ReBuyToolBoxCancel()
    {
        if (CRSystem.instance.itemInfo.GetItemCount(getToolBoxItemNo) == 1)
        {
            itemCost = 300;
        }
    }

    /// <summary>
    /// Same dispatch pattern as RequestBuyItem, using the re-buy command for the given variant.
    /// </summary>
    IEnumerator RequestReBuyItem(CRSystem.eItemCode eItemCode)
    {

        Loading.Create(string.Empty);
        
        ODReBuyToolBoxCommand command = OANetCommand.MakeInstance<ODReBuyToolBoxCommand>();
        command.Init(eItemCode);
        yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));

        ResponseResult responseResultBackup = command.responseResult;
        command.DestroyInstance();
        Loading.ReleaseObject();

        if (responseResultBackup.isSuccess == true)
        {
            ReBuyToolBoxCompleteServer();
        }
        else
        {
            PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, responseResultBackup.errorCode);
        }
    }

    /// <summary>
    /// The old variant is logged before SetToolBoxItem replaces getToolBoxItemNo. Money and counts
    /// are refreshed even when no variant came back.
    /// </summary>
    void    ReBuyToolBoxCompleteServer()
    {
        HTTP_ReBuyToolBox result = (HTTP_ReBuyToolBox)HTTP_Recv.instance.GetRecvData("HTTP_ReBuyToolBox");

        if (result.toolboxItemNo != -1)
        {
            Debug.Log("item toolboxItemNo : " + result.toolboxItemNo);
            long usedMoney = CRSystem.instance.myMoney - result.remainGoldAmt;

            Generic_HTTP_Log.ItemRebuy((int)getToolBoxItemNo, result.toolboxItemNo, usedMoney, result.remainGoldAmt);
            SetToolBoxItem(result.toolboxItemNo);
        }
		CRSystem.instance.myMoney = result.remainGoldAmt;
		moneyInfo.myMoney = CRSystem.instance.myMoney;
		
		InitItemCount();
		
		CheckBuy(itemType, (int)itemCost);
    }

    /// <summary>
    /// Forgets the known variant, so ReBuyToolDialog and ReBuyToolBoxOk do nothing until one is set
    /// again.
    /// </summary>
    void    ReBuyToolBoxFailServer()
    {
        Loading.ReleaseObject();
        getToolBoxItemNo = CRSystem.eItemCode.MAX_COUNT_ITEM_CODE;
    }

    /// <summary>
    /// Marks ToolBox owned, zeroes the previous variant, then raises the new one by one. If both
    /// are the same code, the zero-then-add order leaves it at 1. It then shows the name in
    /// label[2], records the variant, reopens the re-buy dialog and reapplies the re-buy price.
    /// </summary>
    void    SetToolBoxItem(int toolboxItemNo)
    {
        CRSystem.instance.itemInfo.SetItemCount(CRSystem.eItemCode.ToolBox, 1);
        if (getToolBoxItemNo != CRSystem.eItemCode.MAX_COUNT_ITEM_CODE)
            CRSystem.instance.itemInfo.SetItemCount(getToolBoxItemNo, 0);

        CRSystem.eItemCode itemCode = (CRSystem.eItemCode)toolboxItemNo;
        int count = CRSystem.instance.itemInfo.GetItemCount(itemCode) + 1;
        CRSystem.instance.itemInfo.SetItemCount(itemCode, count);

        string itemName = Localization.instance.Get(itemCode.ToString());

        viewPortCar.label[2].alpha = 1;
        viewPortCar.label[2].text = itemName;
    
        getToolBoxItemNo = (CRSystem.eItemCode)toolboxItemNo;
        ReBuyToolDialog();
        ReBuyToolBoxCancel();
    }




    /// <summary>
    /// Passes when money is at least the cost; 900 gold against a 900 cost returns true.
    /// </summary>
    bool    CheckGold(CRSystem.eItemType type, long cost)
    {
        if (CRSystem.instance.myMoney < cost)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Toggles the button, its sprite and tint, and shows colliderSprite while disabled.
    /// </summary>
    void    _SetBuyButtonEnable(bool Enable)
    {
        if (Enable == true)
        {
            buyButton.enabled = true;
            buyBtnSprite.spriteName = "BTMyCar0";
            buyBtnSprite.color = new Color(1.0f, 1.0f, 1.0f);
            NGUITools.SetActive(colliderSprite.gameObject, false);
        }
        else
        {
            buyButton.enabled = false;
            buyBtnSprite.spriteName = "BTMyCar0_grey";
            buyBtnSprite.color = new Color(0.3f, 0.3f, 0.3f);
            NGUITools.SetActive(colliderSprite.gameObject, true);
        }
    }

    /// <summary>
    /// The count is 0 when the table is missing. ToolBox is always buyable here because owning one
    /// leads to a re-buy; other items are capped at ItemBuyMaxCount.
    /// </summary>
    bool	CheckBuy(CRSystem.eItemType type, long cost)
    {
        int count = (CRSystem.instance.itemInfo == null) ? 0 : CRSystem.instance.itemInfo.GetItemCount((CRSystem.eItemCode)type);
        Debug.Log("[CheckBuy] Type : " + type + "Count : " + count);

        if (type == CRSystem.eItemType.ToolBox)
        {
            _SetBuyButtonEnable(true);
            return true;
        }

        if (count < ItemBuyMaxCount)
        {
            _SetBuyButtonEnable(true);
            return true;
        }
        else
        {
            _SetBuyButtonEnable(false);
            return false;
        }
    }



    /// <summary>
    /// Loads the WebView prefab and opens the coupon page built from the player's game server ID.
    /// </summary>
    void OnCoupon()
    {
        GameObject go = Instantiate(Resources.Load("UI/Prefabs/WebView")) as GameObject;
        NoticeUrl itemWebView = go.GetComponent<NoticeUrl>();
        string url = Generic_HTTP.CouponUrl(SocialPlatformDataBase.instance.userData.gameServerUserID);
        itemWebView.Show(url, true);
    }
}
