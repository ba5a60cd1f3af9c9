/*
 * Runs the options popup. Each switch sprite mirrors a flag kept in CRSystem. Sound and quality
 * flip locally, while the boast, gift and privacy switches send the opposite state to the server
 * and flip the local flag only after success. Account actions chain confirmation popups that call
 * methods on this object by name, then go to the social platform for logout or unregister;
 * withdrawal also sends a server command. Awake sets the label, delegates and button visibility,
 * and Start then draws every switch.
 */
using UnityEngine;
using System.Collections;

public class OptionMain : MonoBehaviour
{
    /// <summary>
    /// The most recent popup. Create destroys it before building a new one.
    /// </summary>
    protected static OptionMain ms_Instance = null;

    public static OptionMain Create()
    {
        ReleaseObject();

        GameObject obj = Instantiate(Resources.Load("UI/Prefabs/OptionMain")) as GameObject;

        // The new popup is parented under the Popup-tagged root at z = -5, with identity rotation
        // and unit scale.
        GameObject root = GameObject.FindGameObjectWithTag("Popup");
        if (root == null)
        {
            Debug.LogError("SystemOptionPop Create");
        }

        obj.transform.parent = root.transform;
        obj.transform.localPosition = new Vector3(0f, 0f, -5f);
        obj.transform.localRotation = Quaternion.identity;
        obj.transform.localScale = Vector3.one;
        ms_Instance = obj.GetComponent<OptionMain>();

        return ms_Instance;
    }

    public static void ReleaseObject()
    {
        if(ms_Instance != null)
        {
            DestroyImmediate(ms_Instance.gameObject);
        }
    }

    public UILabel userID_Label;

    #region Option Switch

    public UISprite soundSprite;
    public UISprite recvMsgSprite;
    public UISprite boastSprite;
    public UISprite qualitySprite;
    public UISprite privacySprite;

    public GameObject receivBtn;
    public GameObject privateBtn;
    public GameObject alertBtn;
    #endregion

    #region Ring & Touch Res
    /// <summary>
    /// Callbacks passed to SocialPlatform. Awake sets them so that Logout and Unregister can report
    /// back to this object.
    /// </summary>
    protected ResponseHandle.Handle m_SocialResponse_Logout;
    protected ResponseHandle.Handle m_SocialResponse_Unregister;
    #endregion

    #region Common
    /// <summary>
    /// Handler passed to OptionQAndAPop. OnQAndAPopupResult does nothing with the result.
    /// </summary>
    protected PopupStd.ResultHandle m_QAndAHandle;

    void OnExit()
    {
        ReleaseObject();
    }
    #endregion

    #region Unity
	/// <summary>
	/// Each Check method reads the current CRSystem state and sets the matching switch sprite. The
	/// sound check also sets the global audio volume.
	/// </summary>
	void Start () 
    {
        CheckSoundFlag();
        CheckRecvMsg();
        CheckBoastAble();
        CheckPrivacyAble();
        CheckQualityFlag();
	}

    /// <summary>
    /// Awake runs before Start, so the user ID label, delegates and privacy button visibility are
    /// in place before any switch is drawn. The privacy button is shown only when the localization
    /// spec enables global ranking.
    /// </summary>
    void Awake()
    {
        {
            userID_Label.text = SocialPlatformDataBase.instance.userData.gameServerUserID.ToString();
        }

        m_QAndAHandle = OnQAndAPopupResult;

        bool enableGlobalRanking = Glocalization.instance.spec.enableGlobalRanking;
        Debug.Log("Private Btn Visible : " + enableGlobalRanking);

        if (Glocalization.instance.spec.enableGlobalRanking == true)
        {
            NGUITools.SetActive(privateBtn, true);
        }
        else
        {
            NGUITools.SetActive(privateBtn, false);
        }

        m_SocialResponse_Logout = SocialPlatformHandle_Logout;
        m_SocialResponse_Unregister = SocialPlatformHandle_Unregister;
    }
    #endregion

    #region OnButtonClick
    void OnService()
    {
        Application.OpenURL(Glocalization.instance.address.gamePolicy);
    }

