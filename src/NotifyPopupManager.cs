/*
 * Runs notify-popup stages one at a time. Execute queues a stage type and starts it only when the
 * queue was empty. The running stage stays at the head of the queue until its finish callback,
 * OnFinishStage, dequeues it and starts the next one. When the queue drains, or when the
 * localisation config disables the popup system, OnNotifyPopupAllFinishEvent is raised. Stages are
 * created and registered by their stageType when the singleton is first accessed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


//=============================================================
// Stage관리 
//=============================================================
public class NotifyPopupManager
{
    public delegate void OnNotifyPopupAllFinishHandle();
    public event OnNotifyPopupAllFinishHandle OnNotifyPopupAllFinishEvent;  // 하나라도 시퀀스가 실행되었다가 끝이 나면 호출됨.
    

    protected static NotifyPopupManager ms_Instance = null;
    public static NotifyPopupManager instance
    {
        get
        {
            if (ms_Instance == null)
            {
                ms_Instance = new NotifyPopupManager();
                ms_Instance.Build();
            }
            return ms_Instance;
        }
    }

    //----------------------------------------------------------------
    // 스테이지 저장소 
    protected IDictionary<NotifyPopupDatabase.eStageType, NotifyPopupStage> m_StageContainer; // 특정 스테이지 실행요청 영역
    // 실행 커맨드 대기 영역
    protected Queue<NotifyPopupDatabase.eStageType> m_CommandWaitQueue = new Queue<NotifyPopupDatabase.eStageType>();

    /// <summary>
    /// One cached delegate is handed to every stage, so each stage reports completion back to
    /// OnFinishStage.
    /// </summary>
    NotifyPopupStage.FinishHandle m_SelfFinishHandle;

    protected void Build()
    {
        m_StageContainer = new Dictionary<NotifyPopupDatabase.eStageType, NotifyPopupStage>();
        m_SelfFinishHandle = OnFinishStage;

        // 등록 

        NotifyPopupStageLobby kLobby = NotifyPopupStageLobby.MakeInstance();
        _AddStage(kLobby);

        NotifyPopupStageMyCarHouse kMyCarHouse = NotifyPopupStageMyCarHouse.MakeInstance();
        _AddStage(kMyCarHouse);

        NotifyPopupStageInviteFriend kInviteFriend = NotifyPopupStageInviteFriend.MakeInstance();
        _AddStage(kInviteFriend);

        NotifyPopupStageShopPage kShopPage = NotifyPopupStageShopPage.MakeInstance();
        _AddStage(kShopPage);

        NotifyPopupStageDriverPage kDriverPage = NotifyPopupStageDriverPage.MakeInstance();
        _AddStage(kDriverPage);

        NotifyPopupStageGiftPage kGiftPage = NotifyPopupStageGiftPage.MakeInstance();
        _AddStage(kGiftPage);
    }

    //-------------------------------------------------
    // 스테이지 추가
    protected void _AddStage( NotifyPopupStage Stage )
    {
        // A second stage with the same stageType is dropped with a warning, so the first
        // registration wins.
        if ( m_StageContainer.ContainsKey( Stage.stageType ) )
        {
            Debug.LogWarning("NotifyPopupManager::_AddStage");
            return;
        }
        Stage.SetFinishEvent(m_SelfFinishHandle);
        m_StageContainer.Add( Stage.stageType, Stage );
    }



    //--------------------------------------------
    // FinishEvent 콜백 
    public void OnFinishStage( NotifyPopupDatabase.eStageType Type )
    {
        // Removes the head, which is the stage that was running. Then it starts the next queued
        // stage, or raises the all-finish event if none is left.
        m_CommandWaitQueue.Dequeue();
        _DoRunCommand();
    }

    //--------------------------------------------
    // 다음 스테이지 실행 요청 

    public void Execute( NotifyPopupDatabase.eStageType Type )
    {
        if ( Type == NotifyPopupDatabase.eStageType.None)
            return;
        // Type values outside the range between None and MaxCount are ignored without notice.
        if ( Type >= NotifyPopupDatabase.eStageType.MaxCount)
            return;

        if( !Glocalization.instance.system.enableNotifyPopupSystem)
        {
            _DispatchAllFinishEvent();
            return;
        }

        m_CommandWaitQueue.Enqueue( Type );
        // A count of 1 means nothing was running, so this call starts the stage. Otherwise the
        // type waits until the running stages ahead of it finish.
        if ( m_CommandWaitQueue.Count == 1 )
        {
            _DoRunCommand(); 
        }
    }

    protected void _DispatchAllFinishEvent()
    {
        if (OnNotifyPopupAllFinishEvent != null)
        {
            OnNotifyPopupAllFinishEvent();
        }
    }


    public void _DoRunCommand()
    {
        if( m_CommandWaitQueue.Count == 0)
        {
            _DispatchAllFinishEvent();
            return;
        }

        //-------------------------------------
        NotifyPopupDatabase.eStageType type = m_CommandWaitQueue.Peek();

        // The head is peeked, not dequeued, so the running stage stays queued until OnFinishStage.
        NotifyPopupStage kStage = m_StageContainer[type];
        if( kStage == null)
        {
            Debug.LogWarning("Fail _DoRunCommand() :"+ type.ToString());
            return;
        }

        kStage.Execute();
    }
};
