/*
 * Title phase that shows a login button. When the button is pressed, it shows a waiting indicator
 * and reports success to a handler assigned from outside.
 */
using UnityEngine;

public class SocialButton : TitlePhase
{
    public GameObject button;

    protected ResponseHandle.Handle m_ResponseHandle;

    public ResponseHandle.Handle responseHandle
    {
        set { m_ResponseHandle = value; }
    }

    protected override void Start()
    {
        base.Start();

        // The button is visible at start only when isShowWhenStart is set; otherwise RunPhase
        // shows it later.
        NGUITools.SetActive(button, isShowWhenStart ? true : false);
    }

    void Update()
    {
    }

    /// <summary>
    /// 페이즈 실행
    /// </summary>
    public override void RunPhase()
    {
        base.RunPhase();

        NGUITools.SetActive(button, true);
    }

    /// <summary>
    /// 버튼이 눌렸을 때 호출
    /// </summary>
    void OnPressed(GameObject sender)
    {
        // The loading text is chosen by the Social_WaitLogin code name. The handler then receives
        // a success result with null data, so responseHandle must be assigned before a press.
        string strCode = SocialPlatformDefines.eStringCode.Social_WaitLogin.ToString();
        Loading.Create(strCode);

        ResponseResult evt = new ResponseResult();
        evt.InitSuccess(null);
        m_ResponseHandle(evt);
    }

    /// <summary>
    /// 다음페이즈 실행
    /// </summary>
    public override void NextPhase()
    {
        base.NextPhase();

        NGUITools.SetActive(button, false);
    }
}