    /// <summary>
    /// OK calls QuestionOk by name, which opens the FAQ address from localization settings.
    /// </summary>
    void OnQuestion()
    {
        PopUp.Create(PopUp.eStyle.OkCancel, gameObject, "QuestionOk", string.Empty, "CSQuestion");
    }

    void OnQAndA()
    {
        OptionQAndAPop.Create(m_QAndAHandle);
    }
    #endregion

    #region SystemOptionPop.ResultHandle
    void OnQAndAPopupResult(PopupResult result)
    {
    }

    void QuestionOk()
    {
        Application.OpenURL(Glocalization.instance.address.gameFAQ);
    }
    #endregion

    #region WithDrawal
    /// <summary>
    /// Withdrawal takes two yes/no confirmations. WithOutNotice leads to OnWithOutNoticeOk, and
    /// WithOutMsg then leads to OnWithOutOk.
    /// </summary>
    void OnWithOut()
    {
        PopUp popup = PopUp.Create(PopUp.eStyle.YesNo, gameObject, "OnWithOutNoticeOk", string.Empty, "WithOutNotice");
        popup.SetLabelSize(24f, 24f);
    }
    void OnWithOutNoticeOk()
    {
        PopUp.Create(PopUp.eStyle.YesNo, gameObject, "OnWithOutOk", string.Empty, "WithOutMsg");
    }

    /// <summary>
    /// The social platform unregister runs first. The server withdrawal starts only from its
    /// callback, and only on success.
    /// </summary>
    void OnWithOutOk()
    {
        Loading.Create();

        SocialPlatform.instance.Unregister(m_SocialResponse_Unregister);
    }

    /// <summary>
    /// On failure only the loading indicator is removed, and the options popup stays open.
    /// </summary>
    void SocialPlatformHandle_Unregister(ResponseResult result)
    {
        Loading.ReleaseObject();

        if (result.isSuccess == true)
        {
            StartCoroutine(WaitForWithDrawal());
        }
    }

