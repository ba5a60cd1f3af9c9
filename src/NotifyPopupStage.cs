/*
 * Base for a stage of notification popups. Execute starts a coroutine that runs the subclass's
 * _Execute to the end and then calls the registered finish handle with the stage type. Popup
 * choices arrive through ResultHandle, which marks PopupStateData as received and stores the
 * result, so a subclass can wait for the reply before going on.
 */
using UnityEngine;
using System.Collections;


//=====================================================================
// 스테이지 단위 체크... 
//=====================================================================


public class NotifyPopupStage : MonoBehaviour
{
    // 조건 상태 확인 
    public class PopupStateData
    {
        /// <summary>
        /// Reset clears all three fields so the next popup's reply is not confused with an earlier
        /// one.
        /// </summary>
        protected bool m_IsRecive;
        public bool isRecive
        {
            get { return m_IsRecive; }
            set { m_IsRecive = value; }
        }
        protected PopupResult m_Result;
        public PopupResult result
        {
            get { return m_Result; }
            set { m_Result = value; }
        }

        //---------------------------------
        protected bool m_IsPassCondition;
        public bool isPassCondition
        {
            get { return m_IsPassCondition; }
            set { m_IsPassCondition = value; }
        }

        public void Reset()
        {
            m_IsPassCondition = false;
            m_IsRecive = false;
            m_Result = null;
        }
    }


    //--------------------------------------------------------
    // 스테이지 가동이 끝낫음을 통지받기 원하는 놈이등록 
    public delegate void FinishHandle( NotifyPopupDatabase.eStageType stageType);
    protected NotifyPopupDatabase.eStageType m_eStageType;
    protected FinishHandle m_FinishHandle;
    // 팝업 선택 결과를 알려주는 곳.
    protected PopupStd.ResultHandle m_PopupResultHandle;

    protected PopupStateData    m_PopupStateData = new PopupStateData();


    //--------------------------------------------------------
    public NotifyPopupStage()
    {
        // The private ResultHandle is wrapped once here, so subclasses can pass
        // m_PopupResultHandle to the popups they open.
        m_PopupResultHandle = ResultHandle;
    }
    public NotifyPopupDatabase.eStageType stageType
    {
        set { m_eStageType = value; }
        get { return m_eStageType; }
    }

    public void ResetPopupStateData()
    {
        m_PopupStateData.Reset();
    }

    //--------------------------------------------------------
    public void SetFinishEvent( FinishHandle handle )
    {
        m_FinishHandle = handle;
    }
    protected void _Finish()
    {
        if ( m_FinishHandle != null )
        {
            m_FinishHandle( m_eStageType );
        }
    }

    public void Execute()
    {
        // A coroutine started by name has to be an IEnumerator method on this MonoBehaviour, and
        // it runs only while the GameObject is active.
        StartCoroutine("DoExecute");
    }
    protected IEnumerator DoExecute()
    {
        // Waiting on the nested coroutine makes _Finish run only after the subclass sequence ends.
        // The base _Execute just waits one frame.
        yield return StartCoroutine( "_Execute" );
        _Finish();
    }
    protected virtual IEnumerator _Execute()
    {
        yield return null;
    }


    // 각 resumeset들이 선택한 결과를 알려줌.
    private void ResultHandle( PopupResult Result )
    {
        m_PopupStateData.isRecive = true;
        m_PopupStateData.result = Result;
    }

    //---------------------------------------------------
    // 콜백체크
    private IEnumerator PopupResultCheck()
    {
        // Polls once per frame until a result arrives. isRecive stays true until
        // ResetPopupStateData is called.
        while ( true )
        {
            yield return null;

            if ( m_PopupStateData.isRecive ) 
            {
                break;
            }
        }
    }
};
