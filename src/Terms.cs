/*
 * Terms acceptance popup that shows two terms pages in native web views and enables OK only when
 * both checkboxes are ticked. Show places the two web views from four marker objects, indexed by
 * ePos, converted to screen rectangles through the parent camera. OnOkTerms closes both views by
 * their URLs, reports Done through the result handle and hides the popup.
 */
using UnityEngine;

public class Terms : MonoBehaviour
{
    /// <summary>
    /// The values index posObject, so the array order in the inspector must follow Left,
    /// LeftBottom, Right, RightBottom.
    /// </summary>
    public enum ePos
    {
        Left,
        LeftBottom,
        Right,
        RightBottom,
    }
    public UICheckbox checkButton1;
    public UICheckbox checkButton2;
    public UIButton okButton;
    public UILabel okMent1;
    public UILabel okMent2;
    public UISprite okButtonSprite;

    private PopupStd.ResultHandle m_ResultHandle;

    public GameObject[] posObject;
    void Awake()
    {
    }

	void Start () {
    }

    UnityEngine.Camera GetCamera(Transform trans)
    {
        // The camera is expected on the direct parent. If it or the parent is missing, the error
        // is logged, and Show then fails when it dereferences null.
        UnityEngine.Camera cam = trans.parent != null ? trans.parent.GetComponent<UnityEngine.Camera>() : null;

        if (cam == null)
        {
            UnityEngine.Debug.LogError("Terms : Not found camera..");
        }

        return cam;
    }

    public void Show(PopupStd.ResultHandle resultHandle)
    {
        NNUtil.SetActive(gameObject, true);
        m_ResultHandle = resultHandle;
        // OK starts disabled; UpdateOKButtonUI then sets it from the checkbox states, which may
        // already be ticked from an earlier showing.
        okButton.isEnabled = false;
        UpdateOKButtonUI();

        UnityEngine.Camera cam = GetCamera(transform);

        Vector3 lp = cam.WorldToScreenPoint(posObject[(int)ePos.Left].transform.position);
        Vector3 lbp = cam.WorldToScreenPoint(posObject[(int)ePos.LeftBottom].transform.position);
        Vector3 rp = cam.WorldToScreenPoint(posObject[(int)ePos.Right].transform.position);
        Vector3 rbp = cam.WorldToScreenPoint(posObject[(int)ePos.RightBottom].transform.position);

        int lx = (int)lp.x;
        // The flip turns the camera's bottom-up Y into a top-down offset, and each page's size is
        // the difference to its bottom marker.
        int ly = Screen.height - (int)lp.y;

        int lw = (int)(lbp.x - lx);
        int lh = Screen.height - (int)lbp.y - ly;

        int rx = (int)rp.x;
        int ry = Screen.height - (int)rp.y;

        int rw = (int)(rbp.x - rx);
        int rh = Screen.height - (int)rbp.y - ry;

        Plugins.CreateWebView(lx, ly, lw, lh, Glocalization.instance.address.accepTermsURLFirst);
        Plugins.CreateWebView(rx, ry, rw, rh, Glocalization.instance.address.accepTermsURLSecond);

        // The popup moves 150 units back along z only after the web view rectangles are measured,
        // so the move does not change them.
        gameObject.transform.localPosition -= new Vector3(0, 0, 150);
        UnityEngine.Debug.Log("lpx : " + lx + "lpy : " + ly + "lw : " + lw + "lh : " + lh);
        UnityEngine.Debug.Log("rpx : " + rx + "rpy : " + ry + "rw : " + rw + "rh : " + rh);
    }

    void OnCheck1()
    {
        if (checkButton1.isChecked)
        {
            // Ticked text turns orange (245, 149, 47 on a 0-255 scale), and unticked text goes
            // back to white.
            okMent1.color = new Color(245f / 255f, 149f / 255f, 47f / 255f, 1);
        }
        else
        {
            okMent1.color = new Color(1f, 1f, 1f, 1);
        }

        UpdateOKButtonUI();
    }


    void OnCheck2()
    {
        if (checkButton2.isChecked)
        {
            okMent2.color = new Color(245f / 255f, 149f / 255f, 47f / 255f, 1);
        }
        else
        {
            okMent2.color = new Color(1f, 1f, 1f, 1);
        }

        UpdateOKButtonUI();
    }

    void UpdateOKButtonUI()
    {
        if (checkButton1.isChecked && checkButton2.isChecked)
        {
            okButton.isEnabled = true;
        }
        else
        {
            okButton.isEnabled = false;
        }
    }

    void OnOkTerms()
    {
        Plugins.DestroyWebView(Glocalization.instance.address.accepTermsURLFirst);
        Plugins.DestroyWebView(Glocalization.instance.address.accepTermsURLSecond);

        if (m_ResultHandle != null)
        {
            PopupResult popupResult = new PopupResult();
            popupResult.resultType = PopupResult.eResultType.Done;
            // Done is the only result sent; no path here reports a refusal.
            m_ResultHandle(popupResult);
        }

        NNUtil.SetActive(gameObject, false);
    }
}
