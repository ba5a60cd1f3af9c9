/*
 * Fills the global ranking summary panel from a GlobalRankingCommonData: class name and mark, the
 * class the player is heading to, rank percent, points, promotion and demotion ranges, and the
 * reward button. Init does all of this only when the player has a group; otherwise it just greys
 * out the reward button. Update waits out a one-second interval, then rebuilds the end-of-season
 * countdown from a start string held in CRSystem, and stops once that time has passed. The button
 * handlers open popups through handles bound in Awake. The result and gacha popups' close
 * callbacks re-read the point total from GlobalRankingDataBase, so the label shows points spent or
 * gained.
 */
using UnityEngine;
using System;

public class UIGlobalRankCommon : MonoBehaviour
{
	
	//이전등급Ward
	//현재등급Ward
	//현재포인트Value
	//다음입성구간Ward
	//마감시간TIme
	//다음같드가는구간Value
	//보상받기버튼

	public UILabel[] m_Labels;
	public UIGlobalRankingResultPopup m_ResultPop;
	/// <summary>
	/// Indexed by eSprits. This class writes only the CurrentClassMark and NextClassMark entries.
	/// </summary>
	public UISprite[] m_Sprits;
    protected PopupStd.ResultHandle m_ResultPopHandle;
    protected PopupStd.ResultHandle m_InfoPopHandle;
    protected PopupStd.ResultHandle m_GotyaPopHandle;

    public UILabel m_classNameLabel;
    public UISprite m_classMarkSprite;
    public UIButton m_RewardBtn;
    /// <summary>
    /// Set by SetEndTimer once the target time is reached, which stops the countdown in Update.
    /// Nothing in this class sets it back to false.
    /// </summary>
    public bool isEndTimer = false;
    public GameObject m_RewardYellowFrame;
    /// <summary>
    /// Seconds left until the next countdown refresh. It starts at 1, so the first label update
    /// comes about one second after Update begins. It is reset to 1 after each refresh.
    /// </summary>
    public float fTimer =1.0f;

    /// <summary>
    /// Binds the three popup callbacks so the handles passed to each popup's Create are not null.
    /// </summary>
    public void Awake()
    {
        m_ResultPopHandle = OnResultPopFinished;
        m_InfoPopHandle = OnInfoPopFinished;
        m_GotyaPopHandle = OnGotyaPopFinished;
    }
    
	/// <summary>
	/// When isExistGroup is true, the grade, up and down setters look up GlobalRankingClassData for
	/// data.m_eClassType and read it without a null check, so that class must exist in the
	/// database.
	/// </summary>
	public void Init(GlobalRankingCommonData data, bool isExistGroup)
	{
        if (isExistGroup)
        {
            SetGradeLabel(data.m_eClassType, data.m_MyRank);
            SetRateLabel(data.m_MyRankPercent.ToString());
            SetPointLabel(data.m_MyCurrentPoint); //channge for globalrank point
            SetUpGradeLabel(data.m_eClassType);
            SetDownGradeLabel(data.m_eClassType);
            SetRewardBtnState();
            SetRewardFrame();
            setTimer();
        }
        else
        {
            // Without a group only the reward button and frame change. The labels keep whatever
            // the prefab holds.
            SetDefaultButton();
        }
	}

    /// <summary>
    /// Shows the highlight frame when last week's class number maps to a class, the same test
    /// OnAcceptReward uses to open the result popup. It never hides the frame.
    /// </summary>
    void SetRewardFrame()
    {
        GlobalRankingCommonData.RewardData l_rewardData = GlobalRankingDataBase.instance.GetCommonData().m_RewardData;
        GlobalRankingClassData l_Classdata = GlobalRankingDataBase.instance.GetClassData(l_rewardData.m_LastWeekMyClassNo);
        if (l_Classdata != null)
        {
            NGUITools.SetActive(m_RewardYellowFrame, true);
        }
    }

    public void SetDefaultButton()
    {
        m_RewardBtn.GetComponentInChildren<UISprite>().spriteName = "BTMyCar0_grey";
        // Turning off the collider keeps the greyed button from receiving touches.
        m_RewardBtn.collider.enabled = false;
        NGUITools.SetActive(m_RewardYellowFrame, false);
    }

    public void setTimer()
    {
    }

    /// <summary>
    /// Refreshes the countdown about once per second rather than every frame. The refresh itself
    /// sets isEndTimer, which ends the countdown.
    /// </summary>
    void Update()
    {
        if (!isEndTimer)
        {
            fTimer -= Time.deltaTime;
            if (fTimer <= 0)
            {
                fTimer = 1.0f;
                SetEndTimer();
            }
        }
    }

