/*
 * Drives a vertically scrolling NGUI list of rankings, gifts, friend invites, boast targets and
 * versus matches, recycling a pool of at most maxRankUnitCount (20) row objects. Each public
 * Create method sets the list type and places the viewport through InitLayout. It then destroys
 * the previous rows through RemoveAllUnitList, builds rows for the first items and, in most cases,
 * sets the panel's start and end positions, clip window and scroll bar. Process, reached from
 * Update through the phase table, turns the panel's y offset into a top data row and moves rows
 * that left one end to the other end, rebinding them to data 20 rows away. OnDragFinished springs
 * the panel back inside its bounds, and a coroutine downloads missing profile pictures, guarded by
 * one flag per pool.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class RankManager : PhaseComponent
{
    /// <summary>
    /// Selects the data source, layout and recycling rules; InitLayout, Process and OnDragFinished
    /// all switch on it.
    /// </summary>
    public enum eType
    {
        Rank,
        LastWeekRank,
        Gift, 
        Invite,
        Boast,
        Driver,
        Versus,
        VersusList,
        Please,
    };

    /// <summary>
    /// One received gift, copied out of the server response by CreateGift, plus the sender nickname
    /// resolved there; GiftUnit rows are bound to these.
    /// </summary>
    public class GiftData
    {
        public long presentSeq;
        public long accountSeq;
        public long presentQty;
        public string recvDate;
        public string nickName;
        public string presentType;
    }

    /// <summary>
    /// Panel on this object whose clipRange the Create methods set to a window at most
    /// minRankUnitCount rows tall.
    /// </summary>
    private UIPanel panel;

    /// <summary>
    /// Height of one row in local units: rows sit at -(index * imageSize), and Process divides the
    /// panel offset by it to find the top data row.
    /// </summary>
    private float imageSize = 117;//팬이 터졌지 imageSize만큼 스크롤 값으로 인식
    public Camera cam;
    public ViewPortCar viewPortCar;
    private Gift _giftComponent;

    /// <summary>
    /// Row prefabs; Awake loads a default from Resources for any left unassigned. Boast and versus
    /// rows use their own prefabs, loaded on each creation.
    /// </summary>
    public GameObject rankUnitPrefab        = null;
    public GameObject giftUnitPrefab        = null;
    public GameObject invitePrefab          = null;

    /// <summary>
    /// Viewport object that InitLayout moves, along with its ViewTopEdge and ViewBottomEdge
    /// children; when null, InitLayout does nothing and heightPos keeps its last value.
    /// </summary>
    public GameObject viewPortPostion       = null;

    /// <summary>
    /// Row pools; only the pool matching the current type is filled. While rows are only recycled,
    /// slot k holds a data index equal to k modulo maxRankUnitCount.
    /// </summary>
    private List<RankUnit> rankUnitList     = new List<RankUnit>();
    private List<GiftUnit> giftUnitList     = new List<GiftUnit>();
    private List<InviteUnit> inviteList     = new List<InviteUnit>();
    /// <summary>
    /// Copy of the platform's non-app friend list taken by CreateInvite; it sizes the invite rows,
    /// bounds and scroll bar.
    /// </summary>
    private List<SocialPlatformData.SocialPlatformNoneAppFriendData> noappFriendList = 
        new List<SocialPlatformData.SocialPlatformNoneAppFriendData>();

    /// <summary>
    /// Players after the local player in the Total ranking, filled by CreateBoastList and read by
    /// Process and OnDragFinished.
    /// </summary>
    private List<CRSystem.RankData> boastRank = new List<CRSystem.RankData>();
    /// <summary>
    /// Panel y bounds for OnDragFinished: a drag ending below startPositionY or above endPositionY
    /// springs back to that bound.
    /// </summary>
    private float startPositionY            = 0.0f;
    private float endPositionY              = 0.0f;

    public Gift giftComponent
    {
        get{ return _giftComponent; }
        set{ _giftComponent = value; }
    }

    private MainMenu _mainMenu;
    public MainMenu mainMenu
    {
        get{ return _mainMenu; }
        set{ _mainMenu = value; }
    }

    /// <summary>
    /// Data behind the gift rows; it can hold more entries than giftUnitList, whose rows are
    /// rebound as the list scrolls.
    /// </summary>
    public List<GiftData> giftDataList = new List<GiftData>();

    public int giftCount
    {
        get{ return giftDataList.Count;}
    }

    /// <summary>
    /// Returns 0 for an index at or past the end; a negative index reaches the list indexer and
    /// throws.
    /// </summary>
    public long presentSeq(int index)
    {
        if( index < giftDataList.Count)
            return giftDataList[index].presentSeq;
  
        return 0;
    }

    public int dataIndex                    = 0;          // 리스트의 시작 데이터 번호
    /// <summary>
    /// First data row currently held by the pool; Process keeps it five rows above dataIndex, and
    /// RemoveAllUnitList resets it to 0.
    /// </summary>
    public int startIndex                   = 0;

    /// <summary>
    /// Scroll bar written by Process and the Create methods; its foreground flashes to half alpha
    /// on a change and then fades.
    /// </summary>
    public UIScrollBar scrollBar            = null;

    /// <summary>
    /// Last scroll value seen by Process, used to detect movement for the flash.
    /// </summary>
    private float prevScrollBarValue        = 0.0f;

    /// <summary>
    /// Cached transform of the dragged panel; its local y is the scroll offset.
    /// </summary>
    private Transform mTrans                = null;

    protected eType _type                   = eType.Boast;
    public eType type 
    {
        get{ return _type;}
        set{ _type = value;}
    }

    /// <summary>
    /// Pool size and the distance, in rows, a recycled row jumps. Once a list exceeds it, the
    /// recycling code expects the pool to hold exactly this many rows.
    /// </summary>
    private int maxRankUnitCount			    = 20;

    /// <summary>
    /// Rows visible in the clip window; parts of the scroll math write 5 and 15 (maxRankUnitCount -
    /// 5) as literals.
    /// </summary>
    private int minRankUnitCount			    = 5;

    /// <summary>
    /// Set while a LoadProfileImage pass runs, so callers do not start a second pass over the same
    /// pool.
    /// </summary>
    private bool isLoadingRankProfileImage  = false;
    private bool isLoadingInviteProfileImage = false;

    /// <summary>
    /// When true, rank rows other than the player's own show their present state;
    /// ProcessRankDataList reads it when rebinding recycled rows.
    /// </summary>
    public bool isTogglePresent             = false;
    /// <summary>
    /// Set by SetPleaseMode and never cleared here; it makes ProcessRankDataList bind recycled rows
    /// as PleasePresent.
    /// </summary>
    public bool isPleaseMode                = false;

    /// <summary>
    /// Collider that Awake disables and SetPleaseMode enables.
    /// </summary>
    public BoxCollider rankCollider         = null;

    /// <summary>
    /// Caches components, fills missing prefabs and hooks the drag-end callback before any Create
    /// call. startPositionY starts at the panel's scene y until a Create method replaces it.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        panel = GetComponent<UIPanel>();

        mTrans = transform;

        if (rankUnitPrefab == null)
        {
            rankUnitPrefab = Resources.Load("UI/Prefabs/RankUnit") as GameObject;
        }

        if (giftUnitPrefab == null)
        {
            giftUnitPrefab = Resources.Load("UI/Prefabs/GiftUnit") as GameObject;
        }

        if(invitePrefab == null)
        {
            invitePrefab = Resources.Load("UI/Prefabs/InviteUnit") as GameObject;
        }

        // Needs a UIDraggablePanel on the same object; OnDragFinished does the bounds spring-back.
        GetComponent<UIDraggablePanel>().onDragFinished = OnDragFinished;
        startPositionY  = transform.localPosition.y;

        if (rankCollider != null)
        {
            rankCollider.enabled = false;
        }
    }

    private void Start()
    {
    }

    /// <summary>
    /// Rebinds every existing rank row for present or gift display. The player's own row is always
    /// put back into gift state, whatever flag is. Rows recycled later take their mode from
    /// isTogglePresent in ProcessRankDataList.
    /// </summary>
    public void SetPresentMode(bool flag)
    {
        isTogglePresent = flag;

        foreach( RankUnit unit in rankUnitList)
        {
            if( unit.isMe == true)
            {
                unit.presentMode = false;
                unit.SetGift();
                continue;
            }

            unit.presentMode = flag;

            if( flag == true)
            {
                unit.SetPresent();
            }
            else
            {
                unit.SetGift();
            }
        }
    }

    /// <summary>
    /// Panel y at which row 0 sits at the top of the clip window. InitLayout sets it per type; the
    /// Create methods use it as the start position, and Process subtracts it from the panel y.
    /// </summary>
    private float heightPos = 234.5f;
    /// <summary>
    /// Places the viewport and its edge markers for the current type and picks heightPos; it must
    /// run before a Create method reads heightPos. Please also moves the camera to y -38.
    /// </summary>
    protected void InitLayout()
    {
        if (viewPortPostion == null)
            return;

        switch( type)
        {
            case eType.Rank:
            case eType.Versus:
            {
                heightPos = 230.5f;
                viewPortPostion.transform.localPosition             = new Vector3(0.0f, 0.0f, 0.0f);
                viewPortPostion.transform.Find("ViewTopEdge").localPosition       = new Vector3(-625.25f, 172.0f, 0.0f);
                viewPortPostion.transform.Find("ViewBottomEdge").localPosition    = new Vector3(80.75f, -340.0f, 0.0f);
            }
            break;

            case eType.Please:
            {
                heightPos = 230.5f;
                viewPortPostion.transform.localPosition             = new Vector3(294.0f, 20.0f, 0.0f);
                viewPortPostion.transform.Find("ViewTopEdge").localPosition       = new Vector3(-625.25f, 225.0f, 0.0f);
                viewPortPostion.transform.Find("ViewBottomEdge").localPosition    = new Vector3(80.75f, -340.0f, 0.0f);
                cam.transform.localPosition = new Vector3(cam.transform.localPosition.x, -38, cam.transform.localPosition.z);
            }
            break;

            case eType.LastWeekRank:
            case eType.Boast:
            {
                heightPos = 230.5f;
                viewPortPostion.transform.localPosition             = new Vector3(275.0f, 0.0f, 0.0f);
                viewPortPostion.transform.Find("ViewTopEdge").localPosition       = new Vector3(-625.25f, 250.5f, 0.0f);
                viewPortPostion.transform.Find("ViewBottomEdge").localPosition    = new Vector3(80.75f, -340.0f, 0.0f);
            }
            break;

            case eType.Gift:
            case eType.Invite:
            case eType.Driver:
            case eType.VersusList:
            {
                heightPos = 260.0f;
                viewPortPostion.transform.localPosition             = new Vector3(0.0f, 0.0f, 0.0f);
                viewPortPostion.transform.Find("ViewTopEdge").localPosition       = new Vector3(-625.25f, 230.0f, 0.0f);
                viewPortPostion.transform.Find("ViewBottomEdge").localPosition    = new Vector3(80.75f, -340.0f, 0.0f);
            }
            break;
        }
    }

    /// <summary>
    /// Applies another type's layout without changing type. heightPos, the viewport and, for
    /// Please, the camera keep rankType's layout after the call.
    /// </summary>
    public void TestInitLayout(eType rankType)
    {
        eType saveType = type;
        type = rankType;

        InitLayout();

        type = saveType;
    }

    /// <summary>
    /// Rebuilds the list as a Please list and turns on the please button on every row except the
    /// player's own. Requires rankCollider to be assigned.
    /// </summary>
    public void SetPleaseMode()
    {
        isPleaseMode = true;
        rankCollider.enabled = true;

        // 선물보내기용 리스트
        CreatePleaseGiftList();

        // Covers only the rows that exist at this point, at most maxRankUnitCount.
        foreach( RankUnit unit in rankUnitList)
        {
            if( unit.isMe == true)
                continue;

            unit.SetPleaseButton(true);
        }
    }

	/// <summary>
	/// Walks a pool one picture at a time. Each row that has no picture but has a source starts a
	/// WWW download and yields until it finishes; on success the row gets a new unlit material
	/// holding the texture. A failed download leaves the row unloaded, so a later pass retries it.
	/// Rank, Boast and LastWeekRank share the rank pool and flag; Invite has its own.
	/// </summary>
	IEnumerator LoadProfileImage( eType t)
	{
		if( t == eType.Rank || t ==eType.Boast || t == eType.LastWeekRank)
		{
			isLoadingRankProfileImage = true;
			for(int i=0; i<rankUnitList.Count; i++)
			{
				if( rankUnitList[ i].isLoadedUserPicture == true)
					continue;

				if( rankUnitList[ i].rankData == null)
					continue;
				
				RankUnit unit = rankUnitList[ i];
				// The unit is remembered so that the check after the yield can tell whether the
				// pool was replaced while waiting.
				WWW www = new WWW(rankUnitList[ i].rankData.imageUrl);

				yield return www;

				// The list was rebuilt during the download, so the new list is walked from the start.
				if( i >= rankUnitList.Count || rankUnitList[ i] != unit)
				{
					// Set to -1 so that the loop's ++i restarts at 0.
					i = -1;
					continue;
				}

				if( www.error == null)
				{
					// A new material for each row, so every row keeps its own texture.
					Material mat = new Material( Shader.Find("Unlit/Texture")); 
					mat.mainTexture = www.texture;
					rankUnitList[i].userPicture.material = mat;
					rankUnitList[i].isLoadedUserPicture = true;
				}
			}
			// Cleared only when the loop completes.
			isLoadingRankProfileImage = false;
		}
		else if( t == eType.Invite)
		{
			isLoadingInviteProfileImage = true;
			// Same per-row pass over the invite rows, fetching only rows with a non-empty
			// imageURL.
			for(int i=0; i<inviteList.Count; i++)
			{
				if( inviteList[ i].isLoadedUserPicture == true)
					continue;
				
				if( string.IsNullOrEmpty( inviteList[ i].imageURL) == true)
					continue;
				
				WWW www = new WWW(inviteList[ i].imageURL);
				
				yield return www;
				
				if( www.error == null)
				{
					Material mat = new Material( Shader.Find("Unlit/Texture")); 
					mat.mainTexture = www.texture;
					inviteList[i].userPicture.material = mat;
					inviteList[i].isLoadedUserPicture = true;
				}
			}
			isLoadingInviteProfileImage = false;

		}
	}

    /// <summary>
    /// Calls the handler for the current phase through the phaseProc table declared in
    /// PhaseComponent.
    /// </summary>
    private void Update()
    {
        phaseProc[(int)phase]();
    }

    /// <summary>
    /// Only advances the phase, first to Init and then, from Init, to Process; lists are built by
    /// the public Create methods.
    /// </summary>
    public override void Create()
    {
        phase = ePhase.Init;
    }

    public override void Init()
    {
        phase = ePhase.Process;
    }

    /// <summary>
    /// Turns the panel offset into the top visible data row, recycles rows for the current type,
    /// then updates the scroll bar. Example: heightPos 230.5 and panel y 1000.5 give an offset of
    /// 770 and dataIndex 6, since 770 / 117 is truncated.
    /// </summary>
    public override void Process()
    {
        Vector3 localPos = mTrans.localPosition;
        localPos.y -= heightPos;
        dataIndex = (int)(localPos.y / imageSize);

        int itemIndex;

        int count = 0;

        switch (type)
        {
            // Versus recycling uses the same two passes as ProcessRankDataList, binding rank and
            // match data together.
            case eType.VersusList:
            {
                count = CRSystem.instance.versusList.Count;

                // With maxRankUnitCount items or fewer, every item has its own row and nothing
                // moves.
                if (count > maxRankUnitCount)
                {
                    // Forward pass: while startIndex is more than five rows behind dataIndex, the
                    // top slot (startIndex modulo 20) jumps 20 rows down and takes the item 20
                    // later. Example: startIndex 0 and dataIndex 6 move slot 0 from row 0 to row
                    // 20, bind item 20 and leave startIndex at 1. The count - 15 bound keeps row
                    // startIndex + 19 on or before the last item.
                    if ( dataIndex <= count - 15)
                    {
                        for (int i = dataIndex - startIndex; i > 5; --i)
                        {
                            int tempIndex = (dataIndex - i) % maxRankUnitCount;
                            rankUnitList[tempIndex].transform.localPosition -= new Vector3(0, maxRankUnitCount * imageSize, 0);

                            itemIndex = rankUnitList[tempIndex].index + maxRankUnitCount;

                            if( itemIndex > CRSystem.instance.versusList.Count)
                                continue;

                            CRSystem.RankData rankData = CRSystem.instance.versusList[itemIndex].rankData;
                            CRSystem.VersusData versusData = CRSystem.instance.versusList[itemIndex];
                           rankUnitList[tempIndex].Set(itemIndex, rankData, versusData);

                            ++startIndex;
                        }
                    }

                    // Backward pass: while startIndex is fewer than five rows behind dataIndex,
                    // the slot holding row startIndex + 19 jumps 20 rows up and takes the item 20
                    // earlier. Example: startIndex 1 and dataIndex 5 move slot 0 from row 20 back
                    // to row 0, bind item 0 and leave startIndex at 0. Requiring dataIndex >= 5
                    // keeps startIndex at 0 or above.
                    if (dataIndex >= 5)
                    {
                        for (int i = dataIndex - startIndex; i < 5; ++i)
                        {
                            int tempIndex = (startIndex + maxRankUnitCount - 1) % maxRankUnitCount;
                            rankUnitList[tempIndex].transform.localPosition += new Vector3(0, maxRankUnitCount * imageSize, 0);

                            itemIndex = rankUnitList[tempIndex].index - maxRankUnitCount;

                            if( itemIndex > CRSystem.instance.versusList.Count)
                                continue;

                            CRSystem.RankData rankData = CRSystem.instance.versusList[itemIndex].rankData;
                            CRSystem.VersusData versusData = CRSystem.instance.versusList[itemIndex];

                            rankUnitList[tempIndex].Set(itemIndex, rankData, versusData);

                            --startIndex;
                        }
                    }
                }
            }
            break;

            // A single versus target does not scroll and the driver list builds no rows, so both
            // leave count at 0.
            case eType.Versus:
            {

            }
            break;

            case eType.Driver:
            {
            }
            break;

            // Boast rows are rebound with the stored rank value, not a position-derived one.
            case eType.Boast:
            {
                count = boastRank.Count;

                if (count > maxRankUnitCount)
                {
                    if (dataIndex <= count - 15)
                    {
                        for (int i = dataIndex - startIndex; i > 5; --i)
                        {
                            int tempIndex = (dataIndex - i) % maxRankUnitCount;
                            rankUnitList[tempIndex].transform.localPosition -= new Vector3(0, maxRankUnitCount * imageSize, 0);

                            itemIndex = rankUnitList[tempIndex].index + maxRankUnitCount;

                            // Indexes boastRank directly; the two bounds above keep itemIndex
                            // inside it.
                            CRSystem.RankData rankData = boastRank[itemIndex];

                            rankUnitList[tempIndex].Set(rankData, itemIndex, rankData.rank, RankUnit.eUnitType.Boast);

                            ++startIndex;
                        }
                    }

                    if (dataIndex >= 5)
                    {
                        for (int i = dataIndex - startIndex; i < 5; ++i)
                        {
                            int tempIndex = (startIndex + maxRankUnitCount - 1) % maxRankUnitCount;
                            rankUnitList[tempIndex].transform.localPosition += new Vector3(0, maxRankUnitCount * imageSize, 0);

                            itemIndex = rankUnitList[tempIndex].index - maxRankUnitCount;

                            CRSystem.RankData rankData = boastRank[itemIndex];

                            rankUnitList[tempIndex].Set(rankData, itemIndex, rankData.rank, RankUnit.eUnitType.Boast);

                            --startIndex;
                        }
                    }
                }
            }
            break;

            // Rank, LastWeekRank and Please differ only in their source list; ProcessRankDataList
            // recycles the rows and picks the row mode.
            case eType.Rank:
            {
                List<CRSystem.RankData> rankDataList = CRSystem.instance.GetCurrentRankDataList();

                count = rankDataList.Count;

                ProcessRankDataList(rankDataList, dataIndex);
            }
            break;

            case eType.LastWeekRank:
            {
                List<CRSystem.RankData> rankDataList = CRSystem.instance.GetPrevRankDataList();

                count = rankDataList.Count;

                ProcessRankDataList(rankDataList, dataIndex);
            }
            break;

            case eType.Please:
            {
                List<CRSystem.RankData> rankDataList = CRSystem.instance.GetRankDataList(CRSystem.eRankType.Total);

                count = rankDataList.Count;

                ProcessRankDataList(rankDataList, dataIndex);
            }
            break;

            // Gift rows use the same forward pass, but here the backward pass sits inside the
            // count - 15 check, so it runs only when both bounds hold.
            case eType.Gift:
            {
                count = giftDataList.Count;

                if (count > maxRankUnitCount)
                {
                    if (dataIndex <= count - 15)
                    {
                        for (int i = dataIndex - startIndex; i > 5; --i)
                        {
                            int tempIndex = (dataIndex - i) % maxRankUnitCount;
                            giftUnitList[tempIndex].transform.localPosition -= new Vector3(0, maxRankUnitCount * imageSize, 0);

                            itemIndex = giftUnitList[tempIndex].index + maxRankUnitCount;

                            GiftData giftData = giftDataList[itemIndex];

                            giftUnitList[tempIndex].Set(itemIndex, giftData);

                            ++startIndex;
                        }

                        if (dataIndex >= 5)
                        {
                            for (int i = dataIndex - startIndex; i < 5; ++i)
                            {
                                int tempIndex = (startIndex + maxRankUnitCount - 1) % maxRankUnitCount;
                                giftUnitList[tempIndex].transform.localPosition += new Vector3(0, maxRankUnitCount * imageSize, 0);

                                itemIndex = giftUnitList[tempIndex].index - maxRankUnitCount;

                                GiftData giftData = giftDataList[itemIndex];

                                giftUnitList[tempIndex].Set(itemIndex, giftData);

                                --startIndex;
                            }
                        }
                    }
                }
            }
            break;

            case eType.Invite:
            {
                // With no invite rows built, there is nothing to move.
                if( inviteList.Count == 0)
                    break;

                // Reads the platform list directly, not the copy that CreateInvite keeps in the
                // field of the same name.
                List<SocialPlatformData.SocialPlatformNoneAppFriendData> noappFriendList = SocialPlatformDataBase.instance.friendDataList.noneAppFriendList;

                count = noappFriendList.Count;

                if (count > maxRankUnitCount)
                {
                    if (dataIndex <= count - 15)
                    {
                        for (int i = dataIndex - startIndex; i > 5; --i)
                        {
                            int tempIndex = (dataIndex - i) % maxRankUnitCount;
                            inviteList[tempIndex].transform.localPosition -= new Vector3(0, maxRankUnitCount * imageSize, 0);

                            itemIndex = inviteList[tempIndex].index + maxRankUnitCount;

                            SocialPlatformData.SocialPlatformNoneAppFriendData data = noappFriendList[itemIndex];

                            inviteList[tempIndex].Set(itemIndex, data);

                            ++startIndex;
                        }

                        if (dataIndex >= 5)
                        {
                            for (int i = dataIndex - startIndex; i < 5; ++i)
                            {
                                int tempIndex = (startIndex + maxRankUnitCount - 1) % maxRankUnitCount;
                                inviteList[tempIndex].transform.localPosition += new Vector3(0, maxRankUnitCount * imageSize, 0);

                                itemIndex = inviteList[tempIndex].index - maxRankUnitCount;

                                SocialPlatformData.SocialPlatformNoneAppFriendData data = noappFriendList[itemIndex];

                                inviteList[tempIndex].Set(itemIndex, data);

                                --startIndex;
                            }
                        }
                    }
                }
            }
            break;
        }

        // The scroll value is the offset divided by the scrollable height of (count - 5) rows.
        // Example: 25 items give 20 * 117 = 2340, so an offset of 1170 reads 0.5. With 5 items or
        // fewer that height is 0 or negative, and the raw offset is written instead.
        float scrollMaxValue = ( count - 5) * imageSize;
        if (scrollMaxValue <= 0)
        {
            scrollBar.scrollValue = localPos.y;
        }
        else
        {
            scrollBar.scrollValue = localPos.y / scrollMaxValue;
        }
        // Any change flashes the bar to half alpha; the next line fades it by one unit per second,
        // reaching 0 half a second after scrolling stops.
        if (scrollBar.scrollValue != prevScrollBarValue)
        {
            scrollBar.foreground.alpha = 0.5f;
            prevScrollBarValue = scrollBar.scrollValue;
        }
        scrollBar.foreground.alpha = Mathf.Max(scrollBar.foreground.alpha - Time.deltaTime, 0.0f);
    }

    /// <summary>
    /// Recycles rank rows toward targetIndex with the same forward and backward passes as Process.
    /// Each moved row gets display rank itemIndex + 1 and a mode chosen in this order: LastWeekRank
    /// by type, then Please mode, then the present toggle, else plain Rank. Both passes sit inside
    /// the count - 15 check. The Create methods also call it with rising targetIndex to pre-scroll
    /// the pool.
    /// </summary>
    private void ProcessRankDataList( List<CRSystem.RankData> rankDataList, int targetIndex)
    {
        // Does nothing until a Create method has built rows.
        if( rankUnitList.Count == 0) 	
            return;

        int itemIndex = 0;

        if (rankDataList.Count > maxRankUnitCount)
        {
            if (targetIndex <= rankDataList.Count - 15)
            {
                for (int i = targetIndex - startIndex; i > 5; --i)
                {
                    int tempIndex = (targetIndex - i) % maxRankUnitCount;
                    rankUnitList[tempIndex].transform.localPosition -= new Vector3(0, maxRankUnitCount * imageSize, 0);

                    itemIndex = rankUnitList[tempIndex].index + maxRankUnitCount;

                    CRSystem.RankData rankData = rankDataList[itemIndex];
                    // Type is checked before isPleaseMode and isTogglePresent, so last week's rows
                    // are never bound in present or please mode.
                    if( type == eType.LastWeekRank)
                    {
                        rankUnitList[tempIndex].Set(rankData, itemIndex, itemIndex+1, RankUnit.eUnitType.LastWeekRank);
                    }
                    else if(isPleaseMode == true)
                    {
                        rankUnitList[tempIndex].Set(rankData, itemIndex, itemIndex+1, RankUnit.eUnitType.PleasePresent);
                    }
                    else if(isTogglePresent == false)
                    {
                        rankUnitList[tempIndex].Set(rankData, itemIndex, itemIndex+1, RankUnit.eUnitType.Rank);
                    }
                    else
                    {
                        rankUnitList[tempIndex].Set(rankData, itemIndex, itemIndex+1, RankUnit.eUnitType.Present);
                    }

                    ++startIndex;
                }

                if (targetIndex >= 5)
                {
                    for (int i = targetIndex - startIndex; i < 5; ++i)
                    {
                        int tempIndex = (startIndex + maxRankUnitCount - 1) % maxRankUnitCount;
                        rankUnitList[tempIndex].transform.localPosition += new Vector3(0, maxRankUnitCount * imageSize, 0);

                        itemIndex = rankUnitList[tempIndex].index - maxRankUnitCount;

                        CRSystem.RankData rankData = rankDataList[itemIndex];
                        if( type == eType.LastWeekRank)
                        {
                            rankUnitList[tempIndex].Set(rankData, itemIndex, itemIndex+1, RankUnit.eUnitType.LastWeekRank);
                        }
                        else if(isPleaseMode == true)
                        {
                            rankUnitList[tempIndex].Set(rankData, itemIndex, itemIndex+1, RankUnit.eUnitType.PleasePresent);
                        }
                        else if(isTogglePresent == false)
                        {
                            rankUnitList[tempIndex].Set(rankData, itemIndex, itemIndex+1, RankUnit.eUnitType.Rank);
                        }
                        else
                        {
                            rankUnitList[tempIndex].Set(rankData, itemIndex, itemIndex+1, RankUnit.eUnitType.Present);
                        }

                        --startIndex;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Nothing to reset; rows are removed in Release.
    /// </summary>
    public override void Clear()
    {
    }

    public override void Release()
    {
        RemoveAllUnitList();
    }


    /// <summary>
    /// Stops a running spring so it does not keep pulling the panel toward an old target after the
    /// list is rebuilt.
    /// </summary>
    protected void StopSpringPanel()
    {
        SpringPanel spring = gameObject.GetComponent<SpringPanel>();

        if (spring == null)
            return;

        spring.enabled = false;
    }

    /// <summary>
    /// Resets startIndex and dataIndex to 0 and destroys all three row pools. Data lists such as
    /// giftDataList and boastRank are left as they are.
    /// </summary>
    public void RemoveAllUnitList()
    {
        startIndex = 0;
        dataIndex = 0;

        StopSpringPanel();
        RemoveRankUnitList();
        RemoveGiftUnitList();
        RemoveInviteUnitList();
    }

    /// <summary>
    /// Sets up the driver layout without building rows. The start is heightPos - 83, so 260 - 83 =
    /// 177 for Driver, and the end is 1200 - 177 = 1023. The panel is placed 120 above the start,
    /// and SpringPanel eases it down at strength 2.
    /// </summary>
    public void InitDriverList()
    {
        type = eType.Driver;
        InitLayout();

        startPositionY = heightPos - 83.0f;
        endPositionY = 1200 - startPositionY;
        UnityEngine.Debug.Log("EndPos : " + endPositionY);

        mTrans.localPosition = new Vector3(-17.0f, startPositionY+120, 0.0f);

        SpringPanel.Begin(this.gameObject, new Vector3(mTrans.localPosition.x, startPositionY, mTrans.localPosition.z), 2f);
    }

    /// <summary>
    /// Builds invite row index at -(index * imageSize) under this panel, names it with a
    /// three-digit index, wires viewPortCar and rankManager, and appends it to inviteList.
    /// </summary>
    private InviteUnit CreateInviteUnit(int index)
    {
        GameObject go = Instantiate(invitePrefab) as GameObject;
        Transform tr = go.transform;

        // Parenting first makes the scale and position that follow local to the panel.
        tr.parent = transform;
        tr.localScale = Vector3.one;
        tr.localPosition = new Vector3(0, -(index * imageSize), 0);

        string name = string.Format("{0:D3}_InviteUnit", index);
        go.name = name;

        InviteUnit item = go.GetComponent<InviteUnit>();
        item.viewPortCar = viewPortCar;
        item.rankManager = this;
        inviteList.Add(item);

        return item;
    }

    /// <summary>
    /// Rebuilds the invite list from the platform's non-app friends. It copies them and builds rows
    /// for the first 20; if any friends exist, it then sets bounds, clip window and scroll bar and
    /// starts picture loading.
    /// </summary>
    public void CreateInvite()
    {
        type = eType.Invite;
        InitLayout();

        RemoveAllUnitList();

        minRankUnitCount = 5;

        noappFriendList.Clear ();
        SocialPlatformData.SocialPlatformFriendDataList friendData = SocialPlatformDataBase.instance.friendDataList;
        for( int i=0; i<friendData.noneAppFriendList.Count; i++)
        {
            SocialPlatformData.SocialPlatformNoneAppFriendData data = friendData.noneAppFriendList[ i];
            noappFriendList.Add(data);
        }

        for (int i = 0, count = Mathf.Clamp(noappFriendList.Count, 0, maxRankUnitCount); i < count; ++i)
        {
            SocialPlatformData.SocialPlatformNoneAppFriendData inviteUnit = noappFriendList[i];
            InviteUnit item = CreateInviteUnit(i);
            item.Set(i, inviteUnit);
        }

        startPositionY = heightPos;
        // With no friends the method stops here: there is no clip range, scroll bar reset or
        // picture load, and endPositionY keeps its previous value.
        if( noappFriendList.Count == 0)
            return;

        // Example: 10 friends with heightPos 260 give 1170 - 260 = 910.
        endPositionY = noappFriendList.Count * imageSize - startPositionY;
        mTrans.localPosition = new Vector3(-17.0f, heightPos, 0.0f);

        float vertical = imageSize * Mathf.Min(noappFriendList.Count, minRankUnitCount);

        // The window is min(count, 5) rows tall, centred so its top edge meets the top of row 0
        // (centre 0, half-height 58.5). Example: 5 rows give height 585 and centre -234, spanning
        // +58.5 to -526.5.
        panel.clipRange = new Vector4(0, -vertical * 0.5f + imageSize * 0.5f, 667, vertical);

        // Bar size is visible rows over total, 5 / max(count, 5): 20 friends give 0.25, and five
        // or fewer give 1.
        scrollBar.barSize = 5.0f / (float)Mathf.Max(noappFriendList.Count, minRankUnitCount);
        scrollBar.scrollValue = 0.0f;
        scrollBar.foreground.alpha = 0.0f;
        prevScrollBarValue = 0.0f;

        if( isLoadingInviteProfileImage == false)
			StartCoroutine(LoadProfileImage(eType.Invite));
    }

    /// <summary>
    /// Destroys every invite row at once and empties the pool.
    /// </summary>
    public void RemoveInviteUnitList()
    {
        foreach (InviteUnit item in inviteList)
        {
            DestroyImmediate(item.gameObject);
        }

        inviteList.Clear();
    }

    /// <summary>
    /// Removes the invite row for userId and closes the gap: rows after it in the list lose one
    /// from their index and slide up one row over 0.2 seconds. The break after Remove is needed
    /// because a List changed during foreach throws on the next step. The gap-closing relies on
    /// list order matching row order, which holds while no recycling has moved rows.
    /// </summary>
    public void RemoveInviteUnitList(string userId)
    {
        int removeIndex =0;
        int count = inviteList.Count;
        
        foreach (InviteUnit item in inviteList)
        {
            if( item.user_Id == userId)
            {
                DestroyImmediate(item.gameObject);
                removeIndex = item.index;
                inviteList.Remove(item);
                break;
            }
        }

        if( removeIndex != count)
        {
            int index = 0;
            foreach( InviteUnit item in inviteList)
            {
                // Rows before the removed one keep their position; the counter still renumbers
                // them.
                if( removeIndex > index)
                {
                    item.index = index;
                    ++index;
                    continue;
                }

                item.index = index;
                Vector3 vec = item.transform.localPosition;
                
                TweenPosition.Begin(item.gameObject, 0.2f, new Vector3(vec.x, vec.y+imageSize, vec.z));
                ++index;
            }
        }
    }

    /// <summary>
    /// Same as CreateInviteUnit, for gift rows with a four-digit name.
    /// </summary>
    private GiftUnit CreateGiftUnit(int index)
    {
        GameObject go = Instantiate(giftUnitPrefab) as GameObject;
        Transform tr = go.transform;

        tr.parent = transform;
        tr.localScale = Vector3.one;
        tr.localPosition = new Vector3(0, -(index * imageSize), 0);

        string name = string.Format("{0:D4}_GiftUnit", index);
        go.name = name;

        GiftUnit item = go.GetComponent<GiftUnit>();
        item.viewPortCar = viewPortCar;
        item.rankManager = this;

        giftUnitList.Add(item);

        return item;
    }
    
    /// <summary>
    /// Replaces all gift data from the server response and resolves each sender's nickname. It then
    /// builds up to 20 rows, asks mainMenu to refresh its gift icon, and sets bounds, clip window
    /// and scroll bar. With no gifts the layout still runs, giving a zero-height window and
    /// endPositionY of -heightPos.
    /// </summary>
    public void CreateGift(HTTP_GetGiftList gift)
    {
        type = eType.Gift;
        InitLayout();
        giftDataList.Clear();

        RemoveAllUnitList();

        minRankUnitCount = 5;

        for(int i=0; i<gift.presentsCount; i++)
        {
            GiftData giftData = new GiftData();

            giftData.accountSeq    = gift.accountSeq(i);
            giftData.presentSeq    = gift.presentSeq(i);
            giftData.recvDate      = gift.recvDate(i);

            giftData.presentQty    = gift.presentQty(i);
            giftData.presentType   = gift.presentType(i);

            // Fallback nickname, used whenever a sender cannot be matched to an app friend.
            string notUserGift = Localization.instance.Get("WithOutUserGift");

            //닉네임에 사용할 userId 및 nickname이 없는 경우 (api에서 검색이 안되는 경우 (디게 오래전 데이타)
            HTTP_GetRank rank = (HTTP_GetRank)HTTP_Recv.instance.GetRecvData("HTTP_GetRank");
            // The lookup goes from accountSeq to userId through the cached rank response, then
            // from userId to an app friend through the platform data. An unmatched accountSeq
            // leaves userId as "0".
            if( rank != null)
            {
                string userId = "0";
                for( int k=0; k<rank.friendsCount; k++)
                {
                    HTTP_GetRank.FriendInfo info = rank.GetFriendInfo(k);
                    if( info.accountSeq == giftData.accountSeq)
                    {
                        userId = info.userId;
                        break;
                    }
                }

                // Without a Kakao instance, every sender gets the fallback name.
                if( Kakao.instance != null)
                {
                    SocialPlatformData.SocialPlatformFriendData kakaoFriend = SocialPlatformDataBase.instance.friendDataList.GetAppFriendDataForGameServerID( userId);
                    if( kakaoFriend == null)
                    {
                        UnityEngine.Debug.Log("KaKao Friend is NULL!! UserId : " + userId);
                        giftData.nickName      = notUserGift;
                    }
                    else
                    {
                        giftData.nickName = kakaoFriend.nickName;

                        UnityEngine.Debug.Log("CreateGift::nickName : " + giftData.nickName);
                    }
                }
                else
                {
                    giftData.nickName = notUserGift;
                }
            }
            else
            {
                giftData.nickName = notUserGift;
            }


            giftDataList.Add(giftData);
        }

        for (int i = 0, count = Mathf.Clamp(giftDataList.Count, 0, maxRankUnitCount); i < count; ++i)
        {
            GiftUnit item = CreateGiftUnit(i);
            GiftData data = giftDataList[i];
            
            UnityEngine.Debug.Log("GiftData : " + i + " nickName : " + data.nickName);
            item.Set(i, data);
        }
        
        // mainMenu is optional; when it is set, its gift icon is refreshed after the data changes.
        if( mainMenu != null)
        {
            UnityEngine.Debug.Log("??????????????????????????????");
            mainMenu.GiftIconVisible();
        }

        startPositionY = heightPos;
        // Example: 30 gifts with heightPos 260 give 3510 - 260 = 3250.
        endPositionY = giftDataList.Count * imageSize - startPositionY;

        mTrans.localPosition = new Vector3(-17.0f, heightPos, 0.0f);

        float vertical = imageSize * Mathf.Min(giftDataList.Count, minRankUnitCount);

        panel.clipRange = new Vector4(0, -vertical * 0.5f + imageSize * 0.5f, 667, vertical);
        scrollBar.barSize = 5.0f / (float)Mathf.Max(giftDataList.Count, minRankUnitCount);
        scrollBar.scrollValue = 0.0f;
        scrollBar.foreground.alpha = 0.0f;
        prevScrollBarValue = 0.0f;
    }

    /// <summary>
    /// Drops gift data after count gifts are claimed; below 50, every gift and row is cleared. At
    /// 50 or more, RemoveRange throws unless count is within giftDataList. The rebinding loop reads
    /// giftUnitList[i] for each of the first min(remaining, 20) entries, so the pool must hold that
    /// many rows.
    /// </summary>
    public void RemoveGiftInfo( int count)
    {
        // At 50 or more gifts, the claimed entries are dropped and the existing units are
        // refilled from the front. The units are not rebuilt here.
        if( count >= 50)
        {
            giftDataList.RemoveRange(0, count);

            for (int i = 0, count2 = Mathf.Clamp(giftDataList.Count, 0, maxRankUnitCount); i < count2; ++i)
            {
                GiftUnit item = giftUnitList[i];
                GiftData data = giftDataList[i];
                
                item.Set(i, data);
            }
        }
        else
        {
            giftDataList.Clear();
            RemoveGiftUnitList();
        }
    }

    /// <summary>
    /// Removes the first entry with a matching presentSeq; the break ends the loop before the
    /// changed list is enumerated again. Rows are left to RemoveGiftUnit.
    /// </summary>
    public void RemoveGiftData( long presentSeq)
    {
        foreach( GiftData giftData in giftDataList)
        {
            if( giftData.presentSeq == presentSeq)
            {
                giftDataList.Remove(giftData);
                break;
            }
        }
    }

    /// <summary>
    /// Same removal and slide-up as the invite version, matched on the presentSeq of each row's
    /// bound data.
    /// </summary>
    public void RemoveGiftUnit(long presentSeq)
    {
        int removeIndex =0;
        int count = giftUnitList.Count;
        
        foreach (GiftUnit item in giftUnitList)
        {
            if( item.data.presentSeq == presentSeq)
            {
                removeIndex = item.index;
                DestroyImmediate(item.gameObject);
                giftUnitList.Remove(item);
                break;
            }
        }

        if( removeIndex != count)
        {
            int index = 0;
            foreach( GiftUnit item in giftUnitList)
            {
                if( removeIndex > index)
                {
                    item.index = index;
                    ++index;
                    continue;
                }

                item.index = index;
                Vector3 vec = item.transform.localPosition;
                
                TweenPosition.Begin(item.gameObject, 0.2f, new Vector3(vec.x, vec.y+imageSize, vec.z));
                ++index;
            }
        }
    }

    /// <summary>
    /// 리스트에서 현재 선택된 버서스 끝난경우
    /// </summary>
    public void RemoveVersusData(long matchNo)
    {
        // Same removal and slide-up on the rank pool, matched on each row's versusData.matchNo.
        int removeIndex = 0;
        int count = rankUnitList.Count;
        
        foreach (RankUnit item in rankUnitList)
        {
            if( item.versusData.matchNo == matchNo)
            {
                removeIndex = item.index;
                DestroyImmediate(item.gameObject);
                rankUnitList.Remove(item);

                UnityEngine.Debug.Log("REmovEVersusData : " + matchNo);
                break;
            }
        }
        
        if( removeIndex != count)
        {
            int index = 0;
            foreach( RankUnit item in rankUnitList)
            {
                if( removeIndex > index)
                {
                    item.index = index;
                    ++index;
                    continue;
                }
                
                item.index = index;
                Vector3 vec = item.transform.localPosition;
                
                TweenPosition.Begin(item.gameObject, 0.2f, new Vector3(vec.x, vec.y+imageSize, vec.z));
                ++index;
            }
        }
    }


    /// <summary>
    /// Destroys all gift rows; giftDataList is kept.
    /// </summary>
    private void RemoveGiftUnitList()
    {
        foreach (GiftUnit item in giftUnitList)
        {
            DestroyImmediate(item.gameObject);
        }

        giftUnitList.Clear();
    }

    /// <summary>
    /// Builds the boast list from the Total ranking: every player after the local player's index,
    /// each row showing its stored rank. If the player is absent, IndexOf gives -1 and the whole
    /// list is used. The start is fixed at 260 while heightPos for Boast is 230.5, so the list
    /// opens 29.5 past row 0, and the clip centre is lowered one further row.
    /// </summary>
    public void CreateBoastList()
    {
        type = eType.Boast;
        InitLayout();

        RemoveAllUnitList();

        minRankUnitCount = 5;

        CRSystem.RankData rankData = null;
        CRSystem.RankData myRankData = CRSystem.instance.GetMyInfo(CRSystem.eRankType.Total);
        List<CRSystem.RankData> tmpList            = CRSystem.instance.GetRankDataList(CRSystem.eRankType.Total);
        int myRank = tmpList.IndexOf(myRankData);

        boastRank.Clear();
        rankUnitList.Clear();

        UnityEngine.Debug.Log("rankDataList.Count : " + tmpList.Count);
        UnityEngine.Debug.Log("myRank : " + myRank);

        for (int i = myRank + 1; i < tmpList.Count; ++i)
        {
            rankData = tmpList[i];
            boastRank.Add(rankData);
        }

        for (int i = 0, count = Mathf.Min(boastRank.Count, maxRankUnitCount); i < count; ++i)
        {
            RankUnit item = CreateBoastUnit(i);
            rankData = boastRank[i];

            item.Set(rankData, i, rankData.rank, RankUnit.eUnitType.Boast);
        }

        startPositionY = 260.0f;
        endPositionY = boastRank.Count * imageSize - startPositionY;

        mTrans.localPosition = new Vector3(0.0f, startPositionY, 0.0f);

        float vertical = imageSize * Mathf.Min(boastRank.Count, minRankUnitCount);

        panel.clipRange = new Vector4(0, -vertical * 0.5f + imageSize * 0.5f - imageSize, 667, vertical);
        scrollBar.barSize = boastRank.Count > minRankUnitCount ? (float)minRankUnitCount / (float)boastRank.Count : 1.0f;
        // The starting value is (260 - 230.5) / ((n - 5) * 117); with 10 rows, 29.5 / 585 is about
        // 0.05.
        scrollBar.scrollValue = boastRank.Count > minRankUnitCount ? (mTrans.localPosition.y - heightPos) / ((boastRank.Count - 5) * imageSize) : 0.0f;
        scrollBar.foreground.alpha = 0.0f;
        prevScrollBarValue = scrollBar.scrollValue;

		if( isLoadingRankProfileImage == false)
			StartCoroutine(LoadProfileImage(eType.Rank));
    }

    /// <summary>
    /// Shows one row for the account in versusAccountSeq, its result label set to the localized
    /// cancel text. Start and end are equal, so any drag springs back. With no rank data for that
    /// account the list stays empty and nothing else is set.
    /// </summary>
    public void CreateVersusTarget()
    {
        type = eType.Versus;
        InitLayout();
        RemoveAllUnitList();

        minRankUnitCount = 5;

        CRSystem.RankData rankData = CRSystem.instance.GetRankInfo(CRSystem.eRankType.Total, CRSystem.instance.versusAccountSeq);
        if( rankData != null)
        {
            RankUnit item = CreateVersusUnit(0);

            item.Set(rankData, 0, rankData.rank, RankUnit.eUnitType.Versus);

            if( item.matchResultLabel != null)
            {
                item.matchResultLabel.text = Localization.instance.Get("VersusCancel");
            }

            startPositionY = heightPos;
            endPositionY = startPositionY;

            mTrans.localPosition = new Vector3(-17.0f, startPositionY, 0.0f);

            if( isLoadingRankProfileImage == false)
                StartCoroutine(LoadProfileImage(eType.Rank));
        }
    }

    /// <summary>
    /// Builds up to 20 versus rows from versusList, each bound to its rank data and match. An empty
    /// list returns before any bounds or scroll bar are set.
    /// </summary>
    public void CreateVersusList()
    {
        type = eType.VersusList;
        InitLayout();
        RemoveAllUnitList();

        minRankUnitCount = 5;

        int count = Mathf.Clamp(CRSystem.instance.versusList.Count, 0, maxRankUnitCount);
        if( count == 0)
            return;

        for (int i = 0; i < count; ++i)
        {
            CRSystem.VersusData versusData = CRSystem.instance.versusList[i];

            RankUnit item = CreateVersusUnit(i);

            item.Set(i, versusData.rankData, versusData);
        }

        startPositionY = heightPos;

        int rankListCount = CRSystem.instance.versusList.Count;
        if( rankListCount == 0)
            return;

        endPositionY = rankListCount * imageSize - startPositionY;

        mTrans.localPosition = new Vector3(-17.0f, heightPos, 0.0f);

        float vertical = imageSize * Mathf.Min(rankListCount, minRankUnitCount);

        panel.clipRange = new Vector4(0, -vertical * 0.5f + imageSize * 0.5f, 667, vertical);
        scrollBar.barSize = 5.0f / (float)Mathf.Max(rankListCount, minRankUnitCount);
        scrollBar.scrollValue = 0.0f;
        scrollBar.foreground.alpha = 0.0f;
        prevScrollBarValue = 0.0f;

        if( isLoadingRankProfileImage == false)
			StartCoroutine(LoadProfileImage(eType.Rank));
    }

    /// <summary>
    /// Builds the Total ranking sorted by score, highest first, as PleasePresent rows ranked by
    /// position. Sort and Reverse act in place on the list that CRSystem returned. myIndex is never
    /// changed from 0, so pos is 0, the list opens at the top, and the pre-scroll loop does not
    /// run.
    /// </summary>
    public void CreatePleaseGiftList()
    {
        type = eType.Please;
        InitLayout();

        RemoveAllUnitList();

        minRankUnitCount = 5;

        CRSystem.RankData rankData = null;

        List<CRSystem.RankData> rankList = CRSystem.instance.GetRankDataList(CRSystem.eRankType.Total);
            // An ascending sort followed by Reverse gives descending score; tied scores have no
            // guaranteed order because List.Sort is unstable.
            rankList.Sort((x, y) => { return x.score.CompareTo(y.score); });
            rankList.Reverse();

        int myIndex = 0;

        for (int i = 0, count = Mathf.Min(rankList.Count, maxRankUnitCount); i < count; ++i)
        {
            rankData = rankList[i];

            RankUnit item = CreateRankUnit(i);
            item.Set(rankData, i, i+1, RankUnit.eUnitType.PleasePresent);
        }

        startPositionY = heightPos;
        endPositionY = rankList.Count * imageSize - startPositionY;

        int pos = 0;
        if( rankList.Count > minRankUnitCount)
        {
            pos = Mathf.Clamp(myIndex - minRankUnitCount / 2, 0, rankList.Count - minRankUnitCount);
        }

        mTrans.localPosition = new Vector3(-17.0f, pos*imageSize + heightPos, 0.0f);

        float vertical = imageSize * Mathf.Min(rankList.Count, minRankUnitCount);

        panel.clipRange = new Vector4(0, -vertical * 0.5f + imageSize * 0.5f - (imageSize * pos), 667, vertical);

        for(int i=0; i<pos; i++)
        {
            ProcessRankDataList( rankList, i);
        }

        scrollBar.barSize = rankList.Count > minRankUnitCount ? (float)minRankUnitCount / (float)rankList.Count : 1.0f;
        scrollBar.scrollValue = rankList.Count > minRankUnitCount ? (mTrans.localPosition.y - heightPos) / ((rankList.Count - 5) * imageSize) : 0.0f;
        scrollBar.foreground.alpha = 0.0f;
        prevScrollBarValue = scrollBar.scrollValue;

        if( isLoadingRankProfileImage == false)
			StartCoroutine(LoadProfileImage(eType.Rank));
    }

    /// <summary>
    /// Builds the current ranking sorted by score, highest first, and opens it centred on the
    /// player with pos = clamp(myIndex - 2, 0, count - 5). Example: 30 rows with the player at 12
    /// give pos 10 and panel y 10 * 117 + 230.5 = 1400.5. That yields a clip window over rows 10 to
    /// 14 and a scroll value of 10 / 25 = 0.4.
    /// </summary>
    public void CreateRank()
    {
        type = eType.Rank;
        InitLayout();
        RemoveAllUnitList();

        minRankUnitCount = 5;

        CRSystem.RankData rankData = null;
        CRSystem.RankData myRankData = CRSystem.instance.GetMyInfo(CRSystem.instance.currentRankType);
        List<CRSystem.RankData> rankList = CRSystem.instance.GetCurrentRankDataList();
            rankList.Sort((x, y) => { return x.score.CompareTo(y.score); });
            rankList.Reverse();

        // -1 when the player is absent, which the clamp below turns into pos 0.
        int myIndex = rankList.IndexOf(myRankData);

        for (int i = 0, count = Mathf.Min(rankList.Count, maxRankUnitCount); i < count; ++i)
        {
            RankUnit item = CreateRankUnit(i);
            rankData = rankList[i];

            item.Set(rankData, i, i+1, RankUnit.eUnitType.Rank);
        }

        startPositionY = heightPos;
        // The end is half a start position short of the full height: 30 rows give 3510 - 115.25 =
        // 3394.75.
        endPositionY = rankList.Count * imageSize - startPositionY/2;

        int pos = 0;
        if( rankList.Count > minRankUnitCount)
        {
            pos = Mathf.Clamp(myIndex - minRankUnitCount / 2, 0, rankList.Count - minRankUnitCount);
        }

        mTrans.localPosition = new Vector3(-17.0f, pos*imageSize + heightPos, 0.0f);

        float vertical = imageSize * Mathf.Min(rankList.Count, minRankUnitCount);

        panel.clipRange = new Vector4(0, -vertical * 0.5f + imageSize * 0.5f - (imageSize * pos), 667, vertical);
        UnityEngine.Debug.Log("CreateRank pos.count =" + pos);
        // Pre-scrolls the pool toward pos by replaying ProcessRankDataList for each row index
        // before it. Example: pos 10 leaves startIndex at 4, holding rows 4 to 23; the first
        // Process frame then moves it to 5.
        for(int i=0; i<pos; i++)
        {
            ProcessRankDataList( rankList, i);
        }
        UnityEngine.Debug.Log("CreateRank pos.count =  1");
        scrollBar.barSize = rankList.Count > minRankUnitCount ? (float)minRankUnitCount / (float)rankList.Count : 1.0f;
        scrollBar.scrollValue = rankList.Count > minRankUnitCount ? (mTrans.localPosition.y - heightPos) / ((rankList.Count - 5) * imageSize) : 0.0f;
        scrollBar.foreground.alpha = 0.0f;
        prevScrollBarValue = scrollBar.scrollValue;

        UnityEngine.Debug.Log("CreateRank pos.count =  2");
		if( isLoadingRankProfileImage == false)
		{
            UnityEngine.Debug.Log("CreateRank pos.count =  3");
			StartCoroutine(LoadProfileImage(eType.Rank));
            UnityEngine.Debug.Log("CreateRank pos.count =  4");
		}

    }

    /// <summary>
    /// Builds last week's list in stored order, with rank = position + 1, centred on the row
    /// flagged isMe. Only the first maxRankUnitCount rows are searched, so a player further down
    /// leaves myPosition at 0 and the list opens at the top.
    /// </summary>
    public void CreateLastWeekRank()
    {
        type = eType.LastWeekRank;
        InitLayout();
        RemoveAllUnitList();

        minRankUnitCount = 5;

        List<CRSystem.RankData> rankList = CRSystem.instance.GetPrevRankDataList();
        int myPosition = 0;
        int dataCount = Mathf.Min(rankList.Count, maxRankUnitCount);

        CRSystem.RankData rankData = null;
        for (int i = 0; i < dataCount; ++i)
        {
            RankUnit item = CreateRankUnit(i);
            rankData = rankList[i];
            if( rankData.isMe == true)
            {
                myPosition = i;
            }

            item.Set(rankData, i, i + 1, RankUnit.eUnitType.LastWeekRank);
        }

        startPositionY = heightPos;
        endPositionY = rankList.Count * imageSize - startPositionY/2;
        
        int pos = 0;

        if( rankList.Count > minRankUnitCount)
        {
            pos = Mathf.Clamp(myPosition - minRankUnitCount / 2, 0, rankList.Count - minRankUnitCount);
        }
        
        mTrans.localPosition = new Vector3(-17.0f, pos*imageSize + heightPos, 0.0f);

        float vertical = imageSize * Mathf.Min(rankList.Count, minRankUnitCount);

        panel.clipRange = new Vector4(0, -vertical * 0.5f + imageSize * 0.5f - (imageSize * pos), 667, vertical);

        for(int i=0; i<pos; i++)
        {
            ProcessRankDataList( rankList, i);
        }

        scrollBar.barSize = rankList.Count > minRankUnitCount ? (float)minRankUnitCount / (float)rankList.Count : 1.0f;
        scrollBar.scrollValue = rankList.Count > minRankUnitCount ? (mTrans.localPosition.y - heightPos) / ((rankList.Count - 5) * imageSize) : 0.0f;
        scrollBar.foreground.alpha = 0.0f;
        prevScrollBarValue = scrollBar.scrollValue;

        if( isLoadingRankProfileImage == false)
			StartCoroutine(LoadProfileImage(eType.Rank));
    }

    /// <summary>
    /// DestroyImmediate removes the rows at once, before the calling Create method builds new ones
    /// in the same frame.
    /// </summary>
    private void RemoveRankUnitList()
    {
        foreach (RankUnit item in rankUnitList)
        {
            DestroyImmediate(item.gameObject);
        }

        rankUnitList.Clear();
    }

    /// <summary>
    /// Rank row at -(index * imageSize), named with a four-digit index. It takes mainMenu from
    /// viewPortCar, which must be set.
    /// </summary>
    private RankUnit CreateRankUnit(int index)
    {
        GameObject go = Instantiate(rankUnitPrefab) as GameObject;
        Transform tr = go.transform;

        tr.parent = transform;
        tr.localScale = Vector3.one;
        tr.localPosition = new Vector3(0, -(index * imageSize), 0);

        string name = string.Format("{0:D4}_RankUnit", index);
        go.name = name;

        RankUnit item = go.GetComponent<RankUnit>();
        item.mainMenu = viewPortCar.mainMenu;
        rankUnitList.Add(item);

        return item;
    }

    /// <summary>
    /// Boast row from its own prefab, loaded from Resources on each call, placed at z -6 and named
    /// like rank rows. It gets neither mainMenu nor rankManager.
    /// </summary>
    private RankUnit CreateBoastUnit(int index)
    {
        GameObject go = Instantiate(Resources.Load("UI/Prefabs/BoastUnit")) as GameObject;
        Transform tr = go.transform;
        
        tr.parent = transform;
        tr.localScale = Vector3.one;
        tr.localPosition = new Vector3(0, -(index * imageSize), -6);
        
        UnityEngine.Debug.Log("Boast Pos : " + tr.localPosition);
        
        string name = string.Format("{0:D4}_RankUnit", index);
        go.name = name;
        
        RankUnit item = go.GetComponent<RankUnit>();
        rankUnitList.Add(item);
        
        return item;
    }

    /// <summary>
    /// Versus row from its own prefab at z -6, wired with mainMenu and rankManager.
    /// </summary>
    private RankUnit CreateVersusUnit(int index)
    {
        GameObject go = Instantiate(Resources.Load("UI/Prefabs/VersusUnit")) as GameObject;
        Transform tr = go.transform;
        
        tr.parent = transform;
        tr.localScale = Vector3.one;
        tr.localPosition = new Vector3(0, -(index * imageSize), -6);
        
        string name = string.Format("{0:D4}_VersusUnit", index);
        go.name = name;
        
        RankUnit item = go.GetComponent<RankUnit>();
        item.mainMenu = viewPortCar.mainMenu;
        item.rankManager = this;
        rankUnitList.Add(item);
        
        return item;
    }

    /// <summary>
    /// Log-only handlers.
    /// </summary>
    private void OnClickList()
    {
        UnityEngine.Debug.Log("OnClickList");
    }

    private void OnPressList()
    {
        UnityEngine.Debug.Log("OnPressList");
    }

    /// <summary>
    /// After a drag, springs the panel at strength 10: back to startPositionY if its y is below the
    /// start or the list fits in five rows, or to endPositionY if it passed the end. Versus has no
    /// case, so count stays 0 and it always returns to the start. Picture loading then restarts for
    /// Rank, Boast and Invite when no pass is running.
    /// </summary>
    private void OnDragFinished()
    {
        int count = 0;

        switch (type)
        {
            case eType.Boast:
            {
                // Boast counts the rows built by CreateBoastList: the Total list minus the rows
                // above the player.
                count = boastRank.Count;
                UnityEngine.Debug.Log("listCount : " + count);
            }
            break;

            case eType.Rank:
            {
                count = CRSystem.instance.GetCurrentRankDataList().Count;
            }
            break;
            
            case eType.LastWeekRank:
            {
                count = CRSystem.instance.GetPrevRankDataList().Count;
            }
            break;

            case eType.Please:
            {
                count = CRSystem.instance.GetRankDataList(CRSystem.eRankType.Total).Count;
            }
            break;

            case eType.Invite:
            {
                count = SocialPlatformDataBase.instance.friendDataList.noneAppFriendList.Count;
            }
            break;

            case eType.Gift:
            {
                count = giftCount;
            }
            break;

            case eType.Driver:
            {
                // Fixed driver row count; being above 5, the driver list can rest anywhere between
                // its bounds.
                count = 7;
            }
            break;

            case eType.VersusList:
            {
                count = CRSystem.instance.versusList.Count;
            }
            break;
        }

        if (mTrans.localPosition.y < startPositionY || count <= 5)
        {
            SpringPanel.Begin(this.gameObject, new Vector3(mTrans.localPosition.x, startPositionY, mTrans.localPosition.z), 10.0f);
        }
        else if (mTrans.localPosition.y > endPositionY)
        {
            SpringPanel.Begin(this.gameObject, new Vector3(mTrans.localPosition.x, endPositionY, mTrans.localPosition.z), 10.0f);
        }

		// A new pass picks up rows that still have no picture once the drag stops.
		if( type == eType.Rank || type == eType.Boast)
		{
			if( isLoadingRankProfileImage == false)
            {
				StartCoroutine(LoadProfileImage(type));
            }
		}
		else if(type == eType.Invite)
		{
			if( isLoadingInviteProfileImage == false)
				StartCoroutine(LoadProfileImage(type));
		}
    }
}
