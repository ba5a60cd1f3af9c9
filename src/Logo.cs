/*
 * Title logo phase. When run, it shows and starts the logo character, counts showTime down each
 * frame, and moves to the next phase once the count reaches zero.
 */
using UnityEngine;

/// <summary>
/// 타이틀 로고
/// </summary>
public class Logo : TitlePhase
{
    public Logo_Character logo_Character;

    public float showTime = 2.0f;

    protected override void Start()
    {
        base.Start();

        // The character stays hidden until RunPhase shows it.
        NGUITools.SetActive(logo_Character.gameObject, false);
    }

    void Update()
    {
        if (isRun == false)
            return;

        // Example: with the default 2.0 s, the phase advances on the first frame after two seconds
        // of run time. NextPhase clears isRun, so this happens once.
        showTime -= Time.deltaTime;
        if (showTime <= 0.0f)
        {
            NextPhase();
            NGUITools.SetActive(logo_Character.gameObject, false);
        }
    }

    /// <summary>
    /// 페이즈 실행
    /// </summary>
    public override void RunPhase()
    {
        base.RunPhase();

        bg.alpha = 1.0f;
        NGUITools.SetActive(logo_Character.gameObject, true);
        logo_Character.InitAndStart();
    }
}
