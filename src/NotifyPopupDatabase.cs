/*
 * A lazily created singleton holding shared notify-popup state. When first built, it compares
 * today's date with the one stored in PlayerPrefs and sets isNewDay when they differ, saving the
 * new date.
 */
using UnityEngine;



//================================================================
// 전역데이터 
//================================================================
public class NotifyPopupDatabase
{
    // Stage 타입
    public enum eStageType
    { 
        None = 0,

        Lobby,          // 로비씬
        MyCarHouse,     // 차고씬
        InviteFriend,
        Driver,       // 드라이버 상점
        Shop,           // 상점
        Gift,
        MaxCount 
    }

    private static NotifyPopupDatabase ms_Instance = null;
    public static NotifyPopupDatabase instance
    {
        get
        {
            if (ms_Instance == null)
            {
                ms_Instance = new NotifyPopupDatabase();
                ms_Instance.Build();
            }
            return ms_Instance;
        }
    }

    protected bool m_IsNewDay;
    public bool isNewDay { get { return m_IsNewDay; } }

    protected void Build()
    {
        _BuildNewDay();
    }

    protected void _BuildNewDay()
    {
        // The local date is compared as a string. The "Nothing" default makes the very first run
        // count as a new day. Because Build runs only once, isNewDay stays fixed for the rest of
        // the session.
        System.DateTime kDT = System.DateTime.Now;

        string strDatePre = PlayerPrefs.GetString( "NotifyPopupTodayCheck", "Nothing");
        if (strDatePre != kDT.Date.ToString() )
        {
            m_IsNewDay = true;
            PlayerPrefs.SetString("NotifyPopupTodayCheck", kDT.Date.ToString());
        }
        else
        {
            m_IsNewDay = false;
        }
    }
};