    void SetEndTimer()
    {
        // While the start string is empty the label is left alone, and polling continues each
        // second until the string arrives.
        if (string.IsNullOrEmpty(CRSystem.instance.newWeekGlobalRankStart) == true)
        {
            return;
        }
        //시간계산
        DateTime l_nowDT = DateTime.Now;
        // The string must match yyyyMMddHHmm exactly, for example twelve digits, or ParseExact
        // throws. It is compared against local DateTime.Now.
        DateTime l_startDT = DateTime.ParseExact(CRSystem.instance.newWeekGlobalRankStart, "yyyyMMddHHmm", null);
        TimeSpan l_dueTS = l_startDT - l_nowDT;

        // A TimeSpan that has gone negative has all its parts zero or negative, so clamping shows
        // 0 days and 00:00:00 instead of negative numbers. Example: 1 day, 3 h, 5 min and 9 s left
        // gives 1, 03, 05, 09.
        int l_iDay = Mathf.Max(l_dueTS.Days, 0);
        int l_iHours = Mathf.Max(l_dueTS.Hours, 0);
        int l_iMinute = Mathf.Max(l_dueTS.Minutes, 0);
        int l_iSecond = Mathf.Max(l_dueTS.Seconds, 0);
        string l_sHours = l_iHours.ToString();
        string l_sMinute = l_iMinute.ToString();
        string l_sSecond = l_iSecond.ToString();
        // Hours, minutes and seconds are padded to two digits. Days are passed unpadded.
        if (l_iHours < 10)
            l_sHours = "0"+l_sHours;
        if(l_iMinute < 10)
            l_sMinute = "0" + l_sMinute;
        if(l_iSecond < 10)
            l_sSecond = "0" + l_sSecond;

        // The localized format receives days, hours, minutes and seconds as arguments 0 to 3.
        string l_sValue = string.Format(Localization.instance.Get("GlobalRankingEndTimer"), l_iDay, l_sHours, l_sMinute, l_sSecond);
        m_Labels[(int)eLabels.EndTimer_Time].text = l_sValue;

        // When the target is reached, this same call has already written the zeroed label, and no
        // later refresh runs.
        if (l_dueTS.TotalSeconds <= 0)
        {
            isEndTimer = true;
        }
    }

    //결과에 따른 버튼 상태 확인
    void SetRewardBtnState()
    {
        // Without the reward flag the button is greyed and disabled with the reward text. With the
        // flag it is blue and enabled, and its text changes to the previous-week result caption
        // once the reward-complete flag is also set.
        string l_sValue = string.Empty;
        if (CRSystem.instance.isGlobalRankRewardFlag == false)
        {
            l_sValue = Localization.instance.Get("RewardMessage");
            m_RewardBtn.GetComponentInChildren<UISprite>().spriteName = "BTMyCar0_grey";
            m_RewardBtn.collider.enabled = false;
        }
        else
        {
            l_sValue = (CRSystem.instance.isGlobalRankRewardCompleteFlag == true) ? Localization.instance.Get("GlobalRanking_PrevWeekResult") : Localization.instance.Get("RewardMessage");
            m_RewardBtn.GetComponentInChildren<UISprite>().spriteName = "BTMyCar0_blue";
            m_RewardBtn.collider.enabled = true;
        }
        m_Labels[(int)eLabels.RewardBtn].text = l_sValue;
    }

    //나의 등급 
    void SetGradeLabel(GlobalRankingDefine.eClassType eClassType, int rankNum)
    {
        string l_sValue = string.Empty;
        // MaxCount is only a starting value. Every branch below replaces it.
        GlobalRankingDefine.eClassType l_iNextClassType = GlobalRankingDefine.eClassType.MaxCount;
        m_Labels[(int)eLabels.MyGrade].text = Localization.instance.Get("GlobalRanking_Grade_" + eClassType.ToString());
        m_classNameLabel.text = Localization.instance.Get("GlobalRanking_Grade_" + eClassType.ToString()) + " " + Localization.instance.Get("GlobalRanking_Class");
        GlobalRankingClassData l_ClassData = GlobalRankingDataBase.instance.GetClassData(eClassType);
        // Promotion lowers the enum value by one and demotion raises it by one. Legend_S is
        // excluded from the first and Iron from the second. The upgrade test runs first, so it
        // wins when both match. Example: with up range 5 and down range 30, rank 3 moves up, rank
        // 40 moves down and rank 10 stays.
        if (rankNum <= l_ClassData.m_UpGradeRange && eClassType != GlobalRankingDefine.eClassType.Legend_S )
        {
            // Concatenating a string with an enum calls ToString, so the key uses the neighbouring
            // member's name, the same form as the keys above.
            l_sValue = Localization.instance.Get("GlobalRanking_Grade_" + (eClassType-1));
            l_iNextClassType = eClassType - 1;
        }
        else if(rankNum >= l_ClassData.m_DownGradeRange && eClassType != GlobalRankingDefine.eClassType.Iron)
        {
            l_sValue = Localization.instance.Get("GlobalRanking_Grade_" + (eClassType + 1));
            l_iNextClassType = eClassType + 1;
        }
        else
        {
            l_sValue = Localization.instance.Get("GlobalRanking_Grade_" + eClassType.ToString());
            l_iNextClassType = eClassType;
        }
        
        m_Labels[(int)eLabels.NextGrade].text = l_sValue;

        SetGradeSprite(eClassType, l_iNextClassType);
    }

