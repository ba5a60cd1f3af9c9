/*
 * Popup stage for the gift page. The constructor sets the stage type to Gift and adds one OneDay
 * condition, initialized with "OpenGiftTutorial", to its condition group. When run, it resets the
 * inherited popup state and checks the group. Only on a pass does it flag the state, open
 * GiftTutorialPop with the inherited result handle and wait in PopupResultCheck. MakeInstance
 * creates the component on a fresh GameObject that is kept across scene loads.
 */
using System.Collections;
using UnityEngine;

public class NotifyPopupStageGiftPage : NotifyPopupStage
{
    public class PopupCondition
    {
        public NotifyPopupCondition.ConditionGroup m_GiftTutorialPop    = new NotifyPopupCondition.ConditionGroup();
    }
    
    private PopupCondition      m_PopupCondition    = new PopupCondition();
    public NotifyPopupStageGiftPage() : base ()
    {
        m_eStageType        = NotifyPopupDatabase.eStageType.Gift;
        _BuildGiftTutorialCondition();
    }
    
    public static NotifyPopupStageGiftPage MakeInstance()
    {
        NotifyPopupStageGiftPage    pResultInstance     = null;
        // The component is added through the constructor's type array, so GetComponent below
        // returns that same instance.
        var                         pNewGameobject      = new GameObject("Temp Instance of " + typeof(NotifyPopupStageGiftPage).ToString(), new System.Type[]{typeof(NotifyPopupStageGiftPage)});
        
        DontDestroyOnLoad(pNewGameobject);
        
        pResultInstance         = pNewGameobject.GetComponent<NotifyPopupStageGiftPage>();
        
        return pResultInstance;
    }     
    
    protected override IEnumerator  _Execute()
    {
        // The coroutine is named by string, so renaming PopGiftTutorial breaks this call without
        // any compile error.
        yield return StartCoroutine("PopGiftTutorial");
    }
    
    private IEnumerator    PopGiftTutorial    ()  
    {
        ResetPopupStateData();
        // When the condition fails, the stage ends at once without a popup.
        if (m_PopupCondition.m_GiftTutorialPop.Check() == true)
        {
            m_PopupStateData.isPassCondition                 = true;
            
            GiftTutorialPop.Create(m_PopupResultHandle);
            yield return StartCoroutine("PopupResultCheck");
        }
    }      
    
    private void _BuildGiftTutorialCondition()
    {
        NotifyPopupCondition.OneDay     pResultCondition    = new NotifyPopupCondition.OneDay();
        pResultCondition.Init("OpenGiftTutorial");
        m_PopupCondition.m_GiftTutorialPop.AddCondition(pResultCondition);
    }          
}
