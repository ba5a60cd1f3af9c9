/*
 * Modal popup component driven by PhaseComponent phases. Create sets the Init phase, Init fills
 * the message label from a localisation key formatted with the stored arguments, and Update calls
 * phaseProc for the current phase every frame. The static Create factories destroy the current
 * popup, instantiate the popup prefab under the object tagged Popup, show the buttons that match
 * the eStyle and keep the new popup as the single current one. Button clicks report to a target
 * GameObject through SendMessage, or to a ResponseHandle callback, and then set the phase to
 * Release. The Release handler destroys the object.
 */
using UnityEngine;

public class PopUp : PhaseComponent
{
	[HideInInspector]
	public GameObject mTarget;
	[HideInInspector]
	public string mOkMethod;
	[HideInInspector]
	public string mCancelMethod;

	public LocalizePool localPool;

	[HideInInspector]
	public string key;
	[HideInInspector]
	public object[] list;

	public enum eStyle
	{
		Done = 0,
		OkCancel,
		Exit,
		None,
		YesNo,
		OkQuestion,

        ReBuyCancel,    // 재구매/취소 기능
        VersusMenu,
        Ok,
        GuestLogin,  // 게스트 -> 약관에 동의/다음에
	};
	public enum eButtonType
	{
		Ok = 0,
		Cancel,
		Done,
		Exit,

		MAX_COUNT_BUTTON_TYPE,
	}
	public eStyle style;
	/// <summary>
	/// Indexed by eButtonType, so the array must hold the Ok, Cancel, Done and Exit buttons in that
	/// order.
	/// </summary>
	public UIButton[] button;

    /// <summary>
    /// Only one popup is tracked. Creating another one destroys the previous one first.
    /// </summary>
    static private PopUp currentPopup = null;
    static public PopUp GetCurrentPopUp()
    {
        return currentPopup;
    }

    //----------------------------------------------------
    private ResponseHandle.Handle m_ResponseHandle;

	protected override void Awake()
	{
		base.Awake();

		if(localPool == null)
		{
			localPool = GetComponent<LocalizePool>();
		}

		if(localPool)
		{
			localPool.Init();
		}

        m_ResponseHandle = null;
    }

	void Update()
	{
		// phase is used as an index into phaseProc, so every ePhase value needs a handler there.
		phaseProc[(int)phase]();
	}

	// single frame
	public override void Create()
	{
		phase = ePhase.Init;
	}
	public override void Init()
	{
		UILabel label = localPool.GetLabel("PopupMent_Label");

		string text = Localization.instance.Get(key);
		// string.Format fills the {0}, {1} and later placeholders of the localised text with the
		// params given to Create.
		text = string.Format(text, list);
		label.text = text;

        phase = ePhase.Process;
	}
	public override void Process()
	{
		// real procss
	}
	public override void Clear()
	{
		// Clear
	}
	public override void Release()
	{
		DestroyImmediate(this.gameObject);
	}



	static public PopUp Create(eStyle type, GameObject target, string ok, string cancel, string commentKey, params object[] param)
	{
		// Destroys any current popup that is not already releasing before the new one is made.
		ReleaseObject();

		// create object
		GameObject obj = Instantiate(Resources.Load("UI/Prefabs/popup")) as GameObject;

		// parent reset
		GameObject currentPanel = GameObject.FindGameObjectWithTag("Popup");
		// Without a panel tagged Popup, the popup keeps the prefab's own transform at the scene
		// root.
		if(currentPanel != null)
		{
			obj.transform.parent = currentPanel.transform;
			obj.transform.localPosition = new Vector3(0.0f, 0.0f, -215.0f);
			obj.transform.localRotation = Quaternion.identity;
			obj.transform.localScale = Vector3.one;
		}

		// initialize
		PopUp popUp = obj.GetComponent<PopUp>();
		popUp.key = commentKey;
		popUp.list = param;
		popUp.mTarget = target;
		popUp.mOkMethod = ok;
		popUp.mCancelMethod = cancel;
		popUp.SetType(type);

        currentPopup = popUp;

        // Buttons start disabled; OnFinishEvent enables them.
        popUp.Enable(false);
		return popUp;
	}
    static public PopUp Create(Vector3 transform, eStyle type, GameObject target, string ok, string cancel, string commentKey, params object[] param)
    {
        PopUp popUp = Create(type, target, ok, cancel, commentKey, param);
        popUp.transform.localPosition = transform;

        return popUp;
    }

    static public PopUp CreateByHandle(eStyle type, ResponseHandle.Handle handle, string ok, string cancel, string commentKey, params object[] param)
    {
        // The target is null, so only the handle receives the click result. The ok and cancel
        // strings become that result's message.
        PopUp popUp = Create(type, null, ok, cancel, commentKey, param);
        popUp.m_ResponseHandle = handle;

        return popUp;
    }
    static public PopUp CreateByHandle(Vector3 transform, eStyle type, ResponseHandle.Handle handle, string ok, string cancel, string commentKey, params object[] param)
    {
        PopUp popUp = CreateByHandle(type, handle, ok, cancel, commentKey, param);
        popUp.transform.localPosition = transform;

        return popUp;
    }



