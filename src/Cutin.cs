/*
 * Plays a driver cut-in: Build picks the visible driver sprite and loads that driver's voice
 * clips, Play starts the show or hide animation, and Update cycles the effect sprites, auto-hides
 * after two seconds and fades the white overlay toward targetAlpha. The component stays disabled
 * while idle and Play re-enables it.
 */
using UnityEngine;
public class Cutin : MonoBehaviour
{
    public enum eAnimation : int
    {
        Show,
        Hide,
    }
    public enum eCutinModelType : int
    {
        DOKANG,
        SARA,
        BIN,
        NAYOUBI,
        PIG,
        GYARU,
        POLY,
        AMBER,
        ROI,
        HELLY,
        ANGRY,
        ROPE,
        MaxCount,
    }
    public enum eVoiceType : int
    {
        BOOST,
        CHECKPOINT,
        COMBO1,
        COMBO2,
        COMBO3,
        COMBO4,
        COMBO5,
        COMBO6,
        COMBO7,
        COMBO8,
        COMBO9,
        COMBO10,
        COMBO11,
        COMBO12,
        COMBO13,
        END,
        OIL,
        TURBO,
        MaxCount,
    }
    public UISprite[] driverCutin;
    public UISprite[] cutinEffect;
    public UISprite whiteEffect;
    private AudioClip[] voiceList;

    /// <summary>
    /// 0 idle, 1 showing, 2 hiding.
    /// </summary>
    private int showPhase;
    private float effDelayTime, elapsedTime;

    private int effectIndex;
    private float targetAlpha;
    private static string VOICE_PREFIX = "_VOX_";

    void Start()
    {
        foreach (UISprite sprite in cutinEffect)
            sprite.enabled = false;

        whiteEffect.alpha = targetAlpha;

        // 기본적으로 비활성화..
        enabled = false;
    }

    void Update()
    {
        float dt = Time.deltaTime;

        if (showPhase > 0)
        {
            effDelayTime += dt;
            // Every 0.2 s the visible effect sprite advances one slot, wrapping at the end of
            // cutinEffect.
            if (effDelayTime >= 0.2f)
            {
                effDelayTime = 0f;
                cutinEffect[effectIndex].enabled = false;
                effectIndex = (effectIndex + 1) % cutinEffect.Length;
                cutinEffect[effectIndex].enabled = true;
            }

            if (showPhase == 1)
            {
                elapsedTime += dt;
                if (elapsedTime >= 2f)
                {
                    Play(Cutin.eAnimation.Hide);
                    elapsedTime = 0f;
                }
            }
            else if (showPhase == 2)
            {
                // Hiding ends when the hide animation stops; the last effect sprite is turned off
                // and Update is disabled.
                if (!animation.isPlaying)
                {
                    showPhase = 0;
                    cutinEffect[effectIndex].enabled = false;
                    enabled = false;
                }
            }
        }

        // The overlay moves at 3 alpha per second and the target drops to 0 on arrival, so a
        // raised target gives a flash: 1 is reached in about 0.33 s and 0 again after another 0.33
        // s.
        whiteEffect.alpha = Mathf.MoveTowards(whiteEffect.alpha, targetAlpha, Time.deltaTime * 3f);
        if (whiteEffect.alpha == targetAlpha)
        {
            targetAlpha = 0f;
        }
    }

    public void Play(eAnimation anim)
    {
        // Requests are ignored while any animation runs, so Hide cannot interrupt Show.
        if (animation.isPlaying)
            return;

        if (anim == eAnimation.Show)
        {
            animation.Play("cutin_show");
            showPhase = 1;

            cutinEffect[0].enabled = true;
            effDelayTime = 0f;
            effectIndex = 0;

            whiteEffect.alpha = 0f;
        }
        else
        {
            animation.Play("cutin_hide");
            showPhase = 2;
        }

        enabled = true;
    }

    void SetTargetAlpha(float a)
    {
        targetAlpha = Mathf.Clamp01(a);
    }

    public void Build(eCutinModelType eCutinModel)
    {
        SetCutin(eCutinModel);
        SetVoiceAudioClip(eCutinModel);
    }

    public void SetCutin(eCutinModelType eCutinModel)
    {
        // Only the sprite whose index equals the model's enum value is enabled, so driverCutin
        // must follow eCutinModelType order.
        for (int i = 0; i < driverCutin.Length; i++)
        {
            if (i == (int)eCutinModel)
            {
                driverCutin[i].enabled = true;
            }
            else
            {
                driverCutin[i].enabled = false;
            }
        }
    }
    public void SetVoiceAudioClip(eCutinModelType eCutinModel)
    {
        // Paths take the form Character VOX/{model}/{model}_VOX_{voice}, e.g. SARA with OIL loads
        // Character VOX/SARA/SARA_VOX_OIL; clips not found stay null.
        voiceList = new AudioClip[(int)eVoiceType.MaxCount];

        System.Text.StringBuilder str = new System.Text.StringBuilder();

        str.Append("Character VOX/");
        str.Append(eCutinModel.ToString());
        str.Append("/");
        str.Append(eCutinModel.ToString());
        str.Append(VOICE_PREFIX);
        int removeStart = str.Length;
        for (int i = 0; i < (int)eVoiceType.MaxCount; i++)
        {
            // The builder is trimmed back to the shared prefix before each voice name is appended.
            str.Remove(removeStart, str.Length - removeStart);
            str.Append(((eVoiceType)i).ToString());

            voiceList[i] = Resources.Load(str.ToString()) as AudioClip;
        }
    }

    public void PlayVoice(eVoiceType type)
    {
        // voiceList is filled by SetVoiceAudioClip, so Build or that method must run first.
        AudioSource.PlayClipAtPoint(voiceList[(int)type], Vector3.zero);
    }
}
