/*
 * Per-tab object created by NNTabDialog. It owns the tab's page instance and optional checkbox,
 * hides the page after setup, and turns checkbox clicks into SetActiveTab messages to the parent
 * dialog. SetActive and SetDeactive keep the checkbox state in line with whether the page is
 * shown.
 */
using UnityEngine;

/// <summary>
/// 이 데이타 스크립트를 바탕으로 각 탭을 이루는 부착 물체들, 대표적으로 checkbox, object 가 있다.
/// </summary>
public class NNTabDialogPageData : MonoBehaviour
{
    /// <summary>
    /// Raised in the constructor and lowered in the finalizer; MakeInstance puts its current value
    /// in the new object's name.
    /// </summary>
    protected static int ms_InstanceIndex = 0;
    
    private NNTabDialogPageData()
    {
        ms_InstanceIndex++;
    }

    ~NNTabDialogPageData()
    {
        ms_InstanceIndex--;
    }

    /// <summary>
    /// Creates a new GameObject carrying this component and places it under the tab dialog's
    /// object; OnCheckBox relies on this to reach the dialog through transform.parent.
    /// </summary>
    public static NNTabDialogPageData MakeInstance(GameObject parentsObject)
    {
        GameObject newObject = new GameObject("--" + typeof(NNTabDialogPageData).ToString() + "(" + ms_InstanceIndex.ToString() + ")", typeof(NNTabDialogPageData)); 
        NNTabDialogPageData    newScript = newObject.GetComponent<NNTabDialogPageData>();
        NNUtil.SetParent(newObject, parentsObject, false);

        return newScript;
    }

    public void OnCheckBox( bool isChecked )
    {
        // Unchecking is ignored; only a checked box asks the parent dialog to switch to this tab.
        if (isChecked )
        {
            transform.parent.SendMessage("SetActiveTab", m_TabIndex);
        }   
    }

    public void Init( int tabIndex, GameObject prefab, UICheckbox pageButton, NNTabDialog parent)
    {
        m_TabIndex = tabIndex;
        m_PageButtionUI = pageButton;
        if (m_PageButtionUI != null)
        {
            // Routes the checkbox's change events to OnCheckBox on this object; the box starts
            // unchecked.
            m_PageButtionUI.eventReceiver = gameObject;
            m_PageButtionUI.functionName = "OnCheckBox";
            m_PageButtionUI.isChecked = false;
        }

        
        // 프리팹으로 받아서 Instantiate 하는 경우
        if( prefab.transform.parent == null )
        {
            // A parentless object is treated as a prefab and cloned; any other object is used as
            // is.
            m_PageObject = Instantiate( prefab ) as GameObject;
            m_Instance = m_PageObject.GetComponent<NNTabDialogPage>();
        }
        // Scene에 있는 객체를 받는 경우
        else
        {
            m_PageObject = prefab;
            m_Instance = m_PageObject.GetComponent<NNTabDialogPage>();
        }

        if (m_Instance == null)
        {
            // A page without an NNTabDialogPage component is logged and left uninitialized.
            Debug.LogError("[ NNTabDialog ] pagePrefab is not NNTabDialogPage Base");
            return;
        }

        // Awake Start 를 호출 시키고
        
        NNUtil.SetActive( m_Instance.gameObject, true );
        NNUtil.SetParent(m_Instance.gameObject, parent.gameObject, false);
        m_Instance.parents = parent;
        // NNTabDialog.Awake already calls OnInitialize, so nested tab dialogs are not initialized
        // a second time here.
        if (m_Instance as NNTabDialog == null)
        {
            m_Instance.OnInitialize();
        }

        // Pages start hidden; only SetActive shows one.
        NNUtil.SetActive( m_Instance.gameObject, false );
    }
    
    public void SetEnableCheckBox(bool isEnable)
    {
        if (m_PageButtionUI != null)
        {
            m_PageButtionUI.enabled = isEnable;
        }
    }
    
    public void SetVisibleCheckBox( bool visible )
    {
        if(m_PageButtionUI != null)
        {
            NNUtil.SetActive(m_PageButtionUI.gameObject, visible);   
        }
    }

    public void SetActive()
    {
        if( m_PageButtionUI != null )
        {
            NNUtil.SetActive(m_PageButtionUI.gameObject, true);   
            m_PageButtionUI.isChecked = true;
            // The shown tab's checkbox is checked and disabled so it cannot be clicked off;
            // SetDeactive unchecks and re-enables it.
            m_PageButtionUI.enabled = false;
        }

        m_IsActive = true;
        m_Instance.OnActive();
    }

    public void SetDeactive()
    {
        if (m_PageButtionUI != null)
        {
            m_PageButtionUI.isChecked = false;
            m_PageButtionUI.enabled = true;
        }

        m_IsActive = false;
        m_Instance.OnDeactive();
    }

    protected UICheckbox m_PageButtionUI = null;
    protected GameObject m_PageObject = null;
    protected int        m_TabIndex = 0;
    protected NNTabDialogPage m_Instance = null;
    protected bool       m_IsActive = false;
}
