/*
 * Drives a title bar whose title and comment go through a LocalizePool. The comment also carries
 * the number of days left until the new week given in the login packet.
 */
using UnityEngine;

public class TitleMenu : MonoBehaviour {

    public enum eLabel
    {
        Title,
        Comment
    }

    public MainMenu mainMenu;

    string _title;
    public string title
    {
        set
        {
            _title = value;
            label.SetLocalize("Title_Label", title);
        }
        get { return _title; }
    }

    string _comment;
    public string comment
    {
        set
        {
            _comment = value;
            label.SetLocalize("Comment_Label", _comment, resetDay);
        }
        get { return _comment; }
    }

    int _resetDay;
    public int resetDay
    {
        // Recomputed from the login packet on every read.
        get { return GetNewWeekStart(); }
    }

    public GameObject background;

    public LocalizePool label;
    public UISprite clockSprite;


    int GetNewWeekStart()
    {
        // Defaults to 7 when no login packet has been stored. Otherwise newWeekStart is parsed as
        // yyyyMMdd and today is subtracted from it; a date three days ahead gives 3.
        int remainDate = 7;

        HTTP_Login recvPacket = (HTTP_Login)HTTP_Recv.instance.GetRecvData("HTTP_Login");
        if (recvPacket != null)
        {
            System.DateTime NowDateTime = System.DateTime.Today;
            string strNewWeekStart = recvPacket.newWeekStart;
            System.DateTime dateTime = System.DateTime.ParseExact(strNewWeekStart, "yyyyMMdd", null);
            remainDate = (dateTime - NowDateTime).Days;
        }

        return remainDate;
    }

    void Awake()
    {
        LocalizePool.CreateLocalizeObject();

        // Falls back to a LocalizePool on the same GameObject when none is assigned.
        if (label == null)
            label = GetComponent<LocalizePool>();    
    }

    // Use this for initialization
    void Start()
    {
        label.Init();
    }

    public void VisibleBackground(bool flag)
    {
        NGUITools.SetActive(background, flag);
    }


}
