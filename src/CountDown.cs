/*
 * Runs the pre-race countdown. Awake switches to game mode, hides every child sprite after sorting
 * them with SpriteSorter and counts a play for non-guests; Start fades in from black and
 * initializes the player. When the fade ends, NextCount shows sprites in the order given by
 * mSpriteIndecies, and the fourth step starts the game.
 */
using UnityEngine;

public class CountDown : MonoBehaviour
{
    UISprite[] spriteList;

    Transform mTrans;

    /// <summary>
    /// Order in which the sorted sprites are shown; index 3 is reached last, together with
    /// GameStart.
    /// </summary>
    int[] mSpriteIndecies = { 2, 1, 0, 3 };
    int mIndex;

    public OilGauge gauge;

    public UIButton useItemButton;

    FadeEffect fade;
    public UIButton pauseButton;

    void Awake()
    {
        CRSystem.instance.mode = CRSystem.eMode.Game;

        mTrans = transform;
        spriteList = GetComponentsInChildren<UISprite>();

        System.Array.Sort(spriteList, new SpriteSorter());

        foreach (UISprite sprite in spriteList)
        {
            sprite.alpha = 0f;
        }
        if (!CRSystem.instance.isGuestLogin)
        {
            CRSystem.instance.PlayCountIncrement();
        }
    }

    void Start()
    {
        fade = FadeEffect.Shot(mTrans.parent.gameObject, Color.black, 1f, 0f, 1f, false);

        Player.instance.Init();

        // 사운드 셋팅
        AudioListener.volume = (float)CRSystem.instance.isSound;
    }

    void Update()
    {
        if (Player.instance.isPause)
            return;

        if (fade != null && fade.isEnded)
        {
            Play();
            DestroyImmediate(fade.gameObject);
            fade = null;
        }
    }

    void Play()
    {
        NextCount(null);
    }

    void NextCount(UITweener tweener)
    {
        if (mIndex >= spriteList.Length)
            return;

        // On the fourth call the race starts and Update stops, but the last sprite is still shown
        // below.
        if (mIndex == 3)
        {
            Player.instance.GameStart();
            enabled = false;
        }

        UISprite sprite = spriteList[mSpriteIndecies[mIndex++]];
        sprite.alpha = 1f;
        sprite.cachedTransform.parent.BroadcastMessage("Play", true);
        sprite.cachedTransform.parent.GetComponent<AudioSource>().Play();
    }

    void PlaySound(UITweener tweener)
    {
        if (mIndex >= spriteList.Length)
            return;

        UISprite sprite = spriteList[mSpriteIndecies[mIndex]];
        sprite.cachedTransform.parent.GetComponent<AudioSource>().Play();
    }
}
