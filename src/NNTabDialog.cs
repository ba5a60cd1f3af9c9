/*
 * Builds one NNTabDialogPageData child per tab in Awake, wiring each to its page object and
 * optional checkbox, then shows one page at a time. OnActive picks either the first visible tab or
 * the last remembered tab. Every switch goes through _ChangeActiveTab, which deactivates the
 * previous page, activates the new one and calls OnChangedTab. Because it derives from
 * NNTabDialogPage, it can itself be a page of another tab dialog. A root dialog activates itself
 * in Start unless isRootDialogAutoActive was turned off.
 */
using UnityEngine;
using System.Collections.Generic;

public class NNTabDialog : NNTabDialogPage
{
    //해당 탭 다이어로그 사용할때 탭 갯수, 탭 객체들을 Instantiate 한다, 안에 들어갈 Dialog의 Depth는 점점 빨라진다 
    public  int             m_TabCount = 0;
    public  UICheckbox[]    m_TabCheckBoxArray = null;        // 체크 박스, 없을 경우 null 로 설정해 줄 것
    public  GameObject[]    m_TabPageArray = null;            // 실제 생성될 탭 페이지들 프리팹으로 만들어져있거나 연결되있는 상태, 자기 자신 객체이면 넘어간다.
    public  int             m_FirstVisibleTabIndex = 0;       // m_IsRememberPrevTabIndexOnReActive 설정과 연관지어서 처음에 활성화 시킬 page index를 설정 해 둘 것
    public  bool            m_IsRememberPrevTabIndexOnReActive = false; // true 일 경우 ReActive 시 이전 Tab Page를 활성화 시킴, false 일 경우 m_FirstVisibleTabIndex 로 활성화

    // 기타 설정
    public bool         m_IsRootDialog = false;                  // Tab 제에 제일 처음에 컨어야할 경우 true, 아니면 false

    /// <summary>
    /// While true, every tab change is refused, forced ones included, and all checkboxes are
    /// disabled.
    /// </summary>
    protected bool                m_IsLockTabChange   = false;

    
    protected List<NNTabDialogPageData>   m_PageDataList = new List<NNTabDialogPageData>();
    public bool isRootDialogAutoActive { get { return m_IsRootDialogAutoActive; } set { m_IsRootDialogAutoActive = value; } }

    /// <summary>
    /// Tab currently shown, or -1 when none is; OnDeactive resets it to -1.
    /// </summary>
    protected int                         m_CurrentActiveTabIndex = -1;
    /// <summary>
    /// Last tab shown; kept across OnDeactive so OnActive can return to it and OnChangedTab can
    /// report it as the previous tab.
    /// </summary>
    protected int                         m_SaveCurrentTabIndex = -1;

    protected bool                        m_IsRootDialogAutoActive = true;

    protected override void  Awake()
    {
        base.Awake();

        // A failed check stops initialization, so no page data is created.
        if (!_IsValidSetup())
        {
            return;
        }

        // OnInitialize runs before the page data exists; OnFinalInitialize runs after every page
        // is built.
        OnInitialize();

        for (int i = 0; i < m_TabCount; ++i)
        {
            NNTabDialogPageData TabPageData = NNTabDialogPageData.MakeInstance(gameObject);
            UICheckbox  PageCheckBox = null;
            // The checkbox array may be null or shorter than the tab count; tabs without a box get
            // null.
            if (m_TabCheckBoxArray != null && m_TabCheckBoxArray.Length > i)
            {
                PageCheckBox = m_TabCheckBoxArray[i];
            }
            TabPageData.Init(i, m_TabPageArray[i], PageCheckBox, this);
            m_PageDataList.Add(TabPageData);
        }

        OnFinalInitialize();
    }

    protected override void Start()
    {
        base.Start();
        // Only a root dialog starts itself; nested dialogs are activated through their parent's
        // page data.
        if (m_IsRootDialog && isRootDialogAutoActive)
        {
            OnActive();
        }
    }

    public void SetActiveTab( int tabIndex )
    {
        _ChangeActiveTab(tabIndex, false);
    }

    public void SetLockTabChange(bool isLock)
    {
        // Checkboxes are disabled while locked and enabled again on unlock.
        m_IsLockTabChange = isLock;
        
        foreach(NNTabDialogPageData pageData in m_PageDataList)
        {
            pageData.SetEnableCheckBox(!m_IsLockTabChange);
        }
    }

