/*
 * Popup stage for the driver page. Its constructor sets the stage type to Driver and builds a
 * condition group holding one OneDay condition initialized with "OpenDriverTutorial". When the
 * stage runs, _Execute resets the inherited popup state and checks that group. Only if the check
 * passes does it mark the condition as passed, create DriverTutorialPop bound to the inherited
 * result handle and wait on PopupResultCheck. MakeInstance builds the component on a new
 * GameObject that is kept across scene loads.
 */
using System.Collections;
using UnityEngine;

public class NotifyPopupStageDriverPage : NotifyPopupStage
{
    public class PopupCondition
    {
        public NotifyPopupCondition.ConditionGroup m_DriverTutorialPop      = new NotifyPopupCondition.ConditionGroup();
    }
    
    private PopupCondition      m_PopupCondition        = new PopupCondition();
    
    public          NotifyPopupStageDriverPage      () : base ()
    {
        m_eStageType            = NotifyPopupDatabase.eStageType.Driver;
        _BuildDriverTutorialCondition();
    }
    public static NotifyPopupStageDriverPage MakeInstance()
    {
        NotifyPopupStageDriverPage  pResultInstance         = null;
        // Passing the type array makes Unity add the component while it builds the object, so the
        // GetComponent call below finds it.
        var                         pNewGameobject          = new GameObject("Temp Instance of " + typeof(NotifyPopupStageDriverPage).ToString(), new System.Type[]{typeof(NotifyPopupStageDriverPage)});
        
        DontDestroyOnLoad(pNewGameobject);
        
        pResultInstance         = pNewGameobject.GetComponent<NotifyPopupStageDriverPage>();
        
        return pResultInstance;
    }      
    
    protected override IEnumerator  _Execute()
    {
        // Started by method name, so this string has to match PopDriverTutorial exactly or nothing
        // runs.
        yield return StartCoroutine("PopDriverTutorial");
    }
    
    private IEnumerator    PopDriverTutorial    ()  
    {
        ResetPopupStateData();
        // If the check fails, no popup is created and isPassCondition keeps the value
        // ResetPopupStateData gave it.
        if (m_PopupCondition.m_DriverTutorialPop.Check() == true)
        {
            m_PopupStateData.isPassCondition                 = true;
            
            DriverTutorialPop.Create(m_PopupResultHandle);
            yield return StartCoroutine("PopupResultCheck");
        }
    }    
    
    private void _BuildDriverTutorialCondition()
    {
        NotifyPopupCondition.OneDay     pResultCondition    = new NotifyPopupCondition.OneDay();
        pResultCondition.Init("OpenDriverTutorial");
        m_PopupCondition.m_DriverTutorialPop.AddCondition(pResultCondition);
    }        
}