    public void Enable(bool flag)
    {
        foreach (UIButton oButton in button)
        {
            oButton.isEnabled = flag;
        }
    }


    public static void ReleaseObject()
    {
        if (currentPopup == null)
        {
            return;
        }

        // A popup already in the Release phase is not destroyed here, and currentPopup keeps
        // referring to it.
        if (currentPopup.phase == ePhase.Release)
        {
            return;
        }

        DestroyImmediate(currentPopup.gameObject);

        currentPopup = null;
    }

    /// <summary>
    /// Needs a current popup, and moves whichever popup was created last.
    /// </summary>
    static public void SetTransform(Vector3 popTransform)
    {
        currentPopup.gameObject.transform.localPosition = popTransform;
    }

    private void SetType(eStyle type)
    {
        // All buttons are hidden first, so only those named by the style become visible, and None
        // leaves every button hidden. For example, YesNo shows Ok labelled with key Yes and Cancel
        // labelled with key No.
        UnVisibleButton();

        switch (type)
        {
            case eStyle.Done:
                VisibleButton(eButtonType.Done, true, "Ok"); 
                break;
            case eStyle.OkCancel:
                VisibleButton(eButtonType.Ok, true, "Ok");
                VisibleButton(eButtonType.Cancel, true, "Cancel");
                break;
            case eStyle.Exit:
                VisibleButton(eButtonType.Exit, true, string.Empty );
                break;

            case eStyle.None:
                break;

            case eStyle.YesNo:
                VisibleButton(eButtonType.Ok, true, "Yes");
                VisibleButton(eButtonType.Cancel, true, "No");
                break;

            case eStyle.OkQuestion:
                VisibleButton(eButtonType.Ok, true, "Ok");
                VisibleButton(eButtonType.Cancel, true, "Question");
                break;

            case eStyle.ReBuyCancel:
                VisibleButton(eButtonType.Ok, true, "ReBuyToolBox");
                VisibleButton(eButtonType.Cancel, true, "Cancel");
                break;

            case eStyle.VersusMenu:
                VisibleButton(eButtonType.Done, true, "VersusPopupButton");
                break;

            case eStyle.Ok:
                VisibleButton(eButtonType.Done, true, "MessageOkBtn");
                break;

            case eStyle.GuestLogin:
                VisibleButton(eButtonType.Ok, true, "Join");
                VisibleButton(eButtonType.Cancel, true, "After");
                break;
        }
    }


    private void UnVisibleButton()
    {
        foreach (UIButton i in button)
        {
            NGUITools.SetActive (i.gameObject, false);
        }
    }

    private void VisibleButton(eButtonType type , bool flag, string stringKey)
    {
        // The enum value is cast to an index into button; for example, Cancel is index 1.
        NGUITools.SetActive (button[(int)type].gameObject, flag);

        UILabel buttonText = button[(int)type].GetComponentInChildren<UILabel>();
        if(buttonText != null)
        {
            buttonText.text = Localization.instance.Get(stringKey);
        }
    }

    private void OnOkClick()
    {
        if (mTarget != null && !string.IsNullOrEmpty(mOkMethod))
        {
            // DontRequireReceiver means a method missing on the target is skipped without error.
            mTarget.SendMessage(mOkMethod, SendMessageOptions.DontRequireReceiver);
        }

        if (m_ResponseHandle != null)
        {
            ResponseResult result = new ResponseResult();
            PopupResultData data = new PopupResultData();
            // The message carries the ok string. A handle caller can tell Ok from Cancel only by
            // comparing it with the strings passed to CreateByHandle.
            data.message = mOkMethod;
            result.InitSuccess(data);

            m_ResponseHandle(result);
        }

        // 나가는 처리
        phase = ePhase.Release;
    }

    private void OnCancelClick()
    {
        if (mTarget != null && !string.IsNullOrEmpty(mCancelMethod))
        {
            mTarget.SendMessage(mCancelMethod, SendMessageOptions.DontRequireReceiver);
        }

        if (m_ResponseHandle != null)
        {
            ResponseResult result = new ResponseResult();
            PopupResultData data = new PopupResultData();
            data.message = mCancelMethod;
            result.InitSuccess(data);

            m_ResponseHandle(result);
        }

        // 나가는 처리
        phase = ePhase.Release;
    }

    public void SetLabelSize( float x, float y )
    {
        UILabel label = localPool.GetLabel("PopupMent_Label");
        if ( label != null )
        {
            label.transform.localScale = new Vector3( x, y, 1.0f);
        }
    }

    //-----------------------------------------
    // 콜백 처리
    void OnFinishEvent()
    {
        // Re-enables the buttons that were disabled at creation.
        Enable(true);
    }

    public static void Show_AlreadyHaveGotYaCar()
    {
        Create(eStyle.Done, null, string.Empty, string.Empty, "GotYaPopMessage");
    }
};
