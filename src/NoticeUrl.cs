/*
 * Shows a URL in a native web view laid over an NGUI popup. One Show overload parents the popup
 * under the object tagged Popup and can destroy it when the web view exits. The other skips
 * display when a PlayerPrefs key holds today's date, and it answers its response handle either at
 * once or in OnExit. _Show scales the object to the screen and turns two corner markers into the
 * web view rectangle. OnExit saves today's date when the checkbox is ticked.
 */
using UnityEngine;
using System;

public class NoticeUrl : MonoBehaviour
{
    public UILabel testLabel;
    public bool isDestory = false;
    public Title title;
    public UICheckbox checkBox;
    public GameObject topLeft;
    public GameObject bottomRight;
    public UISprite checkSprite;

    private string m_showKeyValue;
    private string noticeUrl;
    private bool m_IsCheckGabDay = false;

    private ResponseHandle.Handle m_ResponseHandle;

    void Awake()
    {
        NNUtil.SetActive(gameObject, false);
    }

	void Start () {
	}

    void OnCheck()
    {

    }

    /// <summary>
    /// URL 공지사항에서 사용됨.
    /// </summary>
    /// <param name="url"></param>
    /// <param name="destroy"></param>
    public void Show(string url, bool destroy)
    {
        // Clearing the flag makes OnExit skip the date save for plain URL notices, since no key
        // was given.
        m_IsCheckGabDay = false;
        GameObject popup = GameObject.FindGameObjectWithTag("Popup");
        if (popup != null)
        {
            transform.parent = popup.transform;

            transform.localPosition = new Vector3(0, 0, -20);
            transform.localRotation = Quaternion.identity;
            transform.localScale = Vector3.one;
        }

        _Show(url);
        isDestory = destroy;
    }

    /// <summary>
    /// 타이틀에서 이벤트 페이지에서 사용됨.
    /// </summary>
    /// <param name="handle"></param>
    /// <param name="url"></param>
    /// <param name="keyValue"></param>
    public bool Show(ResponseHandle.Handle handle, string url, string keyValue)
    {
        m_IsCheckGabDay = true;
        m_ResponseHandle = handle;
        m_showKeyValue = keyValue;

        // When the notice was already dismissed today, the handle is answered with success right
        // away and the popup never opens, so the caller gets false.
        if ( GetGapDay() == false )
        {
            ResponseResult responseResult = new ResponseResult();
            responseResult.InitSuccess(null);

            m_ResponseHandle(responseResult);
            m_ResponseHandle = null;

            return false;
        }

        _Show(url);

        return true;
    }

    private bool GetGapDay()
    {
        // The default "equal" means no date was ever stored, which counts as showing. A stored
        // text that Convert.ToDateTime can't read throws here.
        string regValue = PlayerPrefs.GetString(m_showKeyValue, "equal");
        if (regValue == "equal")
        {
            return true;
        }

        DateTime oldDay = Convert.ToDateTime(regValue);
        DateTime day = DateTime.Now;

        if (oldDay.Year == day.Year
            && oldDay.Month == day.Month
            && oldDay.Day == day.Day)
        {
            return false;
        }

        return true;
    }

    void OnExit()
    {
        if ( m_IsCheckGabDay && checkBox.isChecked )
        {
            DateTime day = DateTime.Now;
            PlayerPrefs.SetString(m_showKeyValue, day.ToString());
        }

        Plugins.DestroyWebView(noticeUrl);
        NNUtil.SetActive(gameObject, false);

        if ( m_ResponseHandle != null )
        {
            ResponseResult responseResult = new ResponseResult();
            responseResult.InitSuccess(null);
						m_ResponseHandle.Invoke(responseResult);
            m_ResponseHandle = null;
        }
    }

    void OnWebViewExit()
    {
        if (isDestory)
        {
            Plugins.DestroyWebView(noticeUrl);
            DestroyImmediate(gameObject);
        }
    }

    public void _Show(string url)
    {
        noticeUrl = url;
        NNUtil.SetActive(gameObject, true);
        Vector3 mp;

        mp = new Vector3();

        UIRoot root = transform.root.GetComponent<UIRoot>();

        mp.x = root.activeHeight * ((float)Screen.width / Screen.height);
        mp.y = root.activeHeight;
        mp.z = 0;

        Debug.Log("mp.x : " + mp.x + "mp.y : " + mp.y);

        // With activeHeight 320 on a 480 by 320 screen, mp.x is 480, so Sx is 1 - 260/480, about
        // 0.46, and Sy is 1 - 260/320, about 0.19.
        float Sx = mp.x / 480 - 260 / mp.x;
        float Sy = mp.y / 320 - 260 / mp.y;

        transform.localScale = new Vector3(Sx, Sy, 1);

        Camera cam = GOStatic.GetCamera(transform);
        Vector3 lp = cam.WorldToScreenPoint(topLeft.transform.position);
        Vector3 rp = cam.WorldToScreenPoint(bottomRight.transform.position);

        int lx = (int)lp.x;
        // WorldToScreenPoint measures Y from the bottom, so the value is flipped to a top-down
        // offset; for Screen.height 640 and lp.y 600, ly is 40.
        int ly = Screen.height - (int)lp.y;

        int lw = (int)(rp.x - lx);
        int lh = Screen.height - (int)rp.y - ly;

        Plugins.CreateWebView(lx, ly, lw, lh, noticeUrl);
    }
}