    string GetClassType(GlobalRankingDefine.eClassType eClassType)
    {
        string str = string.Empty;
        switch (eClassType)
        {
            case GlobalRankingDefine.eClassType.Legend_S:
            case GlobalRankingDefine.eClassType.Legend_A:
            case GlobalRankingDefine.eClassType.Legend_B:
            case GlobalRankingDefine.eClassType.Legend_C:
                str = "GlobalRanking_Grade_Legend";
                break;
            case GlobalRankingDefine.eClassType.Diamond_A:
            case GlobalRankingDefine.eClassType.Diamond_B:
            case GlobalRankingDefine.eClassType.Diamond_C:
                str = "GlobalRanking_Grade_Diamond";
                break;
            case GlobalRankingDefine.eClassType.Platinum_A:
            case GlobalRankingDefine.eClassType.Platinum_B:
            case GlobalRankingDefine.eClassType.Platinum_C:
                str = "GlobalRanking_Grade_Platinum";
                break;
            case GlobalRankingDefine.eClassType.Gold_A:
            case GlobalRankingDefine.eClassType.Gold_B:
            case GlobalRankingDefine.eClassType.Gold_C:
                str = "GlobalRanking_Grade_Gold";
                break;
            case GlobalRankingDefine.eClassType.Silver_A:
            case GlobalRankingDefine.eClassType.Silver_B:
            case GlobalRankingDefine.eClassType.Silver_C:
                str = "GlobalRanking_Grade_Silver";
                break;
            case GlobalRankingDefine.eClassType.Bronze_A:
            case GlobalRankingDefine.eClassType.Bronze_B:
            case GlobalRankingDefine.eClassType.Bronze_C:
                str = "GlobalRanking_Grade_Bronze";
                break;
        }
        Debug.Log("str : " + str);
        return str;
    }

    void SetGradeSprite(GlobalRankingDefine.eClassType CurrentClassType, GlobalRankingDefine.eClassType NextClassType)
    {
        // Sprite names use the same GlobalRanking_Grade_ plus enum-name pattern as the
        // localization keys, so the atlas needs one sprite per class. MakePixelPerfect resizes
        // each sprite to its new source image.
        m_Sprits[(int)eSprits.CurrentClassMark].spriteName = "GlobalRanking_Grade_" + CurrentClassType.ToString();
        m_classMarkSprite.spriteName = "GlobalRanking_Grade_" + CurrentClassType.ToString();
        m_Sprits[(int)eSprits.NextClassMark].spriteName = "GlobalRanking_Grade_" + NextClassType.ToString();
        m_classMarkSprite.MakePixelPerfect();
        m_Sprits[(int)eSprits.NextClassMark].MakePixelPerfect();
        m_Sprits[(int)eSprits.CurrentClassMark].MakePixelPerfect();
    }

    //나의 포인트
    void SetPointLabel(float point)
    {
        // Init passes the point value from its argument. The popup callbacks pass the value
        // currently stored in GlobalRankingDataBase.
        string l_sValue = string.Format(Localization.instance.Get("GlobalRanking_PointValue"), point);
        m_Labels[(int)eLabels.MyPointValue].text = l_sValue;
    }

    //나의 랭킹
    void SetRateLabel(string RankRate)
    {
        if (System.Convert.ToDouble(RankRate) < 0) //순위가 안구해질경우 순위 표시 100으로 수정
        {
            RankRate = "100";
        }
        string l_sValue = string.Format(Localization.instance.Get("GlobalRanking_Rank"), RankRate);
        m_Labels[(int)eLabels.MyRankRate].text = l_sValue;
    }