    /// <summary>
    /// On success the server withdrawal reboots the application. On failure it shows a popup whose
    /// button calls QuitApplication.
    /// </summary>
    IEnumerator WaitForWithDrawal()
    {
        Loading.Create();

        ODWithDrawalCommand command = OANetCommand.MakeInstance<ODWithDrawalCommand>();
        command.Init();

        yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));

        ResponseResult result = command.responseResult;
        command.DestroyInstance();
        Loading.ReleaseObject();

        if (result.isSuccess == true)
        {
            OSPlatform.instance.RebootApplication();
        }
        else
        {
            WithDrawalFailServer(result.errorCode);
        }
    }

    void WithDrawalFailServer(string errorCode)
    {
        // The error code is passed as an extra popup argument next to the NetworkError text key.
        PopUp.Create(PopUp.eStyle.Done, gameObject, "QuitApplication", string.Empty, "NetworkError", errorCode);
    }

    void QuitApplication()
    {
        OSPlatform.instance.QuitApplication();
    }
    #endregion

    #region LogOut
    void OnLogOut()
    {
        PopUp.Create(PopUp.eStyle.YesNo, gameObject, "OnLogOutOk", string.Empty, "KakaoLogOut");
    }

    void OnLogOutOk()
    {
        Loading.Create();

        SocialPlatform.instance.Logout(m_SocialResponse_Logout);
    }

    /// <summary>
    /// The logout result is not checked. The application reboots either way.
    /// </summary>
    void SocialPlatformHandle_Logout(ResponseResult result)
    {
        Loading.ReleaseObject();

        OSPlatform.instance.RebootApplication();
    }

    /// <summary>
    /// Clears the stored server responses before OnReBoot restarts the application.
    /// </summary>
    void CompleteServer()
    {
        Debug.Log("[LogOut::CompleteServer]");

        HTTP_Recv.instance.RemoveRecvData();

        OnReBoot();
    }

    void RecvFailServer()
    {
        Debug.Log("LogOut::RecvFail");
    }

    /// <summary>
    /// Starts a white fade on the Popup root when one exists, then reboots at once.
    /// </summary>
    void OnReBoot()
    {
        GameObject popup_ = GameObject.FindGameObjectWithTag("Popup");
        if (popup_ != null)
        {
            FadeEffect.Shot(popup_, Color.white, 0f, 1f, 1f, true);
        }

        OSPlatform.instance.RebootApplication();
    }
    #endregion

    #region Option Switches & Change
    /// <summary>
    /// isSound is stored as an int: 0 becomes 1 and any other value becomes 0. The switch and the
    /// volume are then refreshed.
    /// </summary>
    void OnSoundFlag()
    {
        int isSound = CRSystem.instance.isSound;
        if (isSound == 0)
        {
            CRSystem.instance.isSound = 1;
        }
        else
        {
            CRSystem.instance.isSound = 0;
        }

        CheckSoundFlag();
    }

    /// <summary>
    /// Sends the opposite of boastRejection, so sends false while rejection is on. The local flag
    /// changes only in BoastAbleCompleteServer.
    /// </summary>
    void OnAlert()
    {
        if (CRSystem.instance.boastRejection == true)
        {
            StartCoroutine(WaitForOnAlert(false));
        }
        else
        {
            StartCoroutine(WaitForOnAlert(true));
        }
    }

    IEnumerator WaitForOnAlert(bool _IsAble)
    {
        Loading.Create();

        ODAbleBoastCommand command = OANetCommand.MakeInstance<ODAbleBoastCommand>();
        command.Init(_IsAble);

        yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));

        ResponseResult result = command.responseResult;
        command.DestroyInstance();
        Loading.ReleaseObject();

        if (result.isSuccess == true)
        {
            BoastAbleCompleteServer();
        }
        else
        {
            BoastAbleFailServer(result.errorCode);
        }
    }

    /// <summary>
    /// Flips the local flag instead of reading a value back, so it assumes the request asked for
    /// the opposite state. When a rank entry exists for the current rank type, the new value is
    /// also written there.
    /// </summary>
    void BoastAbleCompleteServer()
    {
        Loading.ReleaseObject();

        Debug.Log("[OptionMain::BoastAbleComplelte]");

        CRSystem.instance.boastRejection = !CRSystem.instance.boastRejection;

        CRSystem.RankData data = CRSystem.instance.GetMyInfo(CRSystem.instance.currentRankType);
        if (data != null)
        {
            data.boastReject = CRSystem.instance.boastRejection;
        }

        CheckBoastAble();
    }

    void BoastAbleFailServer(string errorCode)
    {
        PopUp popUp = PopUp.Create(PopUp.eStyle.Done, gameObject, string.Empty, string.Empty, errorCode);
        popUp.SetLabelSize(24f, 24f);
    }

    /// <summary>
    /// Same toggle pattern for canPresent: the opposite state is sent, and only a successful
    /// response flips the local flag.
    /// </summary>
    void OnRecvMsg()
    {
        if (CRSystem.instance.canPresent == true)
        {
            StartCoroutine(WaitForOnRecvMsg(false));
        }
        else
        {
            StartCoroutine(WaitForOnRecvMsg(true));
        }
    }

    IEnumerator WaitForOnRecvMsg(bool _IsAble)
    {
        Loading.Create();

        ODSetAbleReciveTireCommand command = OANetCommand.MakeInstance<ODSetAbleReciveTireCommand>();
        command.Init(_IsAble);

        yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));

        ResponseResult result = command.responseResult;
        command.DestroyInstance();
        Loading.ReleaseObject();

        if (result.isSuccess == true)
        {
            GiftAbleCompleteServer();
        }
        else
        {
            GiftAbleFailServer();
        }
    }

    void GiftAbleCompleteServer()
    {
        Debug.Log("OptionMain::GiftAblecomplete");

        Loading.ReleaseObject();

        CRSystem.instance.canPresent = !CRSystem.instance.canPresent;

        CRSystem.RankData data = CRSystem.instance.GetMyInfo(CRSystem.instance.currentRankType);
        if (data != null)
        {
            data.canPresent = CRSystem.instance.canPresent;
        }

        CheckRecvMsg();

        Generic_HTTP_Log.PresentReceive(CRSystem.instance.canPresent); //선물 수신 여부 : 1- 허용, 0- 비허용
    }

    /// <summary>
    /// On failure canPresent and the switch stay as they were, and no popup is shown.
    /// </summary>
    void GiftAbleFailServer()
    {
        Debug.Log("[GiftAbleFailServer]");
        Loading.ReleaseObject();
    }
    #endregion

    #region Privacy Agreement
    /// <summary>
    /// Sends the opposite of canAgreementPrivacy. The local flag flips only after the server
    /// succeeds.
    /// </summary>
    void OnPrivacy()
    {
        if (CRSystem.instance.canAgreementPrivacy == true)
        {
            StartCoroutine(WaitForOnPrivacy(false));
        }
        else
        {
            StartCoroutine(WaitForOnPrivacy(true));
        }
    }

    IEnumerator WaitForOnPrivacy(bool _IsAble)
    {
        Loading.Create();

        ODAblePrivacyCommand command = OANetCommand.MakeInstance<ODAblePrivacyCommand>();
        command.Init(_IsAble);

        yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));

        ResponseResult result = command.responseResult;
        command.DestroyInstance();
        Loading.ReleaseObject();

        if (result.isSuccess == true)
        {
            PrivacyAgreeCompleteServer();
        }
        else
        {
            PrivacyAgreeFailServer(result.errorCode);
        }
    }

    void PrivacyAgreeCompleteServer()
    {
        Debug.Log("OptionMain::PrivacyAgreeCompleteServer");

        Loading.ReleaseObject();

        CRSystem.instance.canAgreementPrivacy = !CRSystem.instance.canAgreementPrivacy;

        CheckPrivacyAble();

        Debug.Log("Privacy Agreement : " + CRSystem.instance.canAgreementPrivacy.ToString());
    }

    /// <summary>
    /// For SVC_9000 the popup is created with no target object, while every other code targets this
    /// object. Both show the code as text at label size 24.
    /// </summary>
    void PrivacyAgreeFailServer(string errorCode)
    {
        if (errorCode == "SVC_9000")
        {
            PopUp popUp = PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, errorCode);
            popUp.SetLabelSize(24f, 24f);
        }
        else
        {
            PopUp popUp = PopUp.Create(PopUp.eStyle.Done, gameObject, string.Empty, string.Empty, errorCode);
            popUp.SetLabelSize(24f, 24f);
        }
    }
    #endregion

    /// <summary>
    /// Toggles between two values only: Low becomes High, and any other quality becomes Low.
    /// </summary>
    void OnQualityFlag()
    {
        PlayOption.eQuality quality = CRSystem.instance.IsQuality(PlayOption.eQuality.Low) == true ? PlayOption.eQuality.High : PlayOption.eQuality.Low;
        CRSystem.instance.SetQuality(quality);

        CheckQualityFlag();
    }

    /// <summary>
    /// Unlike the boast and privacy switches, this switch shows on when its flag is true.
    /// </summary>
    void CheckRecvMsg()
    {
        if (CRSystem.instance.canPresent == true)
        {
            recvMsgSprite.spriteName = "switch_on";
        }
        else
        {
            recvMsgSprite.spriteName = "switch_off";
        }
    }

    void CheckSoundFlag()
    {
        int isSound = CRSystem.instance.isSound;
        if (isSound == 0)
        {
            AudioListener.volume = 0f;
            soundSprite.spriteName = "switch_off";
        }
        else
        {
            AudioListener.volume = 1f;
            soundSprite.spriteName = "switch_on";
        }
    }

    /// <summary>
    /// The switch shows on when quality is Low.
    /// </summary>
    void CheckQualityFlag()
    {
        qualitySprite.spriteName = CRSystem.instance.IsQuality(PlayOption.eQuality.Low) == true ? "switch_on" : "switch_off";
    }

    /// <summary>
    /// Drawn inverted: the boast switch shows on when boastRejection is false.
    /// </summary>
    void CheckBoastAble()
    {
        if (CRSystem.instance.boastRejection == true)
        {
            boastSprite.spriteName = "switch_off";
        }
        else
        {
            boastSprite.spriteName = "switch_on";
        }
    }

    /// <summary>
    /// Also inverted: the privacy switch shows on when canAgreementPrivacy is false.
    /// </summary>
    void CheckPrivacyAble()
    {
        if (CRSystem.instance.canAgreementPrivacy == true)
        {
            privacySprite.spriteName = "switch_off";
        }
        else
        {
            privacySprite.spriteName = "switch_on";
        }
    }
}
