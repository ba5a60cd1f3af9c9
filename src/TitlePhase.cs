/*
 * Base for title-screen phases that are chained through nextObject. A phase is active while isRun
 * is true. RunPhase makes it visible and active; NextPhase hides it, clears isRun and runs the
 * next phase in the chain. Visibility works by setting the alpha of every UIWidget found under the
 * object in Awake, and the subclasses shown call these base versions from their overrides.
 */
using UnityEngine;

public class TitlePhase : MonoBehaviour 
{
	public enum ePhase
	{
		Logo,
        Title_Fade,
		Title_Anim,
		Title_ServiceCheck,
		Title_Notice,
        Title_ContentsDown,
        Title_ContentsDownCheck,
        Title,
        Title_KakaoReady,
        Title_KakaoLogin,
        Title_GuestLogin,
        Title_KakaoDataLoading,
        Title_ServerLogin,
        Title_ReadyStart,
        Title_LoadTradeCarValueDB,      //중고차 시세 데이터 로딩
        Title_CoroutineNetReciveData,
        Title_MainInteractionProcess,
		Start,
        Done
	}

    /// <summary>
    /// Collected once in Awake, so widgets added later are not touched by SetAlpha.
    /// </summary>
    protected UIWidget[] widgetList;
    protected UIPanel panel;
    protected bool isRun = false;
	protected ePhase mPhase = ePhase.Logo;

	public bool isShowWhenStart = false;

    public TitlePhase nextObject;

    public UISprite bg;

    protected virtual void Awake()
    {    
        widgetList = GetComponentsInChildren<UIWidget>();

        // 상위 판넬 목록을 순회하면서 자신이 어느 판넬에 포함되어있는지 찾아낸다.
        Transform parent = transform.parent;
        // Starts from the direct parent and climbs until it finds a UIPanel. The object must sit
        // under a panel, because finding one is the loop's only exit.
        while (true)
        {
            UIPanel panel = parent.GetComponent<UIPanel>();
            if(panel != null)
            {
                this.panel = panel;
                break;
            }
            parent = parent.parent;
        }
    }

	protected virtual void Start () 
	{
        // Phases flagged isShowWhenStart begin visible and running; all others start hidden and
        // wait for RunPhase.
        float alpha = isShowWhenStart ? 1.0f : 0.0f;
        SetAlpha(alpha);

        isRun = isShowWhenStart ? true : false;
	}

    /// <summary>
    /// 페이즈 실행
    /// </summary>
    public virtual void RunPhase()
    {
        isRun = true;
        SetAlpha(1.0f);
    }

    /// <summary>
    /// 다음페이즈 실행
    /// </summary>
	public virtual void NextPhase()
	{
        isRun = false;
        SetAlpha(0.0f);

        // The last phase in the chain has no nextObject and only hides itself.
        if (nextObject != null)
        {
            nextObject.RunPhase();
        }
	}

    /// <summary>
    /// 캐릭터 전체에 알파를 조절한다.
    /// </summary>
    /// <param name='a'>조절될 알파값(0~1)</param>
    protected void SetAlpha(float a)
    {
        // Example: 1.5 becomes 1 and -0.2 becomes 0.
        a = Mathf.Clamp(a, 0.0f, 1.0f);

        foreach (UIWidget widget in widgetList)
        {
            widget.alpha = a;
        }
    }
}