    void SetDownGradeLabel(GlobalRankingDefine.eClassType rankingClassType)
    {
        GlobalRankingClassData l_ClassData = GlobalRankingDataBase.instance.GetClassData(rankingClassType);
        string l_sValue = string.Empty;
        // A demotion threshold of 100 or more is shown as no demotion for the class. Otherwise the
        // range runs from the threshold to 100; for example, 80 gives 80 and 100 as the format
        // arguments.
        if (l_ClassData.m_DownGradeRange >= 100)
        {
            l_sValue = Localization.instance.Get("GuestLogin_CantDegrade");
        }
        else
        {
            l_sValue = string.Format(Localization.instance.Get("GlobalRankingDesc_2"), l_ClassData.m_DownGradeRange, 100);
        }
        m_Labels[(int)eLabels.DownGradeRank].text = l_sValue;
    }

    void SetUpGradeLabel(GlobalRankingDefine.eClassType rankingClassType)
    {
        GlobalRankingClassData l_ClassData = GlobalRankingDataBase.instance.GetClassData(rankingClassType);
        string l_sValue = string.Empty;
        // An upgrade threshold of 0 or less is shown as no promotion. Otherwise the range runs
        // from 1 to the threshold; for example, 10 gives 1 and 10.
        if (l_ClassData.m_UpGradeRange <= 0)
        {
            l_sValue = Localization.instance.Get("GuestLogin_CantUpgrade");
        }
        else
        {
            l_sValue = string.Format(Localization.instance.Get("GlobalRankingDesc_1"), 1, l_ClassData.m_UpGradeRange);
        }
        m_Labels[(int)eLabels.UpGradeRank].text = l_sValue;
    }

    /// <summary>
    /// Opens the gacha popup only while the point gacha event is active. Its close callback
    /// refreshes the point label.
    /// </summary>
    void OnPointGotya()
    {
        //포인트 가챠 팝업 활성화 상태 체크
        if (EventDataBase.instance.pointGotyaDataBase.isEventActive)
        {
            UIGlobalRankingGotyaPopup.Create(m_GotyaPopHandle);
        }
        else
        {            
            PopUp.Create(PopUp.eStyle.Done, gameObject, string.Empty, string.Empty, "GlobalRanking_Gotya_Closed");
        }
    }

    void OnAcceptReward()
    {
        //지난주 보상 획득 데이터 체크
        GlobalRankingCommonData.RewardData l_rewardData = GlobalRankingDataBase.instance.GetCommonData().m_RewardData;        
        // This is the same class lookup SetRewardFrame uses, so the highlight frame matches
        // whether the result popup or the not-a-reward-user message appears.
        GlobalRankingClassData l_Classdata = GlobalRankingDataBase.instance.GetClassData(l_rewardData.m_LastWeekMyClassNo);
        if (l_Classdata == null)
        {
            PopUp.Create(PopUp.eStyle.Done, gameObject, string.Empty, string.Empty, "GlobalRanking_NotRewardUser");
        }
        else
        {
            UIGlobalRankingResultPopup.Create(m_ResultPopHandle);
        }
    }

    void OnInfoPop()
    {
        UIGlobalRankingInfoPopup.Create(m_InfoPopHandle);
    }
    
    void OnResultPopFinished(PopupResult result)
    {
        // Claiming a reward can change both the points and the reward flags, so the point label
        // and the button state are rebuilt from current data.
        SetPointLabel(GlobalRankingDataBase.instance.GetCommonData().m_MyCurrentPoint);
        SetRewardBtnState();
    }

    void OnInfoPopFinished(PopupResult result)
    {
        
    }

    void OnGotyaPopFinished(PopupResult result)
    {
        SetPointLabel(GlobalRankingDataBase.instance.GetCommonData().m_MyCurrentPoint);        
    }

    /// <summary>
    /// Indices into m_Labels. The numeric order must match the inspector order of that array, so
    /// inserting a member shifts every label after it.
    /// </summary>
    public enum eLabels
    {
        DownGradeRank = 0,
        MyRankRate,
        MyPointValue,
        MyGrade,
        NextGrade,
        EndTimer_Time,
        UpGradeRank,
        RewardBtn,
        MaxCount,
    }
    /// <summary>
    /// Indices into m_Sprits, with the same ordering rule as eLabels.
    /// </summary>
    public enum eSprits
    {
        CurrentClassMark = 0,
        NextClassMark,
        RewardBtn,
        MaxCount,
    }
}
