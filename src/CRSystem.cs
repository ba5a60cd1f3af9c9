/*
 * Holds the client's shared session state in one lazily created singleton: driver selection, item
 * counts, missions, friend rankings, versus matches and many per-user counters. Server responses
 * come in through the Set and Update methods, which either take a response object or fetch the
 * last cached one from HTTP_Recv by name, and copy its fields into these structures. Most scalar
 * counters live in a private Hashtable keyed by property name and read back as zero, false or null
 * until set. Gold, trophies and tires are forwarded to PlayerDataBase, and a few flags persist in
 * PlayerPrefs. Rankings are three lists indexed by eRankType that SetRankData rebuilds, fills,
 * sums and sorts. Versus data has to be loaded before ranks are rebuilt, because each rank entry's
 * versusIng flag is read from versusList; SetVersusData ensures this by calling SetRankData last.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Several methods write through the static instance rather than this, so even when called on
/// another CRSystem object they change the shared singleton.
/// </summary>
public class CRSystem
{
    public const int MaxTurningLevel = 3;
    public const float DefaultObjectGenDistance = 65f;

    /// <summary>
    /// Backing store for instance; stays null until the first read of instance or an explicit
    /// assignment.
    /// </summary>
    private static CRSystem _instance = null;

    /// <summary>
    /// Set to true by SetLoginInfo and never cleared in this class; being static, it is shared by
    /// every CRSystem object, not only the singleton.
    /// </summary>
    public static bool bLogin = false;
    public static bool CheckNewWeek = false;
    
    public bool isGuestLogin = false;
    public eMode mode;
    public eOSPlatform osMode;
    /// <summary>
    /// Read only when an instance is built, to seed _carName; changing it afterwards does not
    /// rename the car of an existing instance.
    /// </summary>
    public static string defaultCarName = "AVEO";

    public ePlayLevel playLevel;
    public ePlayMode playMode = ePlayMode.NormalPlay;

    /// <summary>
    /// The result pair is separate from the versus pair below; ClearVersusMode resets only the
    /// versus pair and leaves these values in place.
    /// </summary>
    public long resultAccountSeq = 0;
    public long resultMatchNo = 0;

    public long versusAccountSeq = 0;
    public long versusMatchNo = 0;

    private bool _isSendToTirePop = false;

    private bool _isVersusPop = false;

    /// <summary>
    /// Indexed by (int)eDriverType, so index 0 is Driver_1; CreateDriver builds it with
    /// MAX_COUNT_DIRVER entries, and every method that reads it creates it first if it is still
    /// null.
    /// </summary>
    public Driver[] driver;

    public bool isSyncRank = false;
    public bool isSyncDriver = false;
    public bool isSyncItemList = false;

    /// <summary>
    /// Lazy singleton: the first read builds a CRSystem, whose constructor sets up the rank lists.
    /// The setter can swap in another object or null; after a null, the next read builds a fresh
    /// instance and the old state is gone.
    /// </summary>
    public static CRSystem instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new CRSystem();
                return _instance;
            }
            return _instance;
        }
        set
        {
            _instance = value;
        }
    }

    /// <summary>
    /// Returns to normal play and zeroes the opponent account and match number, so a finished
    /// versus race leaves no opponent behind for the next game start.
    /// </summary>
    public void ClearVersusMode()
    {
        playMode = ePlayMode.NormalPlay;
        versusAccountSeq = 0;
        versusMatchNo = 0;
    }

    /// <summary>
    /// Maps a name to a cost type by comparing it with each enum name in turn; "Trophy" matches at
    /// i = 1 and returns Trophy. Matching is case-sensitive, and any unknown string, "gold"
    /// included, falls through to None.
    /// </summary>
    public static eCostType GetStrToCostType(string str)
    {
        for (int i = 0; i < (int)eCostType.None; i++)
        {
            if ((eCostType.Gold + i).ToString() == str)
                return eCostType.Gold + i;
        }

        return eCostType.None;
    }

    /// <summary>
    /// Server turning codes start at 1 while the enum starts at 0, so Accel (0) is sent as 1 and
    /// Oil (2) as 3.
    /// </summary>
    public static int GetTurningTypeToServer(eTurningType type)
    {
        return (int)type + 1;
    }

    /// <summary>
    /// Same name-matching loop as GetStrToCostType over Accel, Speed and Oil; "Speed" returns
    /// Speed, and an unmatched string returns MaxCount, which callers have to treat as "not found".
    /// </summary>
    public static eTurningType GetTurningType(string Type)
    {
        for (int i = 0; i < (int)eTurningType.MaxCount; i++)
        {
            if ((eTurningType.Accel + i).ToString() == Type)
                return eTurningType.Accel + i;
        }

        return eTurningType.MaxCount;
    }

    /// <summary>
    /// Turns a class letter from the server into the enum, for example "A" into eCarClassType.A;
    /// unknown or lowercase text gives MAX_COUNT_CLASS.
    /// </summary>
    public static eCarClassType GetClassType(string classType)
    {
        for (int i = 0; i < (int)eCarClassType.MAX_COUNT_CLASS; ++i)
        {
            if ((eCarClassType.R + i).ToString() == classType)
            {
                return eCarClassType.R + i;
            }
        }
        return eCarClassType.MAX_COUNT_CLASS;
    }

    public bool isSendToTirePop
    {
        get { return _isSendToTirePop; }
        set { _isSendToTirePop = value; }
    }

    public bool isVersusPop
    {
        get { return _isVersusPop; }
        set { _isVersusPop = value; }
    }

    /// <summary>
    /// Prepares for a race from the game-start response: it replaces the item list and item counts,
    /// registers newly finished missions, spends one tire locally and logs the start. The tire
    /// count after the decrement is the value that goes into the log.
    /// </summary>
    public void UpdateServerData(HTTP_GameStart serverData, CarDynamicData carData)
    {
        raceValue = serverData.raceValue;

        RemoveItemList();

        if (itemInfo == null)
        {
            itemInfo = new ItemInfo();
        }
        itemInfo.ClearData();
        // Collects the codes of auto-use items as a dash-separated string for the log; with
        // auto-use codes 2 and 7 it becomes "2-7-", trailing dash included.
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // A null item array skips the whole loop, so the race then starts with an empty item list
        // and all counts at zero after the clears above.
        if (serverData.items != null)
        {
            // Element count comes from itemsCount, not from the array itself, so the two have to
            // agree in the response.
            for (int i = 0; i < serverData.itemsCount; ++i)
            {
                ItemUnit unit = new ItemUnit();

                unit.itemCode = serverData.itemCode(i);
                unit.itemCount = serverData.itemCount(i);
                unit.autoUse = serverData.autoUse(i);
                unit.used = serverData.used(i);
                instance.AddItemList(unit);

                instance.itemInfo.SetItemCount((eItemCode)unit.itemCode, unit.itemCount);

                // Only flagged items go into the log string; every unit is still added to itemList
                // and counted in itemInfo whether or not it auto-uses.
                if (unit.autoUse)
                {
                    sb.Append(unit.itemCode);
                    sb.Append("-");
                }
            }
        }
        // Passing false queues each mission that is newly complete in completeMissionList so
        // PopMission can hand it to the caller later.
        SetMission(serverData.missions, false);
        // Writes through to PlayerDataBase.tireCount, so the spent tire is shown at once without
        // waiting for a server refresh.
        instance.tireCount--;

        // Log mode is "001" only for Normal; Hard and StoryMode both log "002".
        Generic_HTTP_Log.RacingStart(
            (int)instance.GetSelectDriver(),
            carData.index,
            instance.myMoney,
            instance.tireCount,
            sb.ToString(),
            instance.playLevel == ePlayLevel.Normal ? "001" : "002");
    }

    /// <summary>
    /// Rebuilds ownership from the server's character list: every driver is first marked not owned
    /// and not selected, then each listed character is marked owned with the server's selected
    /// flag, and finally the selection is made consistent.
    /// </summary>
    public void UpdateDriverData(HTTP_GetCharacterList driver)
    {
        if (this.driver == null)
        {
            CreateDriver();
        }
        // Clearing first makes drivers that are missing from the response count as not owned,
        // including the Driver_1 default set by CreateDriver.
        _ResetDriverData();

        // The server's character number is used directly as the array index, so it has to be
        // between 0 and 7 or the indexer throws.
        for (int i = 0; i < driver.charactersCount; ++i)
        {
            instance.driver[driver.characterNo(i)].characterNo = (eDriverType)driver.characterNo(i);
            instance.driver[driver.characterNo(i)].haveDriver = true;
            instance.driver[driver.characterNo(i)].isSelect = driver.isSelected(i);
        }

        // If the server marked none as selected, GetSelectDriver falls back to Driver_1, and
        // SelectDriver then marks Driver_1 as owned and selected and updates Player.
        eDriverType selectType = instance.GetSelectDriver();
        instance.SelectDriver(selectType);
    }

    /// <summary>
    /// Leaves characterNo untouched, so entries filled in earlier keep their type while losing
    /// ownership and selection.
    /// </summary>
    void _ResetDriverData()
    {
        foreach (var data in driver)
        {
            data.haveDriver = false;
            data.isSelect = false;
        }
    }

    /// <summary>
    /// Runs only while the array is null, so repeated calls keep the current state. A new array
    /// starts with Driver_1 owned and selected and every other entry marked unassigned through
    /// characterNo = MAX_COUNT_DIRVER.
    /// </summary>
    void CreateDriver()
    {
        if (driver == null)
        {
            driver = new Driver[(int)eDriverType.MAX_COUNT_DIRVER];

            for (int i = 0; i < (int)eDriverType.MAX_COUNT_DIRVER; ++i)
            {
                driver[i] = new Driver();
            }
            driver[(int)eDriverType.Driver_1].characterNo = eDriverType.Driver_1;
            driver[(int)eDriverType.Driver_1].haveDriver = true;
            driver[(int)eDriverType.Driver_1].isSelect = true;
            // Keeps Player's current driver in step with the default selection; SelectDriver does
            // the same on each change.
            Player.instance.driverType = eDriverType.Driver_1;

        }
    }

    /// <summary>
    /// Makes the given driver the only selected one, marks it as owned and copies it to
    /// Player.instance.driverType. A value outside 0 to 7 matches no index, so every driver ends up
    /// deselected and Player is left as it was.
    /// </summary>
    public void SelectDriver(eDriverType type)
    {
        if (driver == null)
        {
            CreateDriver();
        }

        // Walks every slot instead of indexing directly so that all the other drivers are
        // deselected in the same pass.
        for (int i = 0; i < (int)eDriverType.MAX_COUNT_DIRVER; ++i)
        {
            if (i == (int)type)
            {
                driver[i].characterNo = type;
                driver[i].isSelect = true;
                driver[i].haveDriver = true;
                Player.instance.driverType = driver[i].characterNo;
            }
            else
            {
                driver[i].isSelect = false;
            }
        }
    }

    /// <summary>
    /// Returns the first selected driver in index order; with several marked selected the lowest
    /// index wins.
    /// </summary>
    public eDriverType GetSelectDriver()
    {
        if (driver == null)
        {
            CreateDriver();
        }

        for (int i = 0; i < (int)eDriverType.MAX_COUNT_DIRVER; ++i)
        {
            if (driver[i].isSelect == true)
            {
                return driver[i].characterNo;
            }
        }
        // Reached when nothing is selected, for example after SelectDriver received an
        // out-of-range type.
        return eDriverType.Driver_1;
    }

    public int GetVersusListCount()
    {
        return versusList.Count;
    }

    public void RemoveVersusData()
    {
        versusList.Clear();
    }

    /// <summary>
    /// Removes only the first entry with this match number.
    /// </summary>
    public void RemoveVersusData(long matchNo)
    {
        foreach (var data in versusList)
        {
            if (data.matchNo == matchNo)
            {
                versusList.Remove(data);
                // The break is required: the list was changed inside the foreach, and enumerating
                // it any further would throw.
                break;
            }
        }
    }

    /// <summary>
    /// Finds the first match against the given opponent account; SetRankData uses a non-null result
    /// to mark a rank entry as versusIng.
    /// </summary>
    public VersusData GetAccountSeqVersusData(long accountSeq)
    {
        foreach (var data in versusList)
        {
            if (data.versusAccountSeq == accountSeq)
            {
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// Linear search by match number; null means no such match is stored.
    /// </summary>
    public VersusData GetMatchVersusData(long matchNo)
    {
        foreach (var data in versusList)
        {
            if (data.matchNo == matchNo)
            {
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// Rebuilds versusList from the last cached versus-list response, keeping only matches whose
    /// opponent already has a Total rank entry, then rebuilds the rankings so their versusIng flags
    /// match the new list.
    /// </summary>
    public void SetVersusData()
    {
        HTTP_GetVersusList data = (HTTP_GetVersusList)HTTP_Recv.instance.GetRecvData("HTTP_GetVersusList");

        // Because the list is cleared first, the lookup below can only find a match already added
        // earlier in this same loop, so a repeated match number is overwritten in place with the
        // later values.
        RemoveVersusData();
        if (data != null && data.matchesCount > 0)
        {
            for (int i = 0; i < data.matchesCount; ++i)
            {
                VersusData findVersusData = GetMatchVersusData(data.matchNo(i));
                if (findVersusData == null)
                {
                    findVersusData = new VersusData();
                }

                findVersusData.gameMode = data.gameMode(i);
                findVersusData.carDestroy = data.carDestroy(i);
                findVersusData.chacha = data.chacha(i);
                findVersusData.distance = data.distance(i);
                findVersusData.gold = data.gold(i);
                findVersusData.matchNo = data.matchNo(i);
                findVersusData.matchResult = data.matchResult(i);
                findVersusData.score = data.score(i);
                findVersusData.updateDate = data.updateDate(i);
                findVersusData.versusAccountSeq = data.versusAccountSeq(i);
                findVersusData.versusCarDestroy = data.versusCarDestroy(i);
                findVersusData.versusChacha = data.versusChacha(i);
                findVersusData.versusDistance = data.versusDistance(i);
                findVersusData.versusGold = data.versusGold(i);
                findVersusData.versusScore = data.versusScore(i);
                // Uses the rank lists as they stand before this call, since SetRankData runs only
                // at the end; with no rank data loaded yet, every match is dropped.
                findVersusData.rankData = GetRankInfo(eRankType.Total, data.versusAccountSeq(i));

                // Matches against players who are not in the friend ranking are discarded.
                if (findVersusData.rankData != null)
                {
                    AddVersusData(findVersusData);
                }
            }
        }

        // Runs last so the versusIng flag of each rank entry reflects the list built above.
        SetRankData();
    }

    /// <summary>
    /// Filled outside this class; GetInviteUser searches it.
    /// </summary>
    public List<InviteData> inviteDataList = new List<InviteData>();

    /// <summary>
    /// Exact, case-sensitive user id match; returns the first hit or null.
    /// </summary>
    public InviteData GetInviteUser(string userId)
    {
        foreach (var data in inviteDataList)
        {
            if (data.userId == userId)
            {
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// Marks the session as logged in and copies the login response flags into the shared
    /// instance's data table, where newWeek, takeTrophy, newPresent and purchased read from.
    /// </summary>
    public void SetLoginInfo(HTTP_Login loginInfo)
    {
        bLogin = true;

        instance.takeTrophy = loginInfo.takeTrophy;
        instance.newWeek = loginInfo.newWeek;
        instance.newPresent = loginInfo.newPresent;
        instance.purchased = loginInfo.purchased;
    }

    /// <summary>
    /// Copies the user record first and, when refreshCar is set, also updates the user's car entry
    /// in CarInfoManager and records missions without queuing them.
    /// </summary>
    public void SetUserInfo(HTTP_UserInfo userInfo, bool refreshCar)
    {
        SetUserInfo(userInfo);
        if (refreshCar)
        {
            CreateDriver();
            // The car is looked up by the server's car number; when no entry matches, the car name
            // and stats stay as they were and only a debug message is written.
            CarDynamicData findCarData = CarInfoManager.instance.GetCarDataByIndex(userInfo.carNo);
            if (findCarData != null)
            {
                carName = findCarData.carName;
                findCarData.carSeq = userInfo.carSeq;
                findCarData.accelLevel = userInfo.carAccel;
                findCarData.speedLevel = userInfo.carSpeed;
                findCarData.oilLevel = userInfo.carFuleCost;
                // An unknown class string stores MAX_COUNT_CLASS here.
                findCarData.userCarClassType = GetClassType(userInfo.carClass);
                findCarData.isHaveCar = true;

            }
            else
            {
                Debug.Log("SetUserInfo() carInfo is null");
            }
            // checkFirst is true, so missions already done at login are marked complete on their
            // cars and stored in hashMission but not queued for PopMission.
            SetMission(userInfo.missions, true);
        }
    }

    /// <summary>
    /// Replaces all item counts from the item-list response. itemList is emptied here and not
    /// refilled, so it stays empty until the next game start.
    /// </summary>
    public void UpdateItemData(HTTP_GetItemList serverData)
    {
        itemInfo.ClearData();
        RemoveItemList();
        for (int i = 0; i < serverData.itemsCount; ++i)
        {
            eItemCode itemCode = (eItemCode) serverData.itemCode(i);
            int itemcount = serverData.itemCount(i);
            itemInfo.SetItemCount(itemCode, itemcount);
            // Any code from TB_BestOil (8) upward also sets a ToolBox count of 1. A plain ToolBox
            // entry later in the same response overwrites it, because each SetItemCount replaces
            // the previous value.
            if (serverData.itemCode(i) >= (int)eItemCode.TB_BestOil)
                itemInfo.SetItemCount(eItemCode.ToolBox, 1);
        }
    }

    /// <summary>
    /// Plain text holder for the current car name; it starts as defaultCarName and is set from
    /// CarInfoManager when SetUserInfo refreshes the car.
    /// </summary>
    public string carName 
    {
        get {
            return _carName; }
        set {
            if (_carName != value)
            {
                _carName = value;
            }
        } 
    }

    /// <summary>
    /// All three quality members read or write the PlayOption instance created with this object.
    /// </summary>
    public bool IsQuality(PlayOption.eQuality quality)
    {
        return m_PlayerOption.quality == quality ? true : false;
    }
    public PlayOption.eQuality GetQuality()
    {
        return m_PlayerOption.quality;
    }
    /// <summary>
    /// Saves through PlayOption right after the change, so the new quality is persisted and not
    /// only held in memory.
    /// </summary>
    public void SetQuality(PlayOption.eQuality quality)
    {
        m_PlayerOption.quality = quality;
        m_PlayerOption.SaveQuality();
    }

    private string _carName = defaultCarName;
	
    public readonly int maxHaveTire = 6;

	/// <summary>
	/// Menu the lobby starts on, MainRankRoot by default.
	/// </summary>
	public eSelectMenu selectMenu = eSelectMenu.MainRankRoot;


	public enum eSelectMenu
	{
		ShopMain,
		MyCarHouseMain,
		DriverMain,
		Gift,
		InviteFriend,
		VersusMain,
		MainRankRoot,
		OptionMain,
        MAX_COUNT_SELECT_MENU,
	}

	/// <summary>
	/// One list per rank type, indexed by (int)eRankType: Drive 0, Hurdle 1, Total 2. The
	/// constructor creates all three and later code only clears them, so they are never null after
	/// construction.
	/// </summary>
	private List<RankData>[] m_RankDataList = new List<RankData>[(int)eRankType.Max];
	/// <summary>
	/// Last week's combined ranking, filled by SetPrevRankData or MakeEditorModePrevRankDataList.
	/// </summary>
	private List<RankData> m_PrevRankDataList = new List<RankData>();
	/// <summary>
	/// Defaults to Drive (0) until it is set, which decides the list GetCurrentRankDataList
	/// returns.
	/// </summary>
	private eRankType m_eCurrentRankType;
    public bool isFirstTrophy;

	private PlayOption m_PlayerOption = new PlayOption();

    public bool newMark = true;

    /// <summary>
    /// The rank lists have to be created here, since AddRankData, GetRankInfo and ClearRankDataAll
    /// all assume each slot is already a list.
    /// </summary>
    public CRSystem()
    {
        // The platform is set to ANDROID regardless of the device; code that needs another value
        // must set osMode afterwards.
        osMode = eOSPlatform.ANDROID;
        InitRankDataAll();
        m_PrevRankDataList.Clear();
    }

	#region APPSTORE
	[System.Serializable]
	public class ItemInfo
	{
		/// <summary>
		/// Keys are boxed eItemCode values, so lookups match by enum value; every value is a boxed
		/// int.
		/// </summary>
		Hashtable list = new Hashtable();

		/// <summary>
		/// Items that were never set read as 0 instead of throwing.
		/// </summary>
		public int GetItemCount(CRSystem.eItemCode type)
		{
			if(false == list.Contains(type))
			{
				return 0;
			}
			return (int)list[type];
		}
		/// <summary>
		/// Adds or replaces the count for one item; ToolBox alone is clamped to 0 or 1, so 3 is
		/// stored as 1 and -2 as 0.
		/// </summary>
		public void SetItemCount(CRSystem.eItemCode type, int count)
		{
            int newCount = 0;
            if (type == eItemCode.ToolBox)
                newCount = Mathf.Clamp(count, 0, 1);
            else
                newCount = count;

			if(false == list.Contains(type))
			{
                list.Add(type, newCount);
			}
			else
			{
                list[type] = newCount;
			}
		}
        public void ClearData()
        {
            list.Clear();
        }

	}

	/// <summary>
	/// Raw item units from the latest game start, filled by UpdateServerData through AddItemList.
	/// </summary>
	public List<ItemUnit> itemList = new List<ItemUnit>();

	[System.Serializable]
	public class ItemUnit
	{
		public bool autoUse;
		public bool used;
		public int itemCode;
		public int itemCount;
	}
	/// <summary>
	/// UpdateServerData recreates this if it has been set to null; UpdateItemData does not, so it
	/// needs a non-null value.
	/// </summary>
	private ItemInfo _itemInfo = new ItemInfo();

    public ItemInfo itemInfo
    {
        get { return _itemInfo; }
        set { _itemInfo = value; }
    }

    public void AddItemList(ItemUnit unit)
	{
		itemList.Add(unit);
	}

	public void RemoveItemList()
	{
		itemList.Clear();
	}

	#endregion

	public enum eOSPlatform
	{
		Unknow,
		ANDROID,
		IPHONE,
	}

	/// <summary>
	/// Ownership and selection state of one driver slot; a new slot reports characterNo as
	/// MAX_COUNT_DIRVER until a type is assigned.
	/// </summary>
	public class Driver
	{
		eDriverType _characterNo = eDriverType.MAX_COUNT_DIRVER;
		bool _isSelect;
        bool _haveDriver;

        public Driver()
        {

        }

		public eDriverType characterNo
		{
			get { return _characterNo; }
			set { _characterNo = value; }
		}

		public bool isSelect
		{
			get { return _isSelect; }
			set { _isSelect = value; }
		}

        public bool haveDriver
        {
            get { return _haveDriver; }
            set { _haveDriver = value; }
        }
	}

    private int _isFirstArrow;
	/// <summary>
	/// Unlike the Hashtable-backed flags, these properties go through PlayerPrefs, so their values
	/// survive restarts; a missing key reads as 0, except isSound, which defaults to 1.
	/// </summary>
	public int isFirstArrow
	{
		get {
			return PlayerPrefs.GetInt("IsFirstArrow", 0); }
		set 
		{
			PlayerPrefs.SetInt("IsFirstArrow", value);
		}
	}

	public int isNewMyCarRoom
	{
		get
		{
			return PlayerPrefs.GetInt("isNewMyCarRoom", 0);
		}
		set
		{
			PlayerPrefs.SetInt("isNewMyCarRoom", value);
		}
	}
	public int isNewInvite
	{
		get
		{
			return PlayerPrefs.GetInt("isNewInvite", 0);
		}
		set
		{
			PlayerPrefs.SetInt("isNewInvite", value);
		}
	}
	public int isSound
	{
		get
		{
			return PlayerPrefs.GetInt("isSound", 1);
		}
		set
		{
			PlayerPrefs.SetInt("isSound", value);
		}
	}

    /// <summary>
    /// Session-only store for most user counters and flags, keyed by property name. Each property
    /// boxes its own type (bool, int, long or string), and its getter casts back to that exact
    /// type; absent keys give false, 0 or null.
    /// </summary>
    Hashtable data = new Hashtable();

    /// <summary>
    /// The flag and counter properties that follow share one pattern: the getter returns the
    /// default while the key is absent, and the setter adds the key on the first write and replaces
    /// the value after that.
    /// </summary>
    public bool viewInviteEvent
    {
        get
        {
            if (data.ContainsKey("viewInviteEvent"))
            {
                return (bool)(data["viewInviteEvent"]);
            }
            return false;
        }
        set
        {
            if (data.ContainsKey("viewInviteEvent"))
            {
                data["viewInviteEvent"] = value;
            }
            else
            {
                data.Add("viewInviteEvent", value);
            }
        }
    }

    public bool newWeek
    {
        get
        {
            if (data.ContainsKey("newWeek"))
            {
                return (bool)(data["newWeek"]);
            }
            return false;
        }
        set
        {
            if (data.ContainsKey("newWeek"))
            {
                data["newWeek"] = value;
            }
            else
            {
                data.Add("newWeek", value);
            }
        }
    }


    public bool takeTrophy
    {
        get
        {
            if (data.ContainsKey("takeTrophy"))
            {
                return (bool)(data["takeTrophy"]);
            }
            return false;
        }
        set
        {
           if (data.ContainsKey("takeTrophy") == false)
           {
               data.Add("takeTrophy", value);
           }
           else
           {
               data["takeTrophy"] = value;
           }
        }
    }

    public bool newPresent
    {
        get
        {
            if (data.ContainsKey("newPresent"))
            {
                return (bool)(data["newPresent"]);
            }
            return false;
        }
        set
        {
            if (data.ContainsKey("newPresent") == false)
            {
                data.Add("newPresent", value);
            }
            else
            {
                data["newPresent"] = value;
            }
        }
    }

    public bool purchased
    {
        get
        {
            if (data.ContainsKey("purchased"))
            {
                return (bool)(data["purchased"]);
            }
            return false;
        }
        set
        {
            if (data.ContainsKey("purchased") == false)
            {
                data.Add("purchased", value);
            }
            else
            {
                data["purchased"] = value;
            }
        }
    }

    /// <summary>
    /// The typed properties from here use the generic helpers, which behave like the hand-written
    /// getters and setters above.
    /// </summary>
    public int dormancyScore
    {
        get
        {
            return getDataFromDataHash<int>("dormancyScore");
        }
        set
        {
            setDataFromDataHash<int>("dormancyScore", value);
        }
    }

    public bool isDormancyRewardUser
    {
        get
        {
            return getDataFromDataHash<bool>("isDormancyRewardUser");
        }
        set
        {
            setDataFromDataHash<bool>("isDormancyRewardUser", value);
        }
    }

    public bool isGlobalRankRewardFlag
    {
        get
        {
            return getDataFromDataHash<bool>("isGlobalRankRewardFlag");
        }
        set
        {
            setDataFromDataHash<bool>("isGlobalRankRewardFlag", value);
        }
    }

    public string newWeekGlobalRankStart
    {
        get
        {
            return getDataFromDataHash<string>("newWeekGlobalRankStart");
        }
        set
        {
            setDataFromDataHash<string>("newWeekGlobalRankStart", value);
        }
    }

    public string nickName
    {
        get
        {
            return getDataFromDataHash<string>("nickName");
        }
        set
        {
            setDataFromDataHash<string>("nickName", value);
        }
    }

    public string pictureUrl
    {
        get
        {
            return getDataFromDataHash<string>("pictureUrl");
        }
        set
        {
            setDataFromDataHash<string>("pictureUrl", value);
        }
    }

    public bool isGlobalRankRewardCompleteFlag
    {
        get
        {
            return getDataFromDataHash<bool>("isGlobalRankRewardCompleteFlag");
        }
        set
        {
            setDataFromDataHash<bool>("isGlobalRankRewardCompleteFlag", value);
        }
    }

    public bool isGlobalRankExistGroup
    {
        get
        {
            return getDataFromDataHash<bool>("isGlobalRankExistGroup");
        }
        set
        {
            setDataFromDataHash<bool>("isGlobalRankExistGroup", value);
        }
    }

    /// <summary>
    /// Gold, trophies and tire values are held by PlayerDataBase, so this class keeps no copy of
    /// them and every read returns the current value there.
    /// </summary>
    public long myMoney
    {
        get
        {
            return PlayerDataBase.instance.gold;
        }
        set
        {
            PlayerDataBase.instance.gold = value;
        }
    }

    public long myTrophy
    {
        get
        {
            return PlayerDataBase.instance.trophy;
        }
        set
        {
            PlayerDataBase.instance.trophy = value;
        }
    }

    /// <summary>
    /// Decremented locally by UpdateServerData at race start and overwritten by SetUserInfo from
    /// the server.
    /// </summary>
    public int tireCount
    {
        get
        {
            return PlayerDataBase.instance.tireCount;
        }
        set
        {
            PlayerDataBase.instance.tireCount = value;
        }
    }

    public float tireRemainSecs
    {
        get
        {
            return PlayerDataBase.instance.tireRemainRecoveryTime;
        }
        set
        {
            PlayerDataBase.instance.tireRemainRecoveryTime = value;
        }
    }

    public int inviteCount
    {
        get
        {
            if (data.ContainsKey("inviteCount"))
            {
                return (int)(data["inviteCount"]);
            }
            return 0;
        }
        set
        {
            if (data.ContainsKey("inviteCount") == false)
            {
                data.Add("inviteCount", value);
            }
            else
            {
                data["inviteCount"] = value;
            }
        }
    }

    public bool canPresent
    {
        get
        {
            if (data.ContainsKey("canPresent"))
            {
                return (bool)(data["canPresent"]);
            }
            return false;
        }
        set
        {
            if (data.ContainsKey("canPresent") == false)
            {
                data.Add("canPresent", value);
            }
            else
            {
                data["canPresent"] = value;
            }
        }
    }

    public bool canAgreementPrivacy
    {
        get
        {
            if (data.ContainsKey("canAgreementPrivacy"))
            {
                return (bool)(data["canAgreementPrivacy"]);
            }
            return false;
        }
        set
        {
            if (data.ContainsKey("canAgreementPrivacy") == false)
            {
                data.Add("canAgreementPrivacy", value);
            }
            else
            {
                data["canAgreementPrivacy"] = value;
            }
        }
    }

    public bool boastRejection
    {
        get
        {
            if (data.ContainsKey("boastRejection"))
            {
                return (bool)(data["boastRejection"]);
            }
            return false;
        }
        set
        {
            if (data.ContainsKey("boastRejection") == false)
            {
                data.Add("boastRejection", value);
            }
            else
            {
                data["boastRejection"] = value;
            }
        }
    }

    public long maxDistance
    {
        get
        {
            if (data.ContainsKey("maxDistance"))
            {
                return (long)(data["maxDistance"]);
            }
            return 0;
        }
        set
        {
            if (data.ContainsKey("maxDistance") == false)
            {
                data.Add("maxDistance", value);
            }
            else
            {
                data["maxDistance"] = value;
            }
        }
    }

    public long maxPoint
    {
        get
        {
            if (data.ContainsKey("maxPoint"))
            {
                return (long)(data["maxPoint"]);
            }
            return 0;
        }
        set
        {
            if (data.ContainsKey("maxPoint") == false)
            {
                data.Add("maxPoint", value);
            }
            else
            {
                data["maxPoint"] = value;
            }
        }
    }

    public long maxCombo
    {
        get
        {
            if (data.ContainsKey("maxCombo"))
            {
                return (long)(data["maxCombo"]);
            }
            return 0;
        }
        set
        {
            if (data.ContainsKey("maxCombo") == false)
            {
                data.Add("maxCombo", value);
            }
            else
            {
                data["maxCombo"] = value;
            }
        }
    }

    public long maxGold
    {
        get
        {
            if (data.ContainsKey("maxGold"))
            {
                return (long)(data["maxGold"]);
            }
            return 0;
        }
        set
        {
            if (data.ContainsKey("maxGold") == false)
            {
                data.Add("maxGold", value);
            }
            else
            {
                data["maxGold"] = value;
            }
        }
    }

    public long maxScore
    {
        get
        {
            if (data.ContainsKey("maxScore"))
            {
                return (long)(data["maxScore"]);
            }
            return 0;
        }
        set
        {
            if (data.ContainsKey("maxScore") == false)
            {
                data.Add("maxScore", value);
            }
            else
            {
                data["maxScore"] = value;
            }
        }
    }

    public long maxSpeed
    {
        get
        {
            if (data.ContainsKey("maxSpeed"))
            {
                return (long)(data["maxSpeed"]);
            }
            return 0;
        }
        set
        {
            if (data.ContainsKey("maxSpeed") == false)
            {
                data.Add("maxSpeed", value);
            }
            else
            {
                data["maxSpeed"] = value;
            }
        }
    }

    public long goldAmt
    {
        get
        {
            if (data.ContainsKey("goldAmt"))
            {
                return (long)(data["goldAmt"]);
            }
            return 0;
        }
        set
        {
            if (data.ContainsKey("goldAmt") == false)
            {
                data.Add("goldAmt", value);
            }
            else
            {
                data["goldAmt"] = value;
            }
        }
    }

    public long goldUse
    {
        get
        {
            if (data.ContainsKey("goldUse"))
            {
                return (long)(data["goldUse"]);
            }
            return 0;
        }
        set
        {
            if (data.ContainsKey("goldUse") == false)
            {
                data.Add("goldUse", value);
            }
            else
            {
                data["goldUse"] = value;
            }
        }
    }

    /// <summary>
    /// playCount counts this session only and starts at 0, while totalPlayCount is seeded from the
    /// server by SetUserInfo; both go up together here.
    /// </summary>
    public void PlayCountIncrement()
    {
        playCount++;
        totalPlayCount++;
    }

    public long playCount
    {
        get
        {
            if (data.ContainsKey("playCount"))
            {
                return (long)(data["playCount"]);
            }
            return 0;
        }
        set
        {
            if (data.ContainsKey("playCount") == false)
            {
                data.Add("playCount", value);
            }
            else
            {
                data["playCount"] = value;
            }
        }
    }

    public long totalPlayCount
    {
        get
        {
            if (data.ContainsKey("totalPlayCount"))
            {
                return (long)(data["totalPlayCount"]);
            }
            return 0;
        }
        set
        {
            if (data.ContainsKey("totalPlayCount") == false)
            {
                data.Add("totalPlayCount", value);
            }
            else
            {
                data["totalPlayCount"] = value;
            }
        }
    }

    public long lobbyInitCount
    {
        get
        {
            if (data.ContainsKey("lobbyInitCount"))
            {
                return (long)(data["lobbyInitCount"]);
            }
            return 0;
        }
        set
        {
            if (data.ContainsKey("lobbyInitCount") == false)
            {
                data.Add("lobbyInitCount", value);
            }
            else
            {
                data["lobbyInitCount"] = value;
            }
        }
    }

    public long myCarHouseEnterCount
    {
        get
        {
            if (data.ContainsKey("myCarHouseEnterCount"))
            {
                return (long)(data["myCarHouseEnterCount"]);
            }
            return 0;
        }
        set
        {
            if (data.ContainsKey("myCarHouseEnterCount") == false)
            {
                data.Add("myCarHouseEnterCount", value);
            }
            else
            {
                data["myCarHouseEnterCount"] = value;
            }
        }
    }

    public long crashCount
    {
        get
        {
            if (data.ContainsKey("crashCount"))
            {
                return (long)(data["crashCount"]);
            }
            return 0;
        }
        set
        {
            if (data.ContainsKey("crashCount") == false)
            {
                data.Add("crashCount", value);
            }
            else
            {
                data["crashCount"] = value;
            }
        }
    }

    public long jumpCount
    {
        get
        {
            if (data.ContainsKey("jumpCount"))
            {
                return (long)(data["jumpCount"]);
            }
            return 0;
        }
        set
        {
            if (data.ContainsKey("jumpCount") == false)
            {
                data.Add("jumpCount", value);
            }
            else
            {
                data["jumpCount"] = value;
            }
        }
    }

    public long item1Use
    {
        get
        {
            if (data.ContainsKey("item1Use"))
            {
                return (long)(data["item1Use"]);
            }
            return 0;
        }
        set
        {
            if (data.ContainsKey("item1Use") == false)
            {
                data.Add("item1Use", value);
            }
            else
            {
                data["item1Use"] = value;
            }
        }
    }

    public long item2Use
    {
        get
        {
            if (data.ContainsKey("item2Use"))
            {
                return (long)(data["item2Use"]);
            }
            return 0;
        }
        set
        {
            if (data.ContainsKey("item2Use") == false)
            {
                data.Add("item2Use", value);
            }
            else
            {
                data["item2Use"] = value;
            }
        }
    }

    public long item3Use
    {
        get
        {
            if (data.ContainsKey("item3Use"))
            {
                return (long)(data["item3Use"]);
            }
            return 0;
        }
        set
        {
            if (data.ContainsKey("item3Use") == false)
            {
                data.Add("item3Use", value);
            }
            else
            {
                data["item3Use"] = value;
            }
        }
    }


    public long item4Use
    {
        get
        {
            if (data.ContainsKey("item4Use"))
            {
                return (long)(data["item4Use"]);
            }
            return 0;
        }
        set
        {
            if (data.ContainsKey("item4Use") == false)
            {
                data.Add("item4Use", value);
            }
            else
            {
                data["item4Use"] = value;
            }
        }
    }


    public long item5Use
    {
        get
        {
            if (data.ContainsKey("item5Use"))
            {
                return (long)(data["item5Use"]);
            }
            return 0;
        }
        set
        {
            if (data.ContainsKey("item5Use") == false)
            {
                data.Add("item5Use", value);
            }
            else
            {
                data["item5Use"] = value;
            }
        }
    }


    public long item6Use
    {
        get
        {
            if (data.ContainsKey("item6Use"))
            {
                return (long)(data["item6Use"]);
            }
            return 0;
        }
        set
        {
            if (data.ContainsKey("item6Use") == false)
            {
                data.Add("item6Use", value);
            }
            else
            {
                data["item6Use"] = value;
            }
        }
    }

    public long item7Use
    {
        get
        {
            if (data.ContainsKey("item7Use"))
            {
                return (long)(data["item7Use"]);
            }
            return 0;
        }
        set
        {
            if (data.ContainsKey("item7Use") == false)
            {
                data.Add("item7Use", value);
            }
            else
            {
                data["item7Use"] = value;
            }
        }
    }

    public long raceValue
    {
        get
        {
            if (data.ContainsKey("raceValue"))
            {
                return (long)(data["raceValue"]);
            }
            return 0;
        }
        set
        {
            if (data.ContainsKey("raceValue") == false)
            {
                data.Add("raceValue", value);
            }
            else
            {
                data["raceValue"] = value;
            }
        }
    }

    public long totalDistance
    {
        get
        {
            if (data.ContainsKey("totalDistance"))
            {
                return (long)(data["totalDistance"]);
            }
            return 0;
        }
        set
        {
            if (data.ContainsKey("totalDistance") == false)
            {
                data.Add("totalDistance", value);
            }
            else
            {
                data["totalDistance"] = value;
            }
        }
    }

    public long totalCombo
    {
        get
        {
            if (data.ContainsKey("totalCombo"))
            {
                return (long)(data["totalCombo"]);
            }
            return 0;
        }
        set
        {
            if (data.ContainsKey("totalCombo") == false)
            {
                data.Add("totalCombo", value);
            }
            else
            {
                data["totalCombo"] = value;
            }
        }
    }

    public long maxSpeedCrashCount
    {
        get
        {
            if (data.ContainsKey("maxSpeedCrashCount"))
            {
                return (long)(data["maxSpeedCrashCount"]);
            }
            return 0;
        }
        set
        {
            if (data.ContainsKey("maxSpeedCrashCount") == false)
            {
                data.Add("maxSpeedCrashCount", value);
            }
            else
            {
                data["maxSpeedCrashCount"] = value;
            }
        }
    }

    public long totalCarDestroyCount
    {
        get
        {
            if (data.ContainsKey("totalCarDestroyCount"))
            {
                return (long)(data["totalCarDestroyCount"]);
            }
            return 0;
        }
        set
        {
            if (data.ContainsKey("totalCarDestroyCount") == false)
            {
                data.Add("totalCarDestroyCount", value);
            }
            else
            {
                data["totalCarDestroyCount"] = value;
            }
        }
    }

    /// <summary>
    /// Takes the updated tire-send count and score from the gift-tire response, overwriting the
    /// values SetUserInfo stored.
    /// </summary>
    public void UpdateGiftTire(HTTP_SendGiftTire serverData)
    {
        dormancyTireSendCnt = serverData.dormancyTireSendCnt;
        dormancyScore = serverData.dormancyScore;
    }

    public long dormancyTireSendCnt
    {
        get
        {
            if (data.ContainsKey("dormancyTireSendCnt"))
            {
                return (long)(data["dormancyTireSendCnt"]);
            }
            return 0;
        }
        set
        {
            if (data.ContainsKey("dormancyTireSendCnt") == false)
            {
                data.Add("dormancyTireSendCnt", value);
            }
            else
            {
                data["dormancyTireSendCnt"] = value;
            }
        }
    }

    /// <summary>
    /// Returns default(T) for a missing key: null for string, false for bool, 0 for numbers.
    /// </summary>
    protected T getDataFromDataHash<T>(string keyname)
    {
        if (data.ContainsKey(keyname))
        {
            // The cast unboxes the stored object, so T has to match the type used when the value
            // was written; reading an int-stored key as long throws InvalidCastException.
            return (T)(data[keyname]);
        }

        return default(T);
    }
    /// <summary>
    /// Adds the key on its first write and replaces the value afterwards, the same pattern the
    /// hand-written setters use.
    /// </summary>
    protected void setDataFromDataHash<T>(string keyname, T value)
    {
        if (data.ContainsKey(keyname) == false)
        {
            data.Add(keyname, value);
        }
        else
        {
            data[keyname] = value;
        }
    }

    /// <summary>
    /// Copies the full user record into the data table and PlayerDataBase, selects the user's
    /// driver and, for a registered login, logs the trophy state; the car and missions are handled
    /// by the two-argument overload.
    /// </summary>
    public void SetUserInfo(HTTP_UserInfo userInfo)
    {
        // The server tire count is cast to int before it is stored in PlayerDataBase.
        tireCount = (int)userInfo.tireCnt;
        myMoney = userInfo.gold;
        myTrophy = userInfo.trophyCnt;
        tireRemainSecs = userInfo.tireRemainSecs;
        maxDistance = userInfo.maxDistance;
        maxPoint = userInfo.maxPoint;
        maxCombo = userInfo.maxCombo;
        maxGold = userInfo.maxGold;
        maxScore = userInfo.maxScore;
        maxSpeed = userInfo.maxSpeed;

        goldAmt = userInfo.goldAmt;
        goldUse = userInfo.goldUse;
        totalPlayCount = userInfo.playCount;
        crashCount = userInfo.crashCount;    
        jumpCount = userInfo.jumpCount;
        item1Use = userInfo.item1Use;
        item2Use = userInfo.item2Use;
        item3Use = userInfo.item3Use;
        item4Use = userInfo.item4Use;
        item5Use = userInfo.item5Use;
        item6Use = userInfo.item6Use;
        item7Use = userInfo.item7Use;

        totalCombo = userInfo.totalCombo;
        totalDistance = userInfo.totalDistance;
        maxSpeedCrashCount = userInfo.maxSpeedCrashCount;
        totalCarDestroyCount = userInfo.totalCarDestroyCount;

        dormancyTireSendCnt = userInfo.dormancyTireCount;
        dormancyScore = userInfo.dormancyScore;
        isDormancyRewardUser = userInfo.isDormancyRewardPopup;

        Debug.Log("======================================================");
        Debug.Log(">>>>>>>>>>>>>>>>>[ UserInfo Log ]<<<<<<<<<<<<<<<<<<<<<");
        Debug.Log("======================================================");
        Debug.Log("DormancyScore        : " + dormancyScore);
        Debug.Log("IsDormancyRewardUser : " + isDormancyRewardUser);
        Debug.Log("======================================================");

        inviteCount = userInfo.friendInviteCnt;
        canPresent = userInfo.canPresent;
        canAgreementPrivacy = userInfo.isProfileDisplayAgreement;
        isGlobalRankRewardFlag = userInfo.isRewardFlag;
        newWeekGlobalRankStart = userInfo.newWeekStart;
        isGlobalRankRewardCompleteFlag = userInfo.isRewardCompleteFlag;
        isGlobalRankExistGroup = userInfo.isExistGroup;
        nickName = userInfo.nickName;
        pictureUrl = userInfo.pictureUrl;


        // The character number is cast to eDriverType without a check; a value outside 0 to 7
        // leaves every driver deselected (see SelectDriver).
        SelectDriver((eDriverType)userInfo.characterNo);

        // Only a cached login response with resistered set triggers this log, which passes the
        // current trophy count as both of its trophy values.
        HTTP_Login login = (HTTP_Login)HTTP_Recv.instance.GetRecvData("HTTP_Login");
        if (login != null && login.resistered)
            Generic_HTTP_Log.TrophyCharge("003", "0", myTrophy, myTrophy);
    }

    /// <summary>
    /// Searches the names of all values 0 to 37. Unnamed values such as 20 print as their digits,
    /// so "mission5" returns mission5 and "20" returns (eMission)20, while an unmatched string
    /// returns Count.
    /// </summary>
    public static eMission GetMissionType(string Type)
    {
        for (int i = 0; i < (int)eMission.Count; i++)
        {
            if ((eMission.none + i).ToString() == Type)
                return eMission.none + i;
        }

        return eMission.Count;
    }

    /// <summary>
    /// Queue of newly completed mission numbers, in the order SetMission found them; PopMission
    /// takes from the front.
    /// </summary>
    public List<int> completeMissionList = new List<int>();
    private bool GetCompleteMission()
    {
        if (completeMissionList.Count > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Removes only the first occurrence; the break is needed because the list was changed inside
    /// the foreach, and another step of the enumeration would throw.
    /// </summary>
    private void RemoveCompelteMission(eMission missionIndex)
    {
        int iIndex = 0;
        foreach (var iMission in completeMissionList)
        {
            if (missionIndex == (eMission)iMission)
            {
                completeMissionList.RemoveAt(iIndex);
                break;
            }
            iIndex++;
        }
    }

    /// <summary>
    /// First in, first out; an empty queue returns Count, which callers must read as "nothing to
    /// show".
    /// </summary>
    public eMission PopMission()
    {
        if (completeMissionList.Count > 0)
        {
            eMission popMission = (eMission)completeMissionList[0];
            completeMissionList.RemoveAt(0);
            return popMission;
        }
        return eMission.Count;
    }

    /// <summary>
    /// Marks each car unlocked by one of the given missions as complete and records every mission
    /// number in hashMission. It returns true if at least one car was not complete before;
    /// checkFirst set to true records completion without queuing anything.
    /// </summary>
    public bool SetMission(int[] m, bool checkFirst = false)
    {
        if (m == null)
        {
            return false;
        }
        bool bIsCompleteMission = false;
        for (int i = 0; i < m.Length; ++i)
        {
            // A mission that unlocks no car is still stored in hashMission below but never counts
            // toward the return value.
            CarDynamicData carData = CarInfoManager.instance.GetCarDataByMission((eMission)m[i]);
            if (carData != null)
            {
                if ((int)carData.missionType == m[i])
                {

                    // Only a change from incomplete to complete counts, so a second call with the
                    // same missions returns false and queues nothing. For example, m = {3, 5} with
                    // mission 3's car already complete queues only 5 and returns true.
                    if (carData.IsComplateMission == false)
                    {
                        bIsCompleteMission = true;
                        if (checkFirst == false)
                        {
                            completeMissionList.Add((int)carData.missionType);
                        }
                    }
                    
                    // The car is set complete on every pass, even when checkFirst blocked the
                    // queue.
                    carData.IsComplateMission = true;
                }
            }
            // Keys are enum names such as "mission5", or the digits for unnamed values; a number
            // already present is not added again.
            if (hashMission.ContainsKey(((eMission)m[i]).ToString()) == false)
            {
                hashMission.Add(((eMission)m[i]).ToString(), m[i]);
                
            }           
        }
        return bIsCompleteMission;
    }

    /// <summary>
    /// Same as the other overload, except that one mission number is left out of the queue. It is
    /// still marked complete and still makes the method return true if it was new.
    /// </summary>
    public bool SetMission(int[] m, int skipMission)
    {
        if (m == null)
        {
            return false;
        }
        bool bIsCompleteMission = false;
        for (int i = 0; i < m.Length; ++i)
        {
            CarDynamicData carData = CarInfoManager.instance.GetCarDataByMission((eMission)m[i]);
            if (carData != null)
            {
                if ((int)carData.missionType == m[i])
                {

                    if (carData.IsComplateMission == false)
                    {
                        bIsCompleteMission = true;
                        if (skipMission != m[i])
                        {
                            completeMissionList.Add((int)carData.missionType);
                        }
                    }

                    carData.IsComplateMission = true;
                }
            }
            if (hashMission.ContainsKey(((eMission)m[i]).ToString()) == false)
            {
                hashMission.Add(((eMission)m[i]).ToString(), m[i]);

            }
        }
        return bIsCompleteMission;
    }

    /// <summary>
    /// Every mission number ever passed to SetMission, keyed by enum name; this class only ever
    /// adds to it.
    /// </summary>
    public Hashtable hashMission = new Hashtable();

    /// <summary>
    /// True once SetMission has seen this mission, even if no car matched it.
    /// </summary>
    public bool GetMission(eMission mission)
    {
        if (hashMission.ContainsKey(mission.ToString()))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Depth-first and recursive, so the whole hierarchy under o, its own object included, ends up
    /// on the named layer.
    /// </summary>
    public static void SetLayer(GameObject o, string name)
    {
        o.layer = LayerMask.NameToLayer(name);
        Transform t = o.transform;
        for (int i = 0; i < t.childCount; i++)
        {
            SetLayer(t.GetChild(i).gameObject, name);
        }
    }

    public string buyId
    {
        get { return _buyId; }
        set { _buyId = value; }
    }
    private string _buyId;

    /// <summary>
    /// The first seven members share their numbers with eItemCode; Gold and Trophy follow on as 8
    /// and 9, and 8 is also eItemCode.TB_BestOil, so casting between the two enums mixes these
    /// members up.
    /// </summary>
    public enum eItemType
    {
        BestOil = (int)eItemCode.BestOil,
        Nos = (int)eItemCode.Nos,
        FrontSensor = (int)eItemCode.FrontSensor,
        ToolBox = (int)eItemCode.ToolBox,
        OneShot = (int)eItemCode.OneShot,
        Emergency = (int)eItemCode.Emergency,
        Turbo = (int)eItemCode.Turbo,
        Gold,
        Trophy,
        MAX_COUNT_ITEM_TYPE,
    }
    /// <summary>
    /// UpdateItemData treats every code from TB_BestOil upward as also granting a ToolBox.
    /// </summary>
    public enum eItemCode
    {
        BestOil = 1,
        Nos = 2,
        FrontSensor = 3,
        ToolBox = 4,
        OneShot = 5,
        Emergency = 6,
        Turbo = 7,

        TB_BestOil = 8,
        TB_Nos = 9,
        TB_Magnet = 10,
        TB_DoubleGold = 11,
        TB_Emergency = 12,
        MAX_COUNT_ITEM_CODE,

    }

    [System.Serializable]
    public class RankData
    {
        public eCarClassType carClass;
        public bool canPresent;
        public bool sentPresent;
        public int carNo;
        public int rank;
        public int score;
        public string gameMode;
        public long accountSeq;
        public string userId;
        public string grade;
        public string nickname;
        public string imageUrl;

        public bool isMe;
        public bool boastReject;
        public bool currentBoastReject;
        public bool messagageBlock;
        public bool versusAble;
        public bool versusIng;
        public bool isDormancy;
        public int dormancyCount;
        public GlobalRankingDefine.eClassType eGlobalRankClass;
        public bool isDummy;

        /// <summary>
        /// Copies every field of srcData into this object, rank and score included; callers change
        /// score afterwards when they need a different one.
        /// </summary>
        public void CloneSelf(RankData srcData)
        {
            carClass = srcData.carClass;
            canPresent = srcData.canPresent;
            sentPresent = srcData.sentPresent;
            carNo = srcData.carNo;
            rank = srcData.rank;
            score = srcData.score;
            gameMode = srcData.gameMode;
            accountSeq = srcData.accountSeq;
            userId = srcData.userId;
            grade = srcData.grade;
            nickname = srcData.nickname;
            imageUrl = srcData.imageUrl;
            isMe = srcData.isMe;
            boastReject = srcData.boastReject;
            currentBoastReject = srcData.currentBoastReject;
            messagageBlock = srcData.messagageBlock;
            versusAble = srcData.versusAble;
            versusIng = srcData.versusIng;
            isDormancy = srcData.isDormancy;
            dormancyCount = srcData.dormancyCount;
            eGlobalRankClass = srcData.eGlobalRankClass;
            isDummy = srcData.isDummy;
        }
    }

    /// <summary>
    /// One versus match as the server reports it: the player's own results next to the opponent's,
    /// plus the opponent's Total rank entry.
    /// </summary>
    public class VersusData
    {
        public long matchNo;

        public string gameMode;
        public long score;
        public long gold;
        public long chacha;
        public long carDestroy;
        public long distance;

        public long versusAccountSeq;
        public long versusScore;
        public long versusGold;
        public long versusChacha;
        public long versusCarDestroy;
        public long versusDistance;

        public string matchResult;
        public string updateDate;

        /// <summary>
        /// Set by SetVersusData from the Total ranking; a match without a rank entry is not kept in
        /// versusList.
        /// </summary>
        public RankData rankData = null;

    }

    /// <summary>
    /// enable starts as true for every new invite.
    /// </summary>
    public class InviteData
    {
        bool _enable = true;
        public string userId;
        public string inviteDate;
        public bool enable
        {
            get { return _enable; }
            set { _enable = value; }
        }
    }

    /// <summary>
    /// Drive, Hurdle and Total are 0, 1 and 2, and Max (3) is the length of the rank list array.
    /// </summary>
    public enum eRankType
    {
        None = -1,
        Drive,
        Hurdle,
        Total,
        Max
    }

    /// <summary>
    /// Values from Max upward are logged and return null instead of indexing past the array.
    /// </summary>
    public List<RankData> GetRankDataList(eRankType eType)
    {
        if ((int)eRankType.Max <= (int)eType)
        {
            Debug.Log("CRSystem::GetRankData is OverFlow In Array");
            return null;
        }

        return m_RankDataList[(int)eType];
    }

    /// <summary>
    /// Normal plays use the Drive list and Hard plays use the Hurdle list; any other level,
    /// StoryMode included, returns null.
    /// </summary>
    public List<RankData> GetRankDataList(ePlayLevel eLevel)
    {
        if(eLevel == ePlayLevel.Normal)
        {
            return m_RankDataList[(int)eRankType.Drive];
        }
        else if(eLevel == ePlayLevel.Hard)
        {
            return m_RankDataList[(int)eRankType.Hurdle];
        }
        return null;
    }

    /// <summary>
    /// Picks the list by currentRankType, which is Drive unless it has been changed.
    /// </summary>
    public List<RankData> GetCurrentRankDataList()
    {
        return m_RankDataList[(int)currentRankType];
    }

    public List<RankData> GetPrevRankDataList()
    {
        return m_PrevRankDataList;
    }

	 /// <summary>
	 /// The entry with isMe set is the local player, as marked by SetDefaultRankData; null until
	 /// the ranking has been loaded.
	 /// </summary>
	 public RankData GetMyInfo(eRankType eType)
	 {
		 foreach (var RankData in m_RankDataList[(int)eType])
		 {
			 if (RankData.isMe)
			 {
				 return RankData;
			 }
		 }
		 return null;
	 }

    /// <summary>
    /// Adds the player's stored score from the other mode to the score just played: Hard with 1200
    /// plus a Drive score of 800 gives 2000, and Normal with 500 plus a Hurdle score of 300 gives
    /// 800. Any other level returns the score unchanged.
    /// </summary>
    public int GetTotalScore(int iCurrentScore)
    {
        int iRtnScore = iCurrentScore;
        if(playLevel == ePlayLevel.Hard)
        {
            RankData Drive = CRSystem.instance.GetMyInfo(CRSystem.eRankType.Drive);
            if (Drive != null)
                iRtnScore += Drive.score;
        }
        else if(playLevel == ePlayLevel.Normal)
        {
            RankData Hurdle = CRSystem.instance.GetMyInfo(CRSystem.eRankType.Hurdle);
            if (Hurdle != null)
                iRtnScore += Hurdle.score;
        }

        return iRtnScore;
    }

    /// <summary>
    /// Uses the level-to-list mapping of GetRankDataList, so Normal searches Drive and Hard
    /// searches Hurdle.
    /// </summary>
    public RankData GetMyInfo(ePlayLevel eLevel)
    {
        List<RankData> rankDataList = GetRankDataList(eLevel);

        foreach (var RankData in rankDataList)
        {
            if (RankData.isMe)
            {
                return RankData;
            }
        }
        return null;
    }

    /// <summary>
    /// Search by account number; the first hit wins, and AddRankData relies on this to keep each
    /// account at most once per list.
    /// </summary>
    public RankData GetRankInfo(eRankType eType, long account_seq)
    {
        foreach (var RankData in m_RankDataList[(int)eType])
        {
            if (RankData.accountSeq == account_seq)
            {
                return RankData;
            }
        }
        return null;
    }

    public RankData GetRankInfo(ePlayLevel eLevel, long account_seq)
    {
        List<RankData> rankDataList = GetRankDataList(eLevel);

        foreach (var RankData in rankDataList)
        {
            if (RankData.accountSeq == account_seq)
            {
                return RankData;
            }
        }
        return null;
    }

    /// <summary>
    /// Adds data only if no entry for its account exists, so the first entry for an account wins
    /// and later ones are dropped.
    /// </summary>
    public void AddRankData(eRankType eType, RankData data)
    {
        RankData RankInfo = GetRankInfo(eType, data.accountSeq);
        if (RankInfo == null)
        {
            m_RankDataList[(int)eType].Add(data);
        }
    }

	 /// <summary>
	 /// Returns the first other player whose score is strictly lower, in list order. On a list
	 /// sorted by SortRank with scores 900 (me), 700 and 400, a score of 500 returns the 400 entry,
	 /// and a score equal to 700 does not count as beating it.
	 /// </summary>
	 public RankData GetCompareRank(eRankType eType, long score)
	 {
		 foreach (var RankData in m_RankDataList[(int)eType])
		 {
			 if (RankData.isMe)
			 {
				 continue;
			 }

			 if (RankData.score < score)
			 {
				 return RankData;
			 }
		 }
		 return null;
	 }

    /// <summary>
    /// Same search on the list the play level maps to.
    /// </summary>
    public RankData GetCompareRank(ePlayLevel eLevel, long score)
	 {
        List<RankData> rankDataList = GetRankDataList(eLevel);

        foreach (var RankData in rankDataList)
		 {
			 if (RankData.isMe)
			 {
				 continue;
			 }

			 if (RankData.score < score)
			 {
				 return RankData;
			 }
		 }
		 return null;
	 }

    public void SortRank(eRankType eType )
    {
        SortRank(m_RankDataList[(int)eType]);
    }

    public void SortRank(ePlayLevel eLevel)
    {
        List<RankData> rankDataList = null;

        rankDataList = GetRankDataList(eLevel);
       
        SortRank(rankDataList);
    }

    /// <summary>
    /// Sorts by descending score and renumbers ranks from 1 with no shared places, so scores 300,
    /// 900 and 500 become ranks 3, 1 and 2. The order among equal scores is not defined, since
    /// List.Sort is unstable.
    /// </summary>
    public void SortRank(List<RankData> rankDataList)
    {
        rankDataList.Sort(delegate (RankData x, RankData y)
        {
            return x.score.CompareTo(y.score);
        }
        );

        // Sort gives ascending order, so reversing yields highest score first.
        rankDataList.Reverse();

        int rank = 1;
	    foreach (var RankData in rankDataList)
	    {
		
		    RankData.rank = rank;
		    rank++;
	    }
    }

    public eRankType currentRankType
    {
        get { return m_eCurrentRankType; }
        set { m_eCurrentRankType = value; }
    }

    #region ModuleDevelop

    /// <summary>
    /// Called only from the constructor; it replaces each slot with a new empty list.
    /// </summary>
    private void InitRankDataAll()
    {
        for (int i = 0; i < (int)eRankType.Max; i++ )
            m_RankDataList[i] = new List<RankData>();
    }

    /// <summary>
    /// Empties the lists but keeps the same list objects, so references held by callers still see
    /// the refilled data.
    /// </summary>
    public void ClearRankDataAll()
    {
        for (int i = 0; i < (int)eRankType.Max; i++)
            m_RankDataList[i].Clear();
    }

    /// <summary>
    /// Appends ten sample entries with scores 0 to 900 and account numbers 0, 2, up to 18 without
    /// clearing first, so a second call leaves twenty. The entry marked as me has score 0 and sorts
    /// last with rank 10.
    /// </summary>
    public void MakeEditorModePrevRankDataList()
    {
        for (int i = 0; i < 10; i++)
        {
            RankData rankData = new RankData();
            rankData.carClass = eCarClassType.S;
            rankData.carNo = 0;
            rankData.score = i * 100;
            rankData.gameMode = "001";
            rankData.accountSeq = i * 2;
            rankData.userId = i.ToString();
            rankData.nickname = i.ToString();
            rankData.isMe = i == 0 ? true : false;

            m_PrevRankDataList.Add(rankData);
        }

        SortRank(m_PrevRankDataList);
    }

    /// <summary>
    /// Rebuilds last week's list from the cached previous-rank response: each account gets a single
    /// entry whose score is the sum of its two mode scores and whose other fields come from its
    /// better mode. A missing response leaves the current list untouched.
    /// </summary>
    public void SetPrevRankData()
    {
        HTTP_PrevRank serverData = (HTTP_PrevRank)HTTP_Recv.instance.GetRecvData("HTTP_PrevRank");
        if (serverData == null)
        {
            Debug.Log("LastWeek Debuging  : PrevRankData Null");
            return;
        }

        m_PrevRankDataList.Clear();

        // Keys are boxed long account numbers, which compare by value, so entries for one account
        // meet under one key; only the first entry per account and mode is kept.
        Hashtable HurdleData = new Hashtable();
        Hashtable DriveData = new Hashtable();
        Hashtable TotalData = new Hashtable();

        for (int i = 0; i < serverData.friendsCount; ++i)
        {
            var friendInfo = serverData.GetFriendInfo(i);
            if(friendInfo.gameMode == "001")
            {
                if(HurdleData.ContainsKey(friendInfo.accountSeq) == false)
                {
                    RankData RankData = new RankData();
                    SetDefaultRankData(RankData,friendInfo);
                    HurdleData.Add(friendInfo.accountSeq, RankData);
                }
            }
            else if (friendInfo.gameMode == "002")
            {
                if (DriveData.ContainsKey(friendInfo.accountSeq) == false)
                {
                    RankData RankData = new RankData();
                    SetDefaultRankData(RankData, friendInfo);
                    DriveData.Add(friendInfo.accountSeq, RankData);
                }
            }

            // Holds only the account number for now; the loop below fills it from the per-mode
            // entries.
            if (TotalData.ContainsKey(friendInfo.accountSeq) == false)
            {
                RankData RankData = new RankData();
                RankData.accountSeq = friendInfo.accountSeq;
                TotalData.Add(friendInfo.accountSeq, RankData);
            }
        }

        foreach (DictionaryEntry dic in TotalData)
        {
            RankData findRankData = dic.Value as RankData;
            RankData Hurdle = null;
            if (HurdleData.ContainsKey(findRankData.accountSeq))
            {
                Hurdle = HurdleData[findRankData.accountSeq] as RankData;
            }
            RankData Drive = null;
            if (DriveData.ContainsKey(findRankData.accountSeq))
            {
                Drive = DriveData[findRankData.accountSeq] as RankData;
            }

            // The Hurdle entry is the primary source when present; otherwise the Drive entry takes
            // its place and there is no second score to add.
            RankData bestDataSrc = Hurdle;
            RankData DataSrc = Drive;

            if (bestDataSrc == null)
            {
                bestDataSrc = Drive;
                DataSrc = null;
            }

            // The fields shown come from whichever mode scored higher, with Hurdle kept on a tie.
            // Hurdle 300 and Drive 500 take Drive's fields with a total of 800; Drive alone at 400
            // gives 400.
            RankData BestScoreData = bestDataSrc;
            int iTotalScore = bestDataSrc.score;
            if (DataSrc != null)
            {
                iTotalScore += DataSrc.score;
                if (bestDataSrc.score < DataSrc.score)
                {
                    BestScoreData = DataSrc;
                }
            }

            // CloneSelf overwrites score with the source's value, so the combined score must be
            // set after it.
            findRankData.CloneSelf(BestScoreData);
            findRankData.score = iTotalScore;
            m_PrevRankDataList.Add(findRankData);
        }
        Debug.Log("LastWeek Debuging  : SetPrevRankData step 3");
        SortRank(m_PrevRankDataList);
        Debug.Log("LastWeek Debuging  : SetPrevRankData step 4");
        HurdleData = null;
        DriveData = null;
        TotalData = null;
    }
	 /// <summary>
	 /// Rebuilds all three rankings from the cached rank response, fills each account's missing
	 /// mode with a zero-score copy, sums Total, adds dummy users when enabled and sorts
	 /// everything. A missing response returns before anything is cleared.
	 /// </summary>
	 public void SetRankData()
	 {        
         HTTP_GetRank serverData = (HTTP_GetRank)HTTP_Recv.instance.GetRecvData("HTTP_GetRank");
         if (serverData == null)
         {
             return;
         }


         // Clearing here drops entries that are no longer in the response; the versusList must
         // already be current, since each entry's versusIng flag is read from it.
         ClearRankDataAll();
         for (int i = 0; i < serverData.friendsCount; ++i)
         {
             var friendInfo = serverData.GetFriendInfo(i);
             // Entries with game mode "001" go into the Drive list and "002" into Hurdle; any
             // other code only gets a Total entry.
             if (friendInfo.gameMode == "001")
             {
                 SetRankData(eRankType.Drive, friendInfo);
             }
             else if (friendInfo.gameMode == "002")
             {
                 SetRankData(eRankType.Hurdle, friendInfo);
             }

             // The Total entry copies the first entry seen for the account, score included;
             // UpdateTotalData replaces that score later with the sum.
             RankData findRankData = GetRankInfo(eRankType.Total, friendInfo.accountSeq);
             if (findRankData == null)
             {
                 SetRankData(eRankType.Total, friendInfo);
             }
         }

         // Makes each account present in both mode lists. The Total car shows the car of the
         // higher-scoring mode (Hurdle on a tie), and a missing mode gets a copy of the other
         // entry with score 0.
         List<RankData> totalList = GetRankDataList(eRankType.Total);
         foreach(var RankData in totalList)
         {
             RankData Drive = GetRankInfo(eRankType.Drive, RankData.accountSeq);
             RankData Hurdle = GetRankInfo(eRankType.Hurdle, RankData.accountSeq);

             if (Drive != null && Hurdle != null)
             {
                 RankData.carNo = Drive.score > Hurdle.score ? Drive.carNo : Hurdle.carNo;
                 RankData.carClass = Drive.score > Hurdle.score ? Drive.carClass : Hurdle.carClass;
             }
             else if (Drive == null && Hurdle != null)
             {
                 // The copy reuses the other mode's fields so the player still shows a name, image
                 // and car on the list where they have no score.
                 Drive = new RankData();
                 Drive.CloneSelf(Hurdle);
                 Drive.score = 0;
                 AddRankData(eRankType.Drive, Drive);
             }
             else if (Drive != null && Hurdle == null)
             {
                 Hurdle = new RankData();
                 Hurdle.CloneSelf(Drive);
                 Hurdle.score = 0;
                 AddRankData(eRankType.Hurdle, Hurdle);
             }
         }

         // Runs after the fill-in so both scores exist for any account that has either, and the
         // sum covers both modes.
         UpdateTotalData();
         
         // Dummy entries go in after the totals are computed, so their Total scores come as given
         // and are not summed here; any whose account number is already listed is skipped by
         // AddRankData.
         if (ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.DummyUserList) == true)
         {
             List<EventDummyUserData> dummyContainer = EventDataBase.instance.eventDummyUserDataBase.GetContainer();

             foreach (EventDummyUserData dummyData in dummyContainer)
             {
                 AddRankData(CRSystem.eRankType.Drive, dummyData.driveData); 
                 AddRankData(CRSystem.eRankType.Hurdle, dummyData.hurdleData);
                 AddRankData(CRSystem.eRankType.Total, dummyData.totalData);

                 Debug.Log("Dummy User Total Score : " + dummyData.totalData.score);
             }
         }
         // Sorting last gives every list, dummy entries included, fresh ranks from 1.
         SortRankAll();
     }

    public void SortRankAll()
    {
        SortRank(eRankType.Total);
        SortRank(eRankType.Drive);
        SortRank(eRankType.Hurdle);
    }

    /// <summary>
    /// Copies one server rank row into a RankData and adds display data: the player's own row is
    /// named with the localized "Me" text and their own profile image, and other rows take name,
    /// image and message block from the social friend list when the user id is found there.
    /// </summary>
    public void SetDefaultRankData(RankData data,HTTP_GetRank.FriendInfo info)
    {

        data.accountSeq = info.accountSeq;
        data.canPresent = info.canPresent;
        data.sentPresent = info.sentPresent;
        data.boastReject = info.boastReject;
        data.currentBoastReject = data.boastReject;
        data.score = info.score;
        data.carNo = info.carNo;
        data.carClass = CRSystem.GetClassType(info.carClass);
        data.versusAble = info.matchRejectFlag;
        data.grade = info.grade;
        data.userId = info.userId;
        data.isDormancy = info.isDormancy;
        data.gameMode = info.gameMode;
        // The server's class number counts from 1 while the enum counts from 0, so ladder class 1
        // maps to enum value 0.
        data.eGlobalRankClass = (GlobalRankingDefine.eClassType)(info.ladderClassNo - 1);

        SocialPlatformData.SocialPlatformUserData myUserData = SocialPlatformDataBase.instance.userData;

        // Identity is decided by comparing the row's user id with the local user's game server id.
        if (data.userId == myUserData.gameServerUserID)
        {
            data.isMe = true;
            data.nickname = Localization.instance.Get("Me");
            data.imageUrl = myUserData.profileImageUrl;
            data.messagageBlock = false;
            instance.boastRejection = data.boastReject;
        }
        else
        {
            data.isMe = false;

            // With no matching friend, nickname, image and message block keep whatever the object
            // already held: null on a new entry, old values on a reused one.
            SocialPlatformData.SocialPlatformFriendData matchData = SocialPlatformDataBase.instance.friendDataList.GetAppFriendDataForGameServerID(data.userId);
            if (matchData != null)
            {
                data.messagageBlock = matchData.isMessageBlocked;
                data.nickname = matchData.nickName;
                data.imageUrl = matchData.profileImageUrl;
            }
        }
    }

	/// <summary>
	/// Adds or refreshes one account's entry in the given list and sets versusIng from whether
	/// versusList has a match against that account.
	/// </summary>
	public void SetRankData(eRankType eRankType, HTTP_GetRank.FriendInfo info)
	{
		// An existing entry is updated in place, so AddRankData below finds it and adds nothing; a
		// new one is appended.
		RankData data = GetRankInfo(eRankType, info.accountSeq);
		if (data == null)
		{
			data = new RankData();
		}
		SetDefaultRankData(data, info);

        // Looks up by opponent account number, so any stored match against this player sets the
        // flag.
        VersusData versusData = GetAccountSeqVersusData(data.accountSeq);
        if (versusData != null)
        {
            data.versusIng = true;
        }
        else
        {
            data.versusIng = false;
        }
		AddRankData(eRankType, data);
	}

	/// <summary>
	/// Sets each Total score to the account's Drive score plus its Hurdle score; Drive 600 and
	/// Hurdle 250 give 850.
	/// </summary>
	public void UpdateTotalData()
    {
        foreach(var RankData in m_RankDataList[(int)eRankType.Total])
        {
            int iScore = 0;

            RankData Drive = GetRankInfo(eRankType.Drive, RankData.accountSeq);
            if(Drive != null)
            {
                iScore = Drive.score;
            }

            // The sum is written only when a Hurdle entry exists; after SetRankData's fill-in that
            // covers every account with either mode, and an account with neither keeps the score
            // copied into Total.
            RankData Hurdle = GetRankInfo(eRankType.Hurdle, RankData.accountSeq);
            if(Hurdle != null)
            {
                iScore += Hurdle.score;
                RankData.score = iScore;
            }
        }
    }

    #region VersusData
	/// <summary>
	/// A match number that is not yet stored is appended; when one is already stored, the list and
	/// its existing entry stay as they are.
	/// </summary>
	public void AddVersusData(VersusData data)
	{
		VersusData findData = GetMatchVersusData(data.matchNo);
		if (findData != null)
		{
			findData = data;
		}
		else
		{
			versusList.Add(data);
		}
	}

    #endregion

    #endregion

    public delegate void EventHandle_ParamLong(long value);

    /// <summary>
    /// Versus matches as loaded by SetVersusData; looked up by match number or opponent account.
    /// </summary>
    public List<VersusData> versusList = new List<VersusData>();

    /// <summary>
    /// Driver_1 to Driver_8 are the indices 0 to 7 of the driver array; MAX_COUNT_DIRVER (8) gives
    /// the array length and also marks a slot that has no type yet.
    /// </summary>
    public enum eDriverType
    {
        Driver_1 = 0,
        Driver_2,
        Driver_3,
        Driver_4,
        Driver_5,
        Driver_6,
        Driver_7,
        Driver_8,
        MAX_COUNT_DIRVER,
    }

    public enum eMode
    {
        Lobby,
        Game,
    }

    /// <summary>
    /// Only Normal and Hard map to a rank list; StoryMode and None have none.
    /// </summary>
    public enum ePlayLevel
    {
        None = -1,
        Normal,
        Hard,
        StoryMode,
    }

    public enum ePlayMode
    {
        NormalPlay,
        VersusPlay,
    }

    /// <summary>
    /// MAX_COUNT_CLASS serves as the "unknown class" result of GetClassType.
    /// </summary>
    public enum eCarClassType
    {
        R,
        S,
        A,
        B,
        C,
        MAX_COUNT_CLASS,
    }
    /// <summary>
    /// The numbering has gaps: 20 to 31 and 33 to 36 have no names, and Count (38) is both the loop
    /// bound of GetMissionType and the "none left" result of PopMission.
    /// </summary>
    public enum eMission
    {
        none = 0, 
        mission1 = 1,
        mission2 = 2,
        mission3 = 3,
        mission4 = 4,
        mission5 = 5,
        mission6 = 6,
        mission7 = 7,
        mission8 = 8,
        mission9 = 9,
        mission10 = 10,
        mission11 = 11,
        mission12 = 12,
        mission13 = 13,
        mission14 = 14,
        mission15 = 15,
        mission16 = 16,
        mission17 = 17,
        mission18 = 18,
        mission19 = 19,
        mission32 = 32,
        mission37 = 37,
        Count = 38,
    }

    /// <summary>
    /// None is both the loop bound and the "not found" result of GetStrToCostType.
    /// </summary>
    public enum eCostType
    {
        Gold,
        Trophy,
        None,
    }

    /// <summary>
    /// The server numbers these from 1 (see GetTurningTypeToServer); MaxCount is the "not found"
    /// result of GetTurningType.
    /// </summary>
    public enum eTurningType
    {
        Accel,
        Speed,
        Oil,
        MaxCount
    }

    public enum eDormancyRewardType
    {
        Car,
        Gold,
        MaxCount,
    }
}