    public override void OnInitialize()
    {
        base.OnInitialize();
         //각 Child 콜백 호출 순을 변경하지 마시오.
    }

    protected virtual void OnFinalInitialize()
    {
    }


    protected override void Update()
    {
        base.Update();
    }

    protected void _AllVisibleCheckBox( bool visible )
    {
        foreach (NNTabDialogPageData pageData in m_PageDataList )
        {
            pageData.SetVisibleCheckBox(visible);
        }
    }

    public override void OnActive()
    {
        base.OnActive();

        // Example: the first activation has m_SaveCurrentTabIndex at -1 and shows
        // m_FirstVisibleTabIndex; after tab 2 was shown, reactivation returns to tab 2 only when
        // m_IsRememberPrevTabIndexOnReActive is true.
        int TargetTabindex = 0;
        if (m_SaveCurrentTabIndex == -1)
        {
            TargetTabindex = m_FirstVisibleTabIndex;
        }
        else
        {
            if (m_IsRememberPrevTabIndexOnReActive == false)
            {
                TargetTabindex = m_FirstVisibleTabIndex;
            }
            else
            {
                TargetTabindex = m_SaveCurrentTabIndex;
            }
        }

        // Forced so the chosen page is activated even if its index equals the current one.
        _ChangeActiveTab(TargetTabindex, true);
    }

    public override void OnDeactive()
    {
        base.OnDeactive();
        // Uses the saved index because it still names the page that was last shown.
        NNTabDialogPageData prevPageData = _GetTabData(m_SaveCurrentTabIndex);
        if (prevPageData != null)
        {
            prevPageData.SetDeactive();
        }

        // With -1 here, the next switch has no previous page to deactivate.
        m_CurrentActiveTabIndex = -1;
    }

    /// <summary>
    /// force only skips the same-tab check; the index check and the lock still apply.
    /// </summary>
    public void _ChangeActiveTab( int tabIndex, bool force )
    {
        if ( !_IsValidTabIndex( tabIndex ) )
        {
            return;
        }

        if (!force)
        {
            if (m_CurrentActiveTabIndex == tabIndex)
            {
                return;
            }
        }

        if (m_IsLockTabChange)
        {
            return;
        }

        _DoChangeTab( tabIndex );
    }

    bool _IsValidSetup()
    {
        bool    isError = false;
        if (m_TabCount != m_TabPageArray.Length)
        {
            isError = true;
        }

        if (!isError)
        {
            // The first visible index must be below the tab count.
            if (m_FirstVisibleTabIndex >= m_TabCount)
            {
                isError = true;
            }
        }
        
        if(isError)
        {
            Debug.LogError("[ NNTabDialog ] Fail Awake");
            return false;
        }

        return true;     
    }

    void _DoChangeTab( int tabIndex )
    {
        NNTabDialogPageData prevPageData = _GetTabData(m_CurrentActiveTabIndex);
        NNTabDialogPageData curPageData = _GetTabData(tabIndex);

        if (prevPageData != null)
        {
            prevPageData.SetDeactive();
        }
        curPageData.SetActive();
        // Called before m_SaveCurrentTabIndex is updated, so prevTabIndex is the last tab shown;
        // e.g. going from tab 1 to tab 3 reports (1, 3), and after OnDeactive then OnActive it
        // still reports the tab shown before deactivation.
        OnChangedTab(m_SaveCurrentTabIndex, tabIndex);
        m_SaveCurrentTabIndex = tabIndex;

        m_CurrentActiveTabIndex = tabIndex;
        
    }

    public virtual void OnChangedTab(int prevTabIndex, int curTabIndex)
    {

    }

    NNTabDialogPageData _GetTabData( int tabIndex )
    {
        // Negative indexes, such as the -1 "no tab" value, yield null.
        if (tabIndex < 0)
        {
            return null;
        }
        return m_PageDataList[tabIndex];
    }


    bool _IsValidTabIndex( int tabIndex )
    {
        // Rejects any index at or beyond m_TabCount.
        if( tabIndex >= m_TabCount )
        {
            return false;
        }
        return true;
    }

}
