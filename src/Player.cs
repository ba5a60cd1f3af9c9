/*
 * Drives one player car through a five-lane race and keeps its score, records, oil and item state
 * for the run. Init builds the car model, binds HUD widgets by scene object name and resets
 * per-run values; GameStart then applies bought start items. Each frame, Update re-checks the
 * guarded values, then runs input, speed, movement and collision, counts down timed effects, burns
 * oil, scrolls the background and refreshes the score and rival display. Collisions go from
 * _OnCollision into _OnClashEnemy or GetItem and on to ClashProc, which changes speed, score and
 * records and calls the other car's ClashProc back. When speed and oil both reach zero the run
 * ends: Clear stops sounds and cars, and SendGameEnd first replays queued item-use requests, then
 * posts the result to the server.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using eCarClassType = CRSystem.eCarClassType;
using eDriverType = CRSystem.eDriverType;
using eItemCode = CRSystem.eItemCode;
using RankData = CRSystem.RankData;
using ItemUnit = CRSystem.ItemUnit;

/// <summary>
/// Extends Car. The members used below but not declared here (mTrans, mCollider, baseData, speed,
/// currentLine, targetLine, mLine, carList, defaultSpeed, crashSound, skidSound, ResetCryptoValue,
/// PlayParticleEffect) come from that base class.
/// </summary>
public class Player : Car
{
    /// <summary>
    /// Item uses whose server request failed with a network error are queued here.
    /// SendNetServerSyncFailItem replays them before the game-end request and then empties the
    /// queue, and Init clears it at the start of each run.
    /// </summary>
    protected Queue<NetSyncFailItem> m_NetSyncFailItemList = new Queue<NetSyncFailItem>();

    // prefab name
    public string carName = "AVEO";
    /// <summary>
    /// Stays -1 until Init copies the car's index from CarInfoManager. The index is sent with the
    /// game-end command and written to the end-of-race log.
    /// </summary>
    public int carIndex = -1;
    /// <summary>
    /// Together with carName this selects the model prefab path in MakePlayerModel. Init overwrites
    /// it with the user's class for the selected car.
    /// </summary>
    public eCarClassType classType = eCarClassType.C;

    // driver #
    private IntCrypto _driverType = new IntCrypto(0);

    /// <summary>
    /// Held as an int inside IntCrypto. Init does not assign it, yet Init calls _ApplyDriverAbility
    /// and _GetCutinModel, which read it, so it must be set before Init for the driver bonuses and
    /// cut-in to match.
    /// </summary>
    public eDriverType driverType 
    {
        get { return (eDriverType)_driverType.Get(); }
        set { _driverType.Set((int)value); }
    }

    /// <summary>
    /// 충돌이 발생한 대상
    /// </summary>
    private ArrayList slashList = new ArrayList();

    // background Handle
    private Background background;

    // item handle
    private ItemGroup itemGroup;

    // effect manager handle
    private EffectManager effectManager;

    // changeCamera handle
    private ChangeCamera changeCamera;
    /// <summary>
    /// Evaluated in Update during the first second after GameStart. The curve output blends the
    /// body's uniform scale from 1 toward Ability.m_MiniScaleFactor.
    /// </summary>
    public AnimationCurve scaleAnimation;
    private ChaEffect chaEffect;
    private Cutin cutin;
    private OilLengthUI oilLengthUI;
    private SkillIconList skillIconList;
    private CenterItemButton centerItemButton;
    private CheckPointNumber checkpointNumber;
    private JewelCombo jewelComboNumber;
    /// <summary>
    /// Found in Init and moved to local z -1. OnShowTutorial forwards message types to it whenever
    /// a first-time event happens.
    /// </summary>
    [HideInInspector]
    private TutorialManager tutorialMgr;
    private ArrowAnim arrowEffect;
    /// <summary>
    /// Init replaces this with an empty builder. Each item use appends its numeric item code
    /// followed by "-", so a turbo and then a nitro give "&lt;turbo code&gt;-&lt;nos code&gt;-".
    /// GameEndCompleteServer sends the text in the race-end log.
    /// </summary>
    [HideInInspector]
    public StringBuilder itemUseList;
    #region Meter

    /// <summary>
    /// Not assigned in this class. ClashProc and GetItem call it without a null check, so it has to
    /// be supplied from outside before collisions happen.
    /// </summary>
    [HideInInspector]
    public InGameNumeric numeric;

    // meter Handle
    private SortNumericSprite meterSprite;

    /// <summary>
    /// Shows the coin property. Update refreshes it every frame.
    /// </summary>
    private SortNumericSprite coinSprite;

    /// <summary>
    /// Shows turboCount. It is refreshed only in Init and _DoTurboItem, so any other change to
    /// turboCount is not shown until the next turbo use.
    /// </summary>
    private SortNumericSprite turboSprite;

    /// <summary>
    /// Shows the points still needed to pass the current rival, floored at 0. It shows 0 when there
    /// is no rival left above the player.
    /// </summary>
    private SortNumericSprite rivalRecordSprite;

    /// <summary>
    /// Shows the current speed truncated to an int, refreshed each frame after _CalcSpeed has run.
    /// </summary>
    private SortNumericSprite speedSprite;

    /// <summary>
    /// Shows the rank of the current rival, or 0 when none is left.
    /// </summary>
    private SortNumericSprite rivalRankSprite;

    // UIButton Handle
    private UICheckbox premiumOil;

    /// <summary>
    /// frontSensor and mulsoOneShot are only ticked by GameStart, when Ability.m_FrontSensorFactor
    /// is above 1 or Ability.m_AccelAddFactor is above 0. premiumOil is ticked when
    /// Ability.m_OilConsumeFactor is above 0.
    /// </summary>
    private UICheckbox frontSensor;

    private UICheckbox mulsoOneShot;

    /// <summary>
    /// PressedContinuePlayButton unticks this checkbox so the pause control returns to its idle
    /// look.
    /// </summary>
    private UICheckbox pauseButton;

    // ItemIcon Handle
    private UISprite getItemIcon;

    // Rival Photo
    private UISprite defaultRivalPhoto;

    /// <summary>
    /// Hidden until LoadingProfileImage finishes without error. FindNextRival switches back to
    /// defaultRivalPhoto each time it picks a rival, so an old photo is not shown for a new rival.
    /// </summary>
    private UITexture rivalPhoto;

    /// <summary>
    /// Emptied in Init. Update rewrites it with the rival's nickname each frame, or clears it when
    /// there is no rival.
    /// </summary>
    private UILabel rivalNickname;

    // ui manager
    private UIManager uiMgr;

    // result Handle
    [HideInInspector]
    public GameObject resultObject;

    /// <summary>
    /// Taken from the Result component's m_returnTotal in Init and hidden there. It is public so
    /// the result flow can show it later.
    /// </summary>
    [HideInInspector]
    public GameObject resultTotalObject;

    /// <summary>
    /// Hidden in Init and placed at local z -4, next to the result panel at z -5.
    /// </summary>
    [HideInInspector]
    public GameObject resultBackground;

    // left or right handle
    private GameObject leftButton;

    /// <summary>
    /// Update sends OnPress(true/false) to both handle objects every frame through _OnInput, so
    /// their look follows the current touch state.
    /// </summary>
    private GameObject rightButton;

    // pause Handle
    private GameObject pauseObject;

    // model Handle
    private GameObject body;

    // player effect Handle
    private GameObject playerEffect;

    // bumper Handle
    private GameObject bumperObject;

    /// <summary>
    /// Shows Ability.m_BumperCount. Every place that changes that count calls SetBumperCount right
    /// after, to keep the display in step.
    /// </summary>
    private PlayerBumper bumperEffect;

    // ChangeTextureMaterial Handle
    private ChangeTextureMaterial changeTexMgr;

    #endregion

    #region AudioClip

    // Sound Handle
    private AudioSource accelSound;

    /// <summary>
    /// Awake assigns this and the other sound handles by matching clip names. A handle whose clip
    /// is not on the object stays null.
    /// </summary>
    private AudioSource accel2Sound;

    private AudioSource boostSound;

    private AudioSource nitroSound;

    private AudioSource passingSound;

    private AudioSource jumpSound;

    private AudioSource bgmSound;

    private AudioSource scrapeSound;

    private AudioSource shadowSound;

    /// <summary>
    /// Public, and not found by Awake, so it must be wired in the inspector. Update plays it when
    /// the bumper charge timer adds a bumper.
    /// </summary>
    public AudioSource getBumperSound;

    #endregion

    // carData
    [HideInInspector]
    public PlayerCarData carData;

    public Player(){
    }

    // characterData
    public PlayerAbility Ability;

    // rival data
    private RankData rivalData;

    // 전체 이동거리 ㅎㅎ
    private FloatCrypto _mTotalMoveLength = new FloatCrypto();
    /// <summary>
    /// Adds up per-frame moveLength only while isGameStart is true. Doubled and truncated, it gives
    /// the distance score; for example 1234.6 becomes 2469.
    /// </summary>
    public float totalMoveLength
    {
        get { return _mTotalMoveLength.Get(); }
        set { _mTotalMoveLength.Set(value); }
    }

    /// <summary>
    /// Distance for the current frame only, from Car.CalcSpeedToLength(speed). Update also passes
    /// it to the background scroll.
    /// </summary>
    [HideInInspector]
    public float moveLength = 0f;

    // while distory, time elapsed time.
    [HideInInspector]
    public float damageElapsedTime = 0f;

    /// <summary>
    /// Seconds left before getItemIcon is hidden again. SetItemIcon sets it to 1 and Update counts
    /// it down to 0, then sets the icon alpha to 0.
    /// </summary>
    private float showTimeForItemIcon;

    /// <summary>
    /// True from PressedJumpButton until Update sees the jump or transform animation finish, or
    /// OnLanding arrives. While it is true, _OnInput ignores steering, _CalcSpeed skips
    /// acceleration and GetBounds shrinks the hit box to 5 percent.
    /// </summary>
    private bool isJumping;

    /// <summary>
    /// Length in seconds of the current slip-recovery window. An oil spot starts it at 1/60, and
    /// each window that ends without recovery grows it by another 1/60.
    /// </summary>
    private float recoverySlippedTime;

    /// <summary>
    /// Bit 0 is set by a touch on the left half of the screen, bit 1 by one on the right half, and
    /// only while not damaged. Reaching 3, both halves within one window, clears the slip.
    /// </summary>
    private int recoverySlippedInput;

    /// <summary>
    /// Counts the recovery windows that have started since the last oil spot. It sets the next
    /// window's length as count/60 seconds.
    /// </summary>
    private int recoverySlippedCount;

    /// <summary>
    /// 0 means no slip. 1 forces steering left and 2 forces it right in _OnInput, and any non-zero
    /// value flips the sign that CalcTargetHorizon returns.
    /// </summary>
    public int slipped;

    /// <summary>
    /// Set at the end of Init and cleared by Clear. Update stops here until it is set, and Resume
    /// and PressedPauseButton do nothing while it is false.
    /// </summary>
    private bool isInitialize;

    /// <summary>
    /// Set by GameStart and cleared by Init and Clear. It gates input, speed changes, forward
    /// movement, oil burn, scale animation, bumper charging and distance accumulation.
    /// </summary>
    public bool isGameStart;

    /// <summary>
    /// isPause makes Update return right after the memory check. It is set by the pause button and
    /// while an emergency-oil purchase is pending.
    /// </summary>
    [HideInInspector]
    public bool isPause;

    /// <summary>
    /// Stops Update just as isPause does. EnableTutorial also sets Time.timeScale to 0, and
    /// PressedContinuePlayButton leaves the time scale at 0 while this is true.
    /// </summary>
    [HideInInspector]
    public bool isTutorial;

    /// <summary>
    /// Seconds of active play, counted only after GameStart. It is sent as a string in the race-end
    /// log.
    /// </summary>
    [HideInInspector]
    public float playTime;

    /// <summary>
    /// Position at the end of the last Update. Side clashes in ClashProc roll the x position back
    /// to this value before nudging it.
    /// </summary>
    protected Vector3 prevFramePosition = Vector3.zero;

    /// <summary>
    /// Counts down from 1 to 0 in Update once the game has started. 1 minus it is the time fed to
    /// scaleAnimation, so the shrink plays over one second.
    /// </summary>
    protected float scaleChangeTime = 1f;

    /// <summary>
    /// Indexes of equipped skills, filled by _ApplySkillsAbility. SendNetGameEnd joins them with
    /// commas.
    /// </summary>
    protected List<int> useSkillList = new List<int>();

    private FloatCrypto _moveFrontPosition = new FloatCrypto();
    /// <summary>
    /// Forward z target that _OnTransform moves the car toward, capped at 6. Positive values pull
    /// the car ahead (nitro, near passes) and -2 pushes it back after a crash. Once reached,
    /// _OnTransform resets it to 0, which sends the car back to z 0.
    /// </summary>
    private float moveFrontPosition 
    {
        get { return _moveFrontPosition.Get(); }
        set { _moveFrontPosition.Set(value); }
    }

    // 화면 출력용 코인
    private IntCrypto _coinVerify = new IntCrypto(0);
    private IntCrypto _coin = new IntCrypto(0);
    /// <summary>
    /// Coins picked up in this run, stored twice. The setter writes both copies and gives the
    /// verify copy a second argument built from the clock. The getter compares the two, and on a
    /// mismatch writes 0 back through the setter, so the coins read as 0 from then on.
    /// </summary>
    public int coin 
    {
        get
        {
            // Assigning through the property rewrites both copies, so after a mismatch they agree
            // again at 0 and the getter returns 0.
            if (_coin.Get() != _coinVerify.Get())
                coin = 0;

            return _coin.Get();
        }
        set
        { 
            _coin.Set(value); 
            // The second Set argument for the verify copy is the current tick count plus a random
            // offset, so it differs on each write. The main copy uses the one-argument Set.
            long crc64 = System.DateTime.Now.Ticks;
            int rnd = CustomRandom.Range(0, 1000);
            crc64 += rnd;

            _coinVerify.Set(value, crc64);
        }
    }
    
    // 유류방출
    private FloatCrypto _curOilVerify = new FloatCrypto(0f);
    private FloatCrypto _curOil = new FloatCrypto(0f);
    /// <summary>
    /// Oil left, kept with the same two-copy check as coin and reset to 0 on a mismatch. Update
    /// burns it over time; exactly 0 triggers the refill logic, and 0 together with zero speed ends
    /// the run.
    /// </summary>
    public float curOil 
    {
        get
        {
            if (_curOil.Get() != _curOilVerify.Get())
                curOil = 0f;

            return _curOil.Get();
        }
        set
        { 
            _curOil.Set(value);
            long crc64 = System.DateTime.Now.Ticks;
            int rnd = CustomRandom.Range(0, 1000);
            crc64 += rnd;

            _curOilVerify.Set(value, crc64);
        }
    }

    // 슬러쉬 유지시간
    private FloatCrypto _slashKeepDuration = new FloatCrypto(0.0f);
    private float slashKeepDuration 
    {
        get { return _slashKeepDuration.Get(); }
        set { _slashKeepDuration.Set(value); }
    }

    // 마그넷 유지시간
    private FloatCrypto _magnetDuration = new FloatCrypto(0.0f);
    private float magnetDuration 
    {
        get { return _magnetDuration.Get(); }
        set { _magnetDuration.Set(value); }
    }

    private FloatCrypto _magnetItemLength = new FloatCrypto(0.0f);
    private float magnetItemLength 
    {
        get { return _magnetItemLength.Get(); }
        set { _magnetItemLength.Set(value); }
    }

    // 쉐도우 유지시간
    private FloatCrypto _shadowDurationVerify = new FloatCrypto();
    private FloatCrypto _shadowDuration = new FloatCrypto();
    /// <summary>
    /// Seconds of shadow left, kept with the two-copy check. While it is above 0, front, side and
    /// back clashes and barricades, oil spots and bomb drums do nothing, and Update flattens the
    /// car and fades the shadow sound.
    /// </summary>
    public float shadowDuration 
    {
        get
        {
            if (_shadowDuration.Get() != _shadowDurationVerify.Get())
                shadowDuration = 0f;

            return _shadowDuration.Get();
        }
        set
        { 
            _shadowDuration.Set(value);
            long crc64 = System.DateTime.Now.Ticks;
            int rnd = CustomRandom.Range(0, 1000);
            crc64 += rnd;

            _shadowDurationVerify.Set(value, crc64);
        }
    }

    // 나이트로 유지시간
    private FloatCrypto _nitroDurationVerify = new FloatCrypto(0.0f);
    private FloatCrypto _nitroDuration = new FloatCrypto(0.0f);
    /// <summary>
    /// Seconds of nitro left, kept with the two-copy check. While it is above 0 the hit box is five
    /// times wider, acceleration gains 4 per second and an empty tank is kept just above 0.
    /// </summary>
    public float nitroDuration
    {
        get
        {
            if (_nitroDuration.Get() != _nitroDurationVerify.Get())
                nitroDuration = 0f;

            return _nitroDuration.Get();
        }
        set
        { 
            _nitroDuration.Set(value);
            long crc64 = System.DateTime.Now.Ticks;
            int rnd = CustomRandom.Range(0, 1000);
            crc64 += rnd;

            _nitroDurationVerify.Set(value, crc64);
        }
    }

    // 나이트로 후속 유지시간
    private FloatCrypto _nitroAfterDurationVerify = new FloatCrypto(0.0f);
    private FloatCrypto _nitroAfterDuration = new FloatCrypto(0.0f);
    /// <summary>
    /// A one-second tail that Update sets when nitro runs out and _CalcSpeed counts down.
    /// IsNitroState stays true during it, so nitro clash rules and the higher speed cap last a
    /// little longer.
    /// </summary>
    private float nitroAfterDuration
    {
        get
        {
            if (_nitroAfterDuration.Get() != _nitroAfterDurationVerify.Get())
                nitroAfterDuration = 0f;

            return _nitroAfterDuration.Get();
        }
        set
        { 
            _nitroAfterDuration.Set(value);
            long crc64 = System.DateTime.Now.Ticks;
            int rnd = CustomRandom.Range(0, 1000);
            crc64 += rnd;

            _nitroAfterDurationVerify.Set(value, crc64);
        }
    }

    // 터보 카운트
    private IntCrypto _turboCountVerify = new IntCrypto(0);
    private IntCrypto _turboCount = new IntCrypto(0);
    /// <summary>
    /// Turbo uses left in this run. Init caps it at 5 and PressedTurboButton needs it above 0. A
    /// mismatch between the copies resets it to 0.
    /// </summary>
    public int turboCount 
    {
        get 
        {
            if (_turboCount.Get() != _turboCountVerify.Get())
                turboCount = 0;

            return _turboCount.Get();
        }
        set
        { 
            _turboCount.Set(value);
            long crc64 = System.DateTime.Now.Ticks;
            int rnd = CustomRandom.Range(0, 1000);
            crc64 += rnd;

            _turboCountVerify.Set(value, crc64);
        }
    }
    
    private BoolCrypto _isUsedSubOilItemVerify = new BoolCrypto(false);
    private BoolCrypto _isUsedSubOilItem = new BoolCrypto(false);
    /// <summary>
    /// True once the emergency-oil prompt or purchase has been handled for this run, which keeps
    /// Update from offering it again. Unlike the numeric values, a mismatch between the copies
    /// forces true here, not false.
    /// </summary>
    private bool isUsedSubOilItem 
    {
        get
        {
            // A mismatch resolves to true, the value that blocks further emergency-oil offers.
            if (_isUsedSubOilItem.Get() != _isUsedSubOilItemVerify.Get())
                isUsedSubOilItem = true;

            return _isUsedSubOilItem.Get();
        }
        set
        { 
            _isUsedSubOilItem.Set(value);
            long crc64 = System.DateTime.Now.Ticks;
            int rnd = CustomRandom.Range(0, 1000);
            crc64 += rnd;

            _isUsedSubOilItemVerify.Set(value, crc64);
        }
    }

    /// <summary>
    /// Price of one emergency oil. It is compared with CRSystem.instance.myMoney before buying and
    /// subtracted from the local gold after a successful buy.
    /// </summary>
    private readonly long subOilCost = 1500;
    private BoolCrypto _isWillUseSubOilItemVerify = new BoolCrypto(false);
    private BoolCrypto _isWillUseSubOilItem = new BoolCrypto(false);
    /// <summary>
    /// Set in Init when the player owns at least one emergency item. Update uses it once, when the
    /// tank first empties, to offer that item through the center button. A mismatch forces true.
    /// </summary>
    private bool isWillUseSubOilItem 
    {
        get
        {
            if (_isWillUseSubOilItem.Get() != _isWillUseSubOilItemVerify.Get())
                isWillUseSubOilItem = true;

            return _isWillUseSubOilItem.Get();
        }
        set
        { 
            _isWillUseSubOilItem.Set(value);
            long crc64 = System.DateTime.Now.Ticks;
            int rnd = CustomRandom.Range(0, 1000);
            crc64 += rnd;

            _isWillUseSubOilItemVerify.Set(value, crc64);
        }
    }

    /// <summary>
    /// Seconds gathered toward the next free bumper, capped at Ability.m_ChargeBumperDuration. It
    /// resets when a bumper is granted or when the bumper count is at its limit.
    /// </summary>
    protected float chargeBumperAccumTime;
    private BoolCrypto _isTurboBoostVerify = new BoolCrypto(false);
    private BoolCrypto _isTurboBoost = new BoolCrypto(false);
    /// <summary>
    /// While true, _CalcSpeed accelerates at twice speedPerSecond and clears it once speed reaches
    /// the corrected max speed. Nitro, turbo and emergency oil all set it. A mismatch between the
    /// copies forces false.
    /// </summary>
    private bool isTurboBoost
    {
        get
        {
            if (_isTurboBoost.Get() != _isTurboBoostVerify.Get())
                isTurboBoost = false;

            return _isTurboBoost.Get();
        }
        set
        { 
            _isTurboBoost.Set(value);
            long crc64 = System.DateTime.Now.Ticks;
            int rnd = CustomRandom.Range(0, 1000);
            crc64 += rnd;

            _isTurboBoostVerify.Set(value, crc64);
        }
    }

    // 스테이지 페이즈
    private IntCrypto _stagePhase = new IntCrypto(0);
    private FloatCrypto _prevStageWeight = new FloatCrypto(0.5f);
    /// <summary>
    /// Number of oil checkpoints passed this run. GetStageWeight reads it, and it is passed to
    /// JumpClashPoint.
    /// </summary>
    public int stagePhase
    {
        get { return _stagePhase.Get(); }
        set { _stagePhase.Set(value); }
    }

    /// <summary>
    /// Starts at 0.5 in Init and Clear. Each checkpoint replaces it with GetStageWeight() before
    /// stagePhase is incremented, so the weights add up stage by stage.
    /// </summary>
    private float prevStageWeight
    {
        get { return _prevStageWeight.Get(); }
        set { _prevStageWeight.Set(value); }
    }

    /// <summary>
    /// Fixed value passed to CarCalculation.JumpClashPoint. It is separate from prevStageWeight and
    /// GetStageWeight.
    /// </summary>
    private readonly float stageWeight = 0.5f;

    // 보너스 계수
    private IntCrypto _mAddTotalScoreFactor = new IntCrypto(0);
    /// <summary>
    /// Set once in Init from Ability.m_AddTotalScoreMin and Max, after driver and skill abilities
    /// have been applied, and passed to TotalResultScore.
    /// </summary>
    public int addTotalScoreFactor 
    {
        get { return _mAddTotalScoreFactor.Get(); }
        set { _mAddTotalScoreFactor.Set(value); }
    }

    // 전체 포인트 (slash, nitro, jewel, etc)
    private IntCrypto _mTotalScoreVerify = new IntCrypto(0);
    private IntCrypto _mTotalScore = new IntCrypto(0);
    /// <summary>
    /// Sum of clash, near-pass, nitro, checkpoint and jewel points, kept with the two-copy check.
    /// Distance is not included; the displayed score adds twice totalMoveLength on top.
    /// </summary>
    public int totalScore 
    {
        get
        {
            if (_mTotalScore.Get() != _mTotalScoreVerify.Get())
                totalScore = 0;

            return _mTotalScore.Get();
        }
        set
        { 
            _mTotalScore.Set(value);
            long crc64 = System.DateTime.Now.Ticks;
            int rnd = CustomRandom.Range(0, 1000);
            crc64 += rnd;

            _mTotalScoreVerify.Set(value, crc64);
        }
    }

    // CHA CHA 포인트
    private IntCrypto _mChaChaScore = new IntCrypto(0);
    /// <summary>
    /// Near-pass (Edge) points only. The same points are also added to totalScore.
    /// </summary>
    public int chachaScore 
    {
        get { return _mChaChaScore.Get(); }
        set { _mChaChaScore.Set(value); }
    }

    // check 포인트
    private IntCrypto _mCheckScore = new IntCrypto(0);
    /// <summary>
    /// Checkpoint points from oil items. Each amount is also added to totalScore.
    /// </summary>
    public int checkScore 
    {
        get { return _mCheckScore.Get(); }
        set { _mCheckScore.Set(value); }
    }

    // nitro 포인트
    private IntCrypto _mNitroScore = new IntCrypto(0);
    /// <summary>
    /// Points from Nitro-state clashes only. Bumper, push-out and jump knock-outs add to totalScore
    /// but not here.
    /// </summary>
    public int nitroScore 
    {
        get { return _mNitroScore.Get(); }
        set { _mNitroScore.Set(value); }
    }
    
    // jewel 포인트
    private IntCrypto _mJewelScoreVerify = new IntCrypto(0);
    private IntCrypto _mJewelScore = new IntCrypto(0);
    /// <summary>
    /// Jewel points, kept with the two-copy check. Each amount is also added to totalScore.
    /// </summary>
    public int jewelScore 
    {
        get
        {
            if (_mJewelScore.Get() != _mJewelScoreVerify.Get())
                jewelScore = 0;

            return _mJewelScore.Get();
        }
        set
        { 
            _mJewelScore.Set(value); 
            long crc64 = System.DateTime.Now.Ticks;
            int rnd = CustomRandom.Range(0, 1000);
            crc64 += rnd;

            _mJewelScoreVerify.Set(value, crc64);
        }
    }

    // 결과 포인트
    private IntCrypto _mResultScoreVerify = new IntCrypto(0);
    private IntCrypto _mResultScore = new IntCrypto(0);
    /// <summary>
    /// Final score from CarCalculation.TotalResultScore. It is computed in SendGameEnd and again in
    /// SendNetGameEnd, and stays 0 until then, because Init resets it.
    /// </summary>
    public int resultScore
    {
        get
        {
            if (_mResultScore.Get() != _mResultScoreVerify.Get())
                resultScore = 0;

            return _mResultScore.Get();
        }
        set
        { 
            _mResultScore.Set(value);
            long crc64 = System.DateTime.Now.Ticks;
            int rnd = CustomRandom.Range(0, 1000);
            crc64 += rnd;

            _mResultScoreVerify.Set(value, crc64);
        }
    }

    // 슬러쉬 횟수
    private IntCrypto _slashCombo = new IntCrypto(0);
    /// <summary>
    /// Number of near passes in a row. It is reset by a front crash, a bomb drum, ResetEdgeShot, or
    /// slashKeepDuration running out.
    /// </summary>
    public int slashCombo 
    {
        get { return _slashCombo.Get(); }
        set { _slashCombo.Set(value); }
    }

    // 쥬얼 휫수
    private IntCrypto _jewelCombo = new IntCrypto(0);
    /// <summary>
    /// Jewels collected in a row. FailJewelCombo resets it unless a defence charge absorbs the hit.
    /// </summary>
    private int jewelCombo 
    {
        get { return _jewelCombo.Get(); }
        set { _jewelCombo.Set(value); }
    }

    // best 기록
    private IntCrypto _maxSpeedRecord = new IntCrypto(0);
    /// <summary>
    /// Highest speed reached, truncated to an int. _CalcSpeed updates it every frame after the game
    /// starts.
    /// </summary>
    public int maxSpeedRecord 
    {
        get { return _maxSpeedRecord.Get(); }
        set { _maxSpeedRecord.Set(value); }
    }

    private IntCrypto _maxSlashComboRecord = new IntCrypto(0);
    /// <summary>
    /// Best slashCombo reached this run. It only increases.
    /// </summary>
    public int maxSlashComboRecord 
    {
        get { return _maxSlashComboRecord.Get(); }
        set { _maxSlashComboRecord.Set(value); }
    }

    // slash 횟수
    private IntCrypto _slashCountRecord = new IntCrypto(0);
    /// <summary>
    /// Total near passes this run. Breaking the combo does not reset it, and it feeds
    /// TotalResultScore.
    /// </summary>
    public int slashCountRecord 
    {
        get { return _slashCountRecord.Get(); }
        set { _slashCountRecord.Set(value); }
    }

    // jewel combo 기록
    private IntCrypto _maxJewelComboRecord = new IntCrypto(0);
    /// <summary>
    /// Best jewelCombo reached this run, updated when a jewel is picked up.
    /// </summary>
    public int maxJewelComboRecord 
    {
        get { return _maxJewelComboRecord.Get(); }
        set { _maxJewelComboRecord.Set(value); }
    }

    // 밀어내기 기록
    private IntCrypto _clashRecord = new IntCrypto(0);
    /// <summary>
    /// Front crashes taken without a bumper. It is sent in the game-end command.
    /// </summary>
    private int clashRecord 
    {
        get { return _clashRecord.Get(); }
        set { _clashRecord.Set(value); }
    }

    // 최고 속도 밀어내기 기록
    private IntCrypto _maxSpeedClashRecord = new IntCrypto(0);
    /// <summary>
    /// Front crashes taken without a bumper while already at or above the corrected max speed.
    /// </summary>
    private int maxSpeedClashRecord 
    {
        get { return _maxSpeedClashRecord.Get(); }
        set { _maxSpeedClashRecord.Set(value); }
    }

    // nitro 파괴 기록
    private IntCrypto _nitroDestroyRecord = new IntCrypto(0);
    /// <summary>
    /// Enemies knocked out by bumper hits, push-outs at the outer lanes, nitro clashes and jump
    /// clashes.
    /// </summary>
    public int nitroDestroyRecord 
    {
        get { return _nitroDestroyRecord.Get(); }
        set { _nitroDestroyRecord.Set(value); }
    }

    // 점프 기록
    private IntCrypto _jumpRecord = new IntCrypto(0);
    /// <summary>
    /// Counts every PressedJumpButton that gets past the mid-jump check, robot transforms included.
    /// </summary>
    private int jumpRecord 
    {
        get { return _jumpRecord.Get(); }
        set { _jumpRecord.Set(value); }
    }
    
    #region Mission 관련

    private static Player mInst = null;

    /// <summary>
    /// Made on first read: loads the "Car/Player" resource, instantiates it, keeps it across scene
    /// loads and caches its Player component.
    /// </summary>
    public static Player instance 
    {
        get 
        {
            if (mInst == null)
            {
                GameObject obj = Instantiate(Resources.Load ("Car/Player")) as GameObject;
                DontDestroyOnLoad(obj);
                mInst = obj.GetComponent<Player>();
            }
            return mInst;
        }
    }

    #endregion
    
    /// <summary>
    /// True during nitro and during the one-second tail after it. Most collision and damage rules
    /// switch on this rather than on nitroDuration alone.
    /// </summary>
    public bool IsNitroState()
    {
        if (nitroDuration > 0f || nitroAfterDuration > 0f)
        {
            return true;
        }
        
        return false;
    }

    /// <summary>
    /// Swaps the car body for the one named by _carName and _classType, then rebinds every
    /// reference that points into the body. It needs playerEffect and bumperObject, which Init
    /// creates before its first call.
    /// </summary>
    public void ChangePlayerModel(string _carName, eCarClassType _classType)
    {
        carName = _carName;
        classType = _classType;

        mTrans.localPosition = Vector3.zero;
        mTrans.localScale = Vector3.one;
        mTrans.localRotation = Quaternion.identity;

        // When a body already exists, references into it are cleared first, so nothing keeps
        // pointing at components that are about to be destroyed.
        if (body != null)
        {
            baseData = null;
            carData = null;
            mCollider = null;

            effectManager = null;

            // playerEffect hangs under the old body's effect anchor. It is moved back under this
            // transform first, or DestroyImmediate would destroy it along with the body.
            playerEffect.transform.parent = mTrans;
            playerEffect.transform.localRotation = Quaternion.identity;
            playerEffect.transform.localPosition = Vector3.zero;

            // DestroyImmediate removes the old model at once, not at the end of the frame, before
            // the new one is instantiated.
            DestroyImmediate(body);
            body = null;
        }

        // MakePlayerModel also assigns the body field itself; the assignment here stores the same
        // object.
        body = MakePlayerModel();

        baseData = body.GetComponentInChildren<BaseData>();
        carData = body.GetComponentInChildren<PlayerCarData>();

        effectManager = body.GetComponentInChildren<EffectManager>();

        changeTexMgr = body.GetComponentInChildren<ChangeTextureMaterial>();
        bumperEffect = bumperObject.GetComponentInChildren<PlayerBumper>();

        // The new EffectManager is set up before particle effects play on it, and links are reset
        // before any animation is started.
        effectManager.Setting();

        baseData.ResetLink();

        // A car with a robot form starts its robot race animation and then hides the robot, so the
        // car model is what shows until a jump turns it into the robot.
        if (baseData.robot != null)
        {
            baseData.PlayRobot(BaseData.eAnimName.race);
            NGUITools.SetActive(baseData.robot, false);
        }

        mCollider = body.GetComponentInChildren<Collider>();

        // playerEffect is attached to the new body's default effect anchor, so exhaust and spark
        // effects follow the new model.
        playerEffect.transform.parent = effectManager.defaultEffectObject.transform;
        playerEffect.transform.localPosition = Vector3.zero;
        playerEffect.transform.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// Loads the prefab at "Car/{carName}/Player_{carName}_{class}". For example, carName "AVEO"
    /// with class C gives "Car/AVEO/Player_AVEO_C". It then parents the model under this object
    /// with its transform reset.
    /// </summary>
    private GameObject MakePlayerModel()
    {
        body = Instantiate(ResourceByOption.Load(string.Format ("Car/{0}/Player_{0}_{1}", carName, classType.ToString()))) as GameObject;
        
        GOStatic.SetParent(body, gameObject);
        GOStatic.InitTransform(body);

        return body;
    }

    /// <summary>
    /// Destroys the body model at once if present. Other references into it, such as carData, are
    /// left as they are.
    /// </summary>
    public void ReleasePlayerModel()
    {
        if (body)
        {
            DestroyImmediate(body);
            body = null;
        }
    }

    /// <summary>
    /// Finds each AudioSource on this object and assigns it to a sound handle by its clip name.
    /// Every source needs a clip, because clip.name is read directly. If two sources share a clip
    /// name, the later one wins.
    /// </summary>
    private void Awake()
    {
        mTrans = transform;

        AudioSource[] src = GetComponents<AudioSource>();
        foreach (AudioSource s in src)
        {
            if(s.clip.name == "accel 1")
            {
                accelSound = s;
            }
            else if (s.clip.name == "accel 2")
            {
                accel2Sound = s;
            }
            else if (s.clip.name == "car follow")
            {
                boostSound = s;
            }
            else if (s.clip.name == "ni boost")
            {
                nitroSound = s;
            }
            else if (s.clip.name == "passing")
            {
                passingSound = s;
            }
            else if (s.clip.name == "jump")
            {
                jumpSound = s;
            }
            else if (s.clip.name == "main bgm")
            {
                bgmSound = s;
            }
            else if (s.clip.name == "Scrape")
            {
                scrapeSound = s;
            }
            else if (s.clip.name == "car shadow")
            {
                shadowSound = s;
            }
        }

        // Renames the GameObject, so it can be looked up by the name "Player".
        name = "Player";
    }

    private void Start()
    {
    }

    /// <summary>
    /// Prepares a new run: resets the guarded values, rebuilds the model from the selected car's
    /// data, applies driver and skill abilities, resets timers and records, and binds HUD objects
    /// by name. The scene must hold every named UI object, because most lookups use the result
    /// without a null check.
    /// </summary>
    public void Init()
    {
        // Uses queued from an earlier run are dropped, so they cannot be replayed at this run's
        // end.
        m_NetSyncFailItemList.Clear();

        ResetCryptoValue();

        itemUseList = null;
        itemUseList = new StringBuilder();

        // Ability is reset before _ApplyDriverAbility and _ApplySkillsAbility add onto it further
        // down, so bonuses do not pile up across runs.
        Ability.Init();

        // This local carData holds the selected car's stored data. this.carData is the
        // PlayerCarData component on the model and is written from it below.
        CarDynamicData carData = CarInfoManager.instance.GetCarDataByName(CRSystem.instance.carName);
        carName = carData.carName;
        carIndex = carData.index;
        classType = carData.userCarClassType;

        playerEffect = Instantiate(ResourceByOption.Load("Car/PlayerEffect")) as GameObject;
        NGUITools.SetActive(playerEffect, true);
        GOStatic.SetParent(playerEffect, gameObject);

        bumperObject = Instantiate(ResourceByOption.Load("Car/PlayerBumper")) as GameObject;
        GOStatic.SetParent(bumperObject, playerEffect);

        // Must run after playerEffect and bumperObject exist, because ChangePlayerModel reparents
        // one and reads the other.
        ChangePlayerModel(carName, classType);

        CarData.InfoDB.CarData.CarClassData classData = carData.currentClassData;

        baseData.weight = carData.carWeight;
        baseData.maxSpeed = (int)classData.maxSpeed;

        // The upgrade levels and class stats are copied onto the model's PlayerCarData before
        // Calc(speed) uses them to derive its per-speed values.
        this.carData.speedLevelUp = carData.speedLevel;
        this.carData.accelerationLevelUp = carData.accelLevel;
        this.carData.oilmileageLevelUp = carData.oilLevel;

        this.carData.speedPerSecond = classData.speedPerSecond;
        this.carData.oilMileage = classData.oilMileage;
        this.carData.nextStepSpeed = classData.nextStepSpeed;
        this.carData.NS_SpeedPerSecond = classData.nextSpeedPerSecond;

        baseData.Play(BaseData.eAnimName.race);

        mTrans.localPosition = new Vector3(0f, 0f, -2f);

        // The run starts at a quarter of the class max speed; a maxSpeed of 200 starts at 50.
        speed = (float)baseData.maxSpeed / 4;
        // Both oil copies are replaced directly with the same starting amount, which skips the
        // setter. The two copies start equal, so the first check in Update keeps the value.
        _curOil = new FloatCrypto(Car.defaultOil);
        _curOilVerify = new FloatCrypto(Car.defaultOil);

        this.carData.Calc(speed);

        prevFramePosition = mTrans.localPosition;

        PlayParticleEffect(effectManager.speed, true);
        PlayParticleEffect(effectManager.taillightLeft, true);
        PlayParticleEffect(effectManager.taillightRight, true);

        Input.multiTouchEnabled = true;

        // 전체 이동거리 ㅎㅎ
        _mTotalMoveLength = new FloatCrypto();

        // 보너스 계수
        _mAddTotalScoreFactor = new IntCrypto();

        // 전체 포인트 (slash, nitro, jewel, etc)
        _mTotalScore = new IntCrypto();
        // Each guarded value and its verify copy are replaced as a pair, so both start from the
        // same fresh state before _SecurityMemoryVerify first compares them.
        _mTotalScoreVerify = new IntCrypto();

        // CHA CHA 포인트
        _mChaChaScore = new IntCrypto();

        // check 포인트
        _mCheckScore = new IntCrypto();

        // nitro 포인트
        _mNitroScore = new IntCrypto();
        
        // jewel 포인트
        _mJewelScore = new IntCrypto();
        _mJewelScoreVerify = new IntCrypto();

        // 결과 포인트
        _mResultScore = new IntCrypto();
        _mResultScoreVerify = new IntCrypto();

        damageElapsedTime = 0.0f;

        moveLength = 0.0f;

        // 슬러쉬 유지시간
        _slashKeepDuration = new FloatCrypto(0.0f);

        Debug.Log(driverType);

        // 화면 출력용 코인
        _coin = new IntCrypto(0);
        _coinVerify = new IntCrypto(0);
        // 나이트로 유지시간
        _nitroDuration = new FloatCrypto(0.0f);
        _nitroDurationVerify = new FloatCrypto(0.0f);

        // 나이트로 후속 유지시간
        _nitroAfterDuration = new FloatCrypto(0.0f);
        _nitroAfterDurationVerify = new FloatCrypto(0.0f);

        // 마그넷 유지시간
        _magnetDuration = new FloatCrypto(0.0f);
        _magnetItemLength = new FloatCrypto(0.0f);

        // 쉐도우 유지시간
        _shadowDuration = new FloatCrypto();
        _shadowDurationVerify = new FloatCrypto();
        
        // 터보 카운트
        _turboCount = new IntCrypto();
        _turboCountVerify = new IntCrypto();

        // Must be found before _ApplySkillsAbility, which adds an icon entry for each equipped
        // skill.
        skillIconList = GameObject.FindObjectOfType(typeof(SkillIconList)) as SkillIconList;

        // The skill list is emptied first, because _ApplySkillsAbility appends to it. The driver
        // bonus is applied before both skill slots, Origin then Addtion.
        useSkillList.Clear();
        _ApplyDriverAbility();
        _ApplySkillsAbility(carData.skillData, SkillDefines.eSlotType.Origin);
        _ApplySkillsAbility(carData.skillData, SkillDefines.eSlotType.Addtion);

        _isUsedSubOilItem = new BoolCrypto(false);
        _isUsedSubOilItemVerify = new BoolCrypto(false);
        _isWillUseSubOilItem = new BoolCrypto(false);
        _isWillUseSubOilItemVerify = new BoolCrypto(false);

        // Without item info, no emergency item is flagged and turboCount stays at the 0 set just
        // above.
        if (CRSystem.instance.itemInfo != null)
        {
            isWillUseSubOilItem = (CRSystem.instance.itemInfo.GetItemCount(eItemCode.Emergency) > 0);
            // Turbo uses are capped at 5 per run; owning 8 gives 5.
            turboCount = Mathf.Min(CRSystem.instance.itemInfo.GetItemCount(eItemCode.Turbo), 5);
        }

        // best 기록
        _maxSpeedRecord = new IntCrypto();

        _maxSlashComboRecord = new IntCrypto();

        // slash 횟수
        _slashCountRecord = new IntCrypto();

        // jewel combo 기록
        _maxJewelComboRecord = new IntCrypto();

        // 밀어내기 기록
        _clashRecord = new IntCrypto();

        // 최고 속도 밀어내기 기록
        _maxSpeedClashRecord = new IntCrypto();

        // nitro 파괴 기록
        _nitroDestroyRecord = new IntCrypto();

        // 점프 기록
        _jumpRecord = new IntCrypto();

        _stagePhase = new IntCrypto();

        // Background may be missing. Update and _CalcSpeed check it for null before scrolling or
        // reading the map tag.
        background = GameObject.FindObjectOfType (typeof (Background)) as Background;
        isInitialize = true;
        isGameStart = false;
        isPause = false;
        isTutorial = false;

        slipped = 0;
        recoverySlippedTime = 0f;
        recoverySlippedInput = 0;
        recoverySlippedCount = 0;

        isJumping = false;

        _isTurboBoost = new BoolCrypto(false);
        _isTurboBoostVerify = new BoolCrypto(false);

        _slashCombo = new IntCrypto();
        _jewelCombo = new IntCrypto();

        // Computed after driver abilities, because Driver_8 sets the min and max this reads to 3
        // and 10.
        addTotalScoreFactor = CarCalculation.TotalScoreBonusFactor(Ability.m_AddTotalScoreMin, Ability.m_AddTotalScoreMax);

        playTime = 0;
        scaleChangeTime = 1;
        chargeBumperAccumTime = 0;

        baseData.SetDirection(BaseData.eDirection.Front);

        PlayParticleEffect(effectManager.magnet, false);
        PlayParticleEffect(effectManager.nitro, false);
        PlayParticleEffect(effectManager.sparkFront, false);
        PlayParticleEffect(effectManager.sparkLeft, false);
        PlayParticleEffect(effectManager.sparkRight, false);
        PlayParticleEffect(effectManager.slipStream, false);
        PlayParticleEffect(effectManager.shadowEF, false);
        PlayParticleEffect(effectManager.bigEF, false);
        PlayParticleEffect(effectManager.dustSoil, false);
        PlayParticleEffect(effectManager.bubbleEffect, false);

        // These lookups need objects with these exact names in the loaded scene. GetComponent is
        // called on the Find result without a check.
        meterSprite = GameObject.Find("TxtFont").GetComponent<SortNumericSprite>();
        coinSprite = GameObject.Find("PTgold").GetComponent<SortNumericSprite>();
        turboSprite = GameObject.Find("PTTurboCount").GetComponent<SortNumericSprite>();
        // turboCount has already been capped above, so the HUD starts with the usable count.
        turboSprite.SetNumericSprite(turboCount);
        rivalRecordSprite = GameObject.Find("PTRival").GetComponent<SortNumericSprite>();
        speedSprite = GameObject.Find("TxtSpeed").GetComponent<SortNumericSprite>();
        rivalRankSprite = GameObject.Find("PTRivalRank").GetComponent<SortNumericSprite>();
        rivalRecordSprite.SetNumericSprite(0);
        rivalRankSprite.SetNumericSprite(0);

        centerItemButton = GameObject.FindObjectOfType(typeof(CenterItemButton)) as CenterItemButton;
        centerItemButton.UnVisible();

        premiumOil = GameObject.Find("HUDEco").GetComponent<UICheckbox>();

        frontSensor = GameObject.Find("HUDSensor").GetComponent<UICheckbox>();

        mulsoOneShot = GameObject.Find("HUDPow").GetComponent<UICheckbox>();

        pauseButton = GameObject.Find("BTStop").GetComponent<UICheckbox>();

        changeCamera = GameObject.Find("Camera_Checkbox").GetComponent<ChangeCamera>();
        
        leftButton = GameObject.Find("LeftHandle");
        rightButton = GameObject.Find("RightHandle");

        UIButtonMessage jumpButton = GameObject.Find("PTJumpButton").GetComponent<UIButtonMessage>();
        // Points the jump button's messages at this object.
        jumpButton.target = gameObject;

        getItemIcon = GameObject.Find("GetItemIcon").GetComponentInChildren<UISprite>();
        getItemIcon.alpha = 0.0f;
        showTimeForItemIcon = 0f;

        rivalNickname = GameObject.Find("RivalNicknameLabel").GetComponentInChildren<UILabel>();
        rivalNickname.text = string.Empty;

        defaultRivalPhoto = GameObject.Find("DefaultRivalPhoto").GetComponentInChildren<UISprite>();
        rivalPhoto = GameObject.Find("RivalPhoto").GetComponentInChildren<UITexture>();

        defaultRivalPhoto.enabled = true;
        rivalPhoto.enabled = false;

        resultObject = GameObject.Find("ResultDrive");
        // The result total object comes from the Result component, so ResultDrive must carry one.
        resultTotalObject = resultObject.GetComponent<Result>().m_returnTotal;

        NGUITools.SetActive(resultObject, false);
        NGUITools.SetActive(resultTotalObject, false);
        resultObject.transform.localPosition = new Vector3(0.0f, 0.0f, -5.0f);

        pauseObject = GameObject.Find("Pause");
        NGUITools.SetActive(pauseObject, false);
        pauseObject.transform.localPosition = new Vector3(0.0f, 0.0f, -35.0f);

        resultBackground = GameObject.Find("ResultBackground");
        NGUITools.SetActive(resultBackground, false);
        resultBackground.transform.localPosition = new Vector3(0.0f, 0.0f, -4.0f);

        bumperEffect.SetBumperCount(Ability.m_BumperCount);

        itemGroup = GameObject.FindObjectOfType(typeof(ItemGroup)) as ItemGroup;

        // The run is locked to 30 fps. Pausing and the end of the run set -1, and continuing sets
        // 30 again.
        Application.targetFrameRate = 30;

        // ChaEffect is optional here. ClashProc's Edge case calls chaEffect without a check.
        GameObject chaEffectObj = GameObject.Find("ChaEffect");
        if (chaEffectObj != null)
            chaEffect = chaEffectObj.GetComponent<ChaEffect>();
        else
            chaEffect = null;

        cutin = GameObject.FindObjectOfType(typeof(Cutin)) as Cutin;
        // The cut-in model has to be chosen after carName has been set from the car data above.
        Cutin.eCutinModelType cutinModelType = _GetCutinModel();
        cutin.Build(cutinModelType);

        oilLengthUI = GameObject.FindObjectOfType(typeof(OilLengthUI)) as OilLengthUI;

        checkpointNumber = GameObject.FindObjectOfType(typeof(CheckPointNumber)) as CheckPointNumber;

        jewelComboNumber = GameObject.FindObjectOfType(typeof(JewelCombo)) as JewelCombo;

        arrowEffect = GameObject.FindObjectOfType(typeof(ArrowAnim)) as ArrowAnim;

        tutorialMgr = GameObject.FindObjectOfType(typeof(TutorialManager)) as TutorialManager;
        tutorialMgr.transform.localPosition = new Vector3(0.0f, 0.0f, -1.0f);

        uiMgr = GameObject.FindObjectOfType(typeof(UIManager)) as UIManager;

        // The run starts in car form: robot mode is off, the car model is shown, the robot is
        // hidden, and material 0 (the normal skin) is set.
        baseData.isTransformRobot = false;
        NGUITools.SetActive(baseData.model, true);
        if (baseData.robot != null)
        {
            NGUITools.SetActive(baseData.robot, false);
        }
        mTrans.localScale = Vector3.one;
        changeTexMgr.SetMaterial(0);

        mCollider = body.GetComponentInChildren<Collider>();

        playerEffect.transform.parent = effectManager.defaultEffectObject.transform;
        playerEffect.transform.localPosition = Vector3.zero;
        playerEffect.transform.localRotation = Quaternion.identity;

        // The score is 0 at this point, so the first rival is the entry found closest to the end
        // of the rank list whose score is above 0.
        FindNextRival();

        // The camera view saved by SetCameraType in an earlier session is restored, with view A
        // when none is saved.
        SetCameraType((ChangeCamera.eType)PlayerPrefs.GetInt("CameraType", (int)ChangeCamera.eType.A));

        prevStageWeight = 0.5f;

        // A collection is forced after the heavy set-up work, before play begins.
        System.GC.Collect();
        
        // Preview enemies are set up only in Game mode, and only when an EnemyGroup exists in the
        // scene.
        if (CRSystem.instance.mode == CRSystem.eMode.Game)
        {
            EnemyGroup enemyGroup = GameObject.FindObjectOfType(typeof(EnemyGroup)) as EnemyGroup;
            if (null != enemyGroup)
            {
                enemyGroup.InitPreviewEnemy();
            }
        }
    }

    /// <summary>
    /// Picks the cut-in character. Four car names map to their own model, matched by exact,
    /// case-sensitive string. Every other car uses the driver type. A driver outside the eight
    /// cases leaves MaxCount and logs an error.
    /// </summary>
    private Cutin.eCutinModelType _GetCutinModel ()
    {
        Cutin.eCutinModelType cutinModelType = Cutin.eCutinModelType.MaxCount;

        if (carName == "Poli")
        {
            cutinModelType = Cutin.eCutinModelType.POLY;
        }
        else if (carName == "Amber")
        {
            cutinModelType = Cutin.eCutinModelType.AMBER;
        }
        else if (carName == "Roy")
        {
            cutinModelType = Cutin.eCutinModelType.ROI;
        }
        else if (carName == "helly")
        {
            cutinModelType = Cutin.eCutinModelType.HELLY;
        }
        else
        {
            // Reached only for cars other than the four named above, so those cars ignore
            // driverType here.
            switch (driverType)
            {
            case eDriverType.Driver_1:
                cutinModelType = Cutin.eCutinModelType.DOKANG;
                break;
            case eDriverType.Driver_2:
                cutinModelType = Cutin.eCutinModelType.SARA;
                break;
            case eDriverType.Driver_3:
                cutinModelType = Cutin.eCutinModelType.BIN;
                break;
            case eDriverType.Driver_4:
                cutinModelType = Cutin.eCutinModelType.NAYOUBI;
                break;
            case eDriverType.Driver_5:
                cutinModelType = Cutin.eCutinModelType.PIG;
                break;
            case eDriverType.Driver_6:
                cutinModelType = Cutin.eCutinModelType.GYARU;
                break;
            case eDriverType.Driver_7:
                cutinModelType = Cutin.eCutinModelType.ANGRY;
                break;
            case eDriverType.Driver_8:
                cutinModelType = Cutin.eCutinModelType.ROPE;
                break;
            }
        }

        if (cutinModelType == Cutin.eCutinModelType.MaxCount)
        {
            Debug.LogError("not found cutinmodel");
        }

        return cutinModelType;
    }

    /// <summary>
    /// Adds the chosen driver's fixed bonuses on top of the values set by Ability.Init. Most cases
    /// add; Driver_8 sets the score-bonus range outright. Driver_1 adds nothing. For example,
    /// Driver_5 adds 5 magnet range, 2 to the bumper limit and 3 starting bumpers.
    /// </summary>
    private void _ApplyDriverAbility()
    {
        switch (driverType)
        {
            case eDriverType.Driver_1:
                // 1. TYPE-M
                break;
            case eDriverType.Driver_2:
                // 2. TYPE-S
                // 자석 주변 거리 늘어남
                Ability.m_MagnetLength += 5.0f;
                break;
            case eDriverType.Driver_3:
                // 3. TYPE-D
                // 점퍼 차량에 충돌시 감속 페널티 감소
                Ability.m_CrashPenaltyFactor -= 0.5f;
                break;
            case eDriverType.Driver_4:
                // 4. TYPE-R
                Ability.m_SubOilCount += 1;
                break;
            case eDriverType.Driver_5:
                // 5. STARLIGHT
                // 자석 주변 거리 늘어남
                Ability.m_MagnetLength += 5.0f;
                // 나이트로 추가 획득
                Ability.m_LimitBumperCount += 2;
                Ability.m_BumperCount += 3;
                break;
            case eDriverType.Driver_6:
                // 6. EXCAPER
                Ability.m_MagnetLength += 2.7f;
                Ability.m_SubOilCount += 1;
                break;
            case eDriverType.Driver_7:
                // 7. LAYSA E.
                // 나이트로 추가 획득
                Ability.m_LimitBumperCount += 2;
                Ability.m_BumperCount += 3;
                Ability.m_SubOilCount += 1;
                break;
            case eDriverType.Driver_8:
                // 8. ROPES
                Ability.m_AddTotalScoreMin = 3;
                Ability.m_AddTotalScoreMax = 10;
                Ability.m_SubOilCount += 1;
                break;
        }
    }

    /// <summary>
    /// Goes through every skill equipped in the given slot. It equips each of the skill's action
    /// results at the skill's level, registers one icon under the first result's ability type, and
    /// records the skill index for the game-end report. A skill with no results is registered under
    /// ability type -1.
    /// </summary>
    private void _ApplySkillsAbility(CarSkillData carSkillData, SkillDefines.eSlotType slotType)
    {
        System.Collections.IEnumerator iterator = carSkillData.GetEquipSkillContainerEnumerator(slotType); 
        while (iterator.MoveNext() == true)
        {
            SkillDynamicData skillData = iterator.Current as SkillDynamicData; 
            List<Skill.ActionResultData> resultList = skillData.staticData.actionData.actionResultDataList;
            int abilityType = -1;
            // Only the first result's ability type is kept for the icon, but every result is still
            // equipped.
            foreach (Skill.ActionResultData resultData in resultList)
            {
                if (abilityType == -1)
                {
                    abilityType = (int)resultData.abilityType;
                }

                Ability.EquipAbility(resultData, skillData.level);
            }

            Debug.Log((SkillDefines.eAbilityType)abilityType);
            skillIconList.AddData((SkillDefines.eAbilityType)abilityType, skillData.staticData.iconFileName);
            useSkillList.Add(skillData.index);
        }
    }

    /// <summary>
    /// Per-frame driver. The order matters: the speed computed in _CalcSpeed is used by
    /// _OnTransform and _OnCollision in the same frame, and timers count down after the collisions
    /// that may have reset them.
    /// </summary>
    private void Update()
    {
        // Runs before the pause check, so the guarded values are compared and rewritten even while
        // paused.
        _SecurityMemoryVerify();

        // 일시정지
        if(isPause || isTutorial)
        {
            return;
        }

        float deltaTime = Time.deltaTime;

        if (!isInitialize) return;

        // Speed and oil both at exactly 0 is the end condition. _CalcSpeed clamps speed to 0 and
        // the oil burn clamps oil to 0, so exact equality is reachable.
        if (speed == 0f && curOil == 0f)
        {
            float lastNitroDuration = Ability.m_LastNitroDuration;

            // A last-nitro ability revives the car once: nitro starts with that duration and the
            // ability is zeroed, so the next stop ends the run.
            if (lastNitroDuration > 0f)
            {
                _DoNitroItem(lastNitroDuration);

                Ability.m_LastNitroDuration = 0f;

                _OnSkillIconEvent (SkillDefines.eAbilityType.LastNitroDuration, true, true);
            }
            else
            {                
                // Clear sets isInitialize to false, so later frames return at the isInitialize
                // check and this block runs once per run. The end request is sent only when the
                // center button's ShowTime() is 0 or less.
                Application.targetFrameRate = -1;

                Clear();
                int point = 0;
                // When no record of the player's own exists for the current rank type, point stays
                // 0.
                if (CRSystem.instance.GetMyInfo(CRSystem.instance.currentRankType) != null)
                {
                    point = CRSystem.instance.GetMyInfo(CRSystem.instance.currentRankType).score;
                }

                if (resultScore <= point)
                {
                    cutin.PlayVoice(Cutin.eVoiceType.END);
                }

                if (centerItemButton.ShowTime() <= 0)
                {
                    SendGameEnd();
                }
            }

            return;
        }
        
        // 점프
        if (isJumping)
        {
            // Jump ends in one of three ways: a car without a robot waits for the jump animation,
            // a robot going back to car form waits for robot2car, and a car becoming a robot waits
            // for car2robot.
            if (baseData.robot == null)
            {
                if( !baseData.IsPlaying(BaseData.eAnimName.jump) )
                {
                    isJumping = false;
                }
            }
            else if (!baseData.isTransformRobot)
            {
                // Back in car form: the effects return to the car anchor, the models are swapped,
                // the collider is fetched again from the now-visible model, the landing sound
                // plays and the engine sounds restart.
                if (!baseData.IsPlayingRobot(BaseData.eAnimName.robot2car))
                {
                    isJumping = false;

                    playerEffect.transform.parent = effectManager.defaultEffectObject.transform;
                    playerEffect.transform.localPosition = Vector3.zero;
                    playerEffect.transform.localRotation = Quaternion.identity;

                    NGUITools.SetActive(baseData.robot, false);
                    NGUITools.SetActive(baseData.model, true);

                    // Material 1 is the shadow skin. It is kept if shadow was active when the
                    // robot changed back; otherwise the normal skin 0 is set.
                    if (changeTexMgr.selectTexure == 1)
                    {
                        changeTexMgr.SetMaterial(1);
                    }
                    else
                    {
                        changeTexMgr.SetMaterial(0);
                    }

                    // The collider is looked up again because the robot and car models carry
                    // different colliders and only the active one is found.
                    mCollider = GetComponentInChildren<Collider>();
                    AudioSource.PlayClipAtPoint(GetComponentInChildren<JumpLanding>().landingClip, Vector3.zero);

                    accelSound.Play();
                    accel2Sound.Play();
                }
            }
            else 
            {
                // Robot form keeps isTransformRobot true after car2robot finishes, so the car
                // stays a robot until the next jump press.
                if (!baseData.IsPlayingRobot(BaseData.eAnimName.car2robot))
                {
                    AudioSource.PlayClipAtPoint(GetComponentInChildren<JumpLanding>().landingClip, Vector3.zero);
                    isJumping = false;
                }
            }
        }

        _OnInput();

        // Driving close behind an enemy in the same lane (IsAirResistance) with no nitro and no
        // damage fills the slipstream timer by SlashKeepFactor per second.
        if (!IsNitroState() && damageElapsedTime == 0 && IsAirResistance() && nitroDuration == 0f)
        {
            slashKeepDuration += deltaTime * Ability.m_SlashKeepFactor;
            _OnSkillIconEvent(SkillDefines.eAbilityType.SlashKeepFactor, true, false);
            OnShowTutorial(TutorialManager.eMessageType.PTTutorial1);
        }
        
        // 차량별 최고속도
        float carVelocity = 0 ;
        
        // While the slipstream timer is above 0, an extra 5 units per second of acceleration goes
        // into _CalcSpeed.
        if (slashKeepDuration > 0f)
        {
            carVelocity = 5;
            
            if(!boostSound.isPlaying)
            {
                boostSound.Play();
                // The boost sound starts at pitch 0, and Update raises it by 1.5 per second up to
                // 2.
                boostSound.pitch = 0f;
            }
        }
        else
        {
            if (boostSound.isPlaying)
            {
                boostSound.Stop();
            }
        }
        
        // Speed first, then movement, then collisions, so this frame's clashes see the moved
        // position and may override the new speed.
        _CalcSpeed(carVelocity);
        _OnTransform();
        _OnCollision();
        
        // 속력
        float _speed = speed;

        speedSprite.SetNumericSprite((int)_speed);

        if (accelSound.isPlaying)
        {
            // The engine pitch follows speed; at speed 100, accel is 1.5 and accel2 is 0.8.
            accelSound.pitch = 1f + _speed * 0.005f;
            accel2Sound.pitch = 0.5f + _speed * 0.003f;
        }
        // 기본 속도에서 점프중이 아닌경우
        else if (baseData.isTransformRobot && !isJumping && baseData.IsPlayingRobot(BaseData.eAnimName.race))
        {
            // In robot form the race animation speed follows the share of max speed, plus 0.3; at
            // half of max it plays at 0.8.
            baseData.PlayRobot(BaseData.eAnimName.race, _speed / baseData.GetCorrectedMaxSpeed(Ability.m_MaxSpeedFactor) + 0.3f);
        }

        if (boostSound.isPlaying)
        {
            // The boost sound pitch rises by 1.5 per second and stops at 2.
            boostSound.pitch = Mathf.Min(boostSound.pitch + deltaTime * 1.5f, 2f);
        }

        if (damageElapsedTime > 0f)
        {
            // Clamped at 0 because many checks test damageElapsedTime == 0 exactly to decide
            // whether the car has recovered.
            damageElapsedTime -= deltaTime;
            damageElapsedTime = Mathf.Max(damageElapsedTime, 0f);
        }

        // 슬러쉬 유지시간
        float value = slashKeepDuration;
        // The slipstream timer does not decay during nitro. When it reaches 0, the forward pull
        // and the near-pass combo are cleared.
        if (value > 0f && !IsNitroState() )
        {
            value -= deltaTime;
            if (value <= 0f)
            {
                value = 0f;
                moveFrontPosition = 0f;
                
                slashCombo = 0;
            }

            slashKeepDuration = value;
        }

        // 나이트로 유지시간
        value = nitroDuration;
        if (value > 0f)
        {
            value -= deltaTime;

            // When nitro runs out, the one-second tail starts and the nitro particles stop.
            if (value <= 0f)
            {
                value = 0f;
                nitroDuration = 0f;
                nitroAfterDuration = 1f;
                
                PlayParticleEffect(effectManager.nitro, false);	
                PlayParticleEffect(effectManager.bubbleEffect, false);	
            }
            
            // 차량 공용 대입문
            nitroDuration = value;
        }

        // 마그넷 유지시간
        value = magnetDuration;
        // When the magnet ends, exactly the range that magnet items added (magnetItemLength) is
        // taken back. Driver and skill range stays; for example, a base of 5 plus an item's 5
        // returns to 5.
        if (value > 0f)
        {
            value -= deltaTime;
            if (value <= 0f)
            {
                value = 0f;
                // magnetItemLength piles up across pickups, so several magnets taken before expiry
                // are all removed together here.
                Ability.m_MagnetLength -= magnetItemLength;
                magnetItemLength = 0f;
                
                PlayParticleEffect(effectManager.magnet, false);
            }
            
            magnetDuration = value;
        }

        // 쉐도우 유지시간
        value = shadowDuration;
        // Shadow flattens the car toward y scale 0.05 and fades the shadow sound in, then restores
        // both during the final 1.5 seconds. A 5-second shadow flattens for 3.5 s and restores for
        // 1.5 s.
        if (value > 0f)
        {
            value -= deltaTime;

            // MoveTowards changes scale and volume by at most deltaTime per frame, so each change
            // takes about a second to complete.
            if (value < 1.5f)
            {
                mTrans.localScale = Vector3.MoveTowards(mTrans.localScale, Vector3.one, deltaTime);
                shadowSound.volume = Mathf.MoveTowards(shadowSound.volume, 0f, deltaTime);
            }
            else
            {
                mTrans.localScale = Vector3.MoveTowards(mTrans.localScale, new Vector3(1, 0.05f, 1), deltaTime);
                shadowSound.volume = Mathf.MoveTowards(shadowSound.volume, 1f, deltaTime);
            }

            if (value <= 0f)
            {
                value = 0f;
                // Back to skin 0 for the car, or skin 2 when the robot model is active.
                if (baseData.robot == null || !NGUITools.GetActive(baseData.robot))
                {
                    changeTexMgr.SetMaterial(0);
                }
                else
                {
                    changeTexMgr.SetMaterial(2);
                }

                PlayParticleEffect (effectManager.shadowEF, false);

                mTrans.localScale = Vector3.one;
                shadowSound.Stop();	// player shadow			
            }

            shadowDuration = value;
        }

        // The slipstream effect shows while drafting or turbo-boosting and not jumping. It is
        // toggled only on a state change, so the particle system is not restarted every frame.
        if (effectManager.slipStream != null)
        {
            if ((carVelocity > 0f || isTurboBoost == true) && isJumping == false)
            {
                if (effectManager.slipStream.isPlaying == false)
                {
                    PlayParticleEffect(effectManager.slipStream, true);
                }
            }
            else
            {
                if (effectManager.slipStream.isPlaying == true)
                {
                    PlayParticleEffect(effectManager.slipStream, false);
                }
            }
        }

        if (isGameStart)
        {
            // Runs only during the first second after GameStart; once scaleChangeTime reaches 0,
            // the body scale is no longer touched.
            if (scaleChangeTime > 0.0f)
            {
                scaleChangeTime -= Time.deltaTime;

                if (scaleChangeTime < 0.0f)
                    scaleChangeTime = 0.0f;

                // t goes from curve(0) to curve(1) as scaleChangeTime drops from 1 to 0. The body
                // scale is Lerp(1, MiniScaleFactor, t).
                float t = scaleAnimation.Evaluate(Mathf.Clamp(1.0f - scaleChangeTime, 0f, 1f));
                float scale = Mathf.Lerp(1.0f, Ability.m_MiniScaleFactor, t);
                
                Transform trans = body.transform;
                trans.localScale = new Vector3(scale, scale, scale);
            }

            // Charging only works when a skill gives a charge duration above 0, and it runs only
            // after the game starts.
            if (Ability.m_ChargeBumperDuration > 0f)
            {
                // Time is gathered only below the bumper limit. When full, one bumper is added and
                // the timer restarts; at the limit the icon fill shows 0.
                if (Ability.m_BumperCount < Ability.m_LimitBumperCount)
                {
                    chargeBumperAccumTime += Time.deltaTime;
                    chargeBumperAccumTime = Mathf.Clamp(chargeBumperAccumTime, 0f, Ability.m_ChargeBumperDuration);
                    
                    if (chargeBumperAccumTime >= Ability.m_ChargeBumperDuration)
                    {
                        Ability.m_BumperCount++;
                        bumperEffect.SetBumperCount(Ability.m_BumperCount);
                        SetItemIcon("item4");		// bumper
                        getBumperSound.Play();

                        _OnSkillIconEvent(SkillDefines.eAbilityType.ChargeBumperDuration, 1.0f);
                        _OnSkillIconEvent(SkillDefines.eAbilityType.ChargeBumperDuration, true, false);

                        chargeBumperAccumTime = 0f;
                    }
                    else
                    {
                        // The icon fill is the charge fraction; 1.5 s out of 3 s shows 0.5.
                        _OnSkillIconEvent(SkillDefines.eAbilityType.ChargeBumperDuration, chargeBumperAccumTime / Ability.m_ChargeBumperDuration);
                    }
                }
                else
                {
                    _OnSkillIconEvent(SkillDefines.eAbilityType.ChargeBumperDuration, 0.0f);
                    chargeBumperAccumTime = 0;
                }
            }

            // 오일 방출
            curOil -= CarCalculation.CarConsumeOil (deltaTime, carData.correctedOilmileage, Ability.m_OilConsumeFactor);

            // Oil is clamped at 0. During nitro an empty tank is set to deltaTime instead, so
            // neither the refill branch below nor the end check in Update fires while nitro lasts.
            curOil = Mathf.Max(curOil, 0f);

            // deltaTime is a small positive amount, enough to keep oil above 0 for the nitro's
            // length.
            if (nitroDuration > 0f && curOil <= 0f)
            {
                curOil = deltaTime;
            }
        }

        // An empty tank is handled in this order: a free sub-oil charge from abilities or start
        // items gives 16 oil; an owned emergency item is offered through the center button;
        // otherwise one purchase prompt is shown. isUsedSubOilItem stops the last two from
        // repeating.
        if (curOil == 0f)
        {
            // Free sub-oil charges are used up one per empty tank, before any owned or bought
            // item.
            if (Ability.m_SubOilCount > 0)
            {
                Debug.Log("Recharge Oil!");
                curOil = 16f;
                cutin.PlayVoice(Cutin.eVoiceType.OIL);

                Ability.m_SubOilCount--;
            }
            // 구매 후 사용
            else if (isWillUseSubOilItem == true)
            {
                // 태블릿 코인이 있다면 중앙버튼 애니메이션 수행되어야 한다.
                centerItemButton.SetItemCode(eItemCode.Emergency);
                isWillUseSubOilItem = false;
                isUsedSubOilItem = true;
            }
            // 다 써서 주유상태를 못 받을 수 있다.
            // 안전빵으로 미사용하고 있었다면
            else if (isUsedSubOilItem == false)
            {
                // 중앙버튼 애니메이션 구매유도가 발생되어야 한다.
                centerItemButton.SetBuyUseItem(eItemCode.Emergency);
                isUsedSubOilItem = true;
            }
        }

        // item icon position
        Vector3 iconPos = Camera.mainCamera.WorldToViewportPoint(mTrans.position + new Vector3(1f, 0f, 0f));
        
        // Converts the viewport point just right of the car into UI units. For example, viewport
        // (0.5, 0.5) with an active height of 640 on a 1920×1080 screen gives x ≈ 568.9 and y =
        // 320.
        iconPos.x = iconPos.x * UIRoot.list[0].activeHeight * ((float)Screen.width / (float)Screen.height);
        iconPos.y = iconPos.y * UIRoot.list[0].activeHeight;
        iconPos.z = 0.0f;

        getItemIcon.cachedTransform.parent.localPosition = iconPos;

        // The icon stays visible for the time set by SetItemIcon and is hidden by zeroing its
        // alpha.
        if (showTimeForItemIcon > 0f)
        {
            showTimeForItemIcon -= deltaTime;
            
            if (showTimeForItemIcon <= 0f)
            {
                showTimeForItemIcon = 0f;
                getItemIcon.alpha = 0f;
            }
        }

        // moveLength is computed every frame, even before the start, so the background scrolls at
        // the idle speed; totalMoveLength only gathers it after GameStart.
        moveLength = Car.CalcSpeedToLength(_speed);

        if (effectManager.speed != null)
        {
            // Speed particles are emitted in proportion to how far speed exceeds the base class
            // default speed.
            effectManager.speed.emissionRate = (_speed - defaultSpeed) * 0.5f;
        }

        if (background != null)
        {
            background.SetScroll(moveLength, _speed);
            if (effectManager.dustSoil != null)
            {
                // Dust shows only on maps tagged "Sand", the same tag _CalcSpeed uses for its
                // weight-based speed factor.
                if (background.GetCurrentMap().tag == "Sand")
                {
                    if (effectManager.dustSoil.isPlaying == false)
                    {
                        PlayParticleEffect(effectManager.dustSoil, true);
                    }
                }
                else
                {
                    if (effectManager.dustSoil.isPlaying == true)
                    {
                        PlayParticleEffect(effectManager.dustSoil, false);
                    }
                }
            }
        }

        // Distance and play time count only after GameStart, so the pre-start scroll adds nothing
        // to the score.
        if (isGameStart)
        {
            totalMoveLength += moveLength;
            playTime += deltaTime;
        }

        // The displayed score is points plus twice the distance; 500 points and 1000.4 units give
        // 2500.
        int score = totalScore + (int)(totalMoveLength * 2);
        meterSprite.SetNumericSprite((int)(totalMoveLength * 2));

        coinSprite.SetNumericSprite(coin);

        // A new rival is looked up when the current one has been reached or there is none. With no
        // rival, this runs every frame.
        if (rivalData == null || rivalData.score <= score)
            FindNextRival();

        if (rivalData != null)
        {
            rivalRecordSprite.SetNumericSprite(Mathf.Max(rivalData.score - score, 0));
            rivalRankSprite.SetNumericSprite(rivalData.rank);
            // The arrow target is the gap, capped at 2000, times 0.0001, so it lies between 0 and
            // 0.2; a gap of 500 gives 0.05.
            arrowEffect.SetTarget(Mathf.Min(rivalData.score - score, 2000) * 0.0001f);
            rivalNickname.text = rivalData.nickname;
        }
        else
        {
            rivalRecordSprite.SetNumericSprite(0);
            rivalRankSprite.SetNumericSprite(0);
            rivalNickname.text = string.Empty;
        }

        prevFramePosition = mTrans.localPosition;
    }

    /// <summary>
    /// Picks as rival the first rank entry, counting from the end of the list, whose score is above
    /// the player's current score. It then starts loading that rival's photo and resets the
    /// progress arrow.
    /// </summary>
    private void FindNextRival()
    {
        int score = totalScore + (int)(totalMoveLength * 2);

        defaultRivalPhoto.enabled = true;
        rivalPhoto.enabled = false;

        // The rank list for the current play level comes from CRSystem. An empty list leaves
        // findIndex at -1 and no rival.
        List<RankData> list = CRSystem.instance.GetRankDataList(CRSystem.instance.playLevel);
  
        int findIndex;
        // The scan runs from the last entry toward the first and stops at the first higher score.
        for (findIndex = list.Count - 1; findIndex >= 0; findIndex--)
        {
            RankData target = list[findIndex];
            
            if (target.score > score)
            {
                rivalData = target;

                StartCoroutine(LoadingProfileImage(rivalData.imageUrl));

                arrowEffect.Reset(Mathf.Min(target.score - score, 2000) * 0.0001f);
                break;
            }
        }

        // No entry scores higher, so the player leads the list: the rival is cleared and the arrow
        // reset to 0.
        if (findIndex < 0)
        {
            rivalData = null;
            arrowEffect.Reset(0f);
        }
    }

    /// <summary>
    /// Downloads the rival's photo. On success it wraps the texture in a new Unlit/Texture material
    /// and shows it in place of the default photo; on error the default stays.
    /// </summary>
    private IEnumerator LoadingProfileImage(string url)
    {
        WWW www = new WWW(url);
        yield return www;

        if (www.error == null)
        {
            Material mat = new Material(Shader.Find("Unlit/Texture"));
            mat.mainTexture = www.texture;
            rivalPhoto.material = mat;
            
            defaultRivalPhoto.enabled = false;
            rivalPhoto.enabled = true;
        }
    }

    /// <summary>
    /// True when some enemy in the same lane is level with or ahead of the player and within 35
    /// units on the ground plane. Update uses it to fill the slipstream timer.
    /// </summary>
    private bool IsAirResistance()
    {
        bool isAirResistance = false;

        for (int i = 0; i < carList.Count; i++)
        {
            Car car = carList[i] as Car;
            
            if (car == null)
            {
                continue;
            }

            // Only cars in the player's lane count, and only enemies.
            if (car.currentLine != currentLine)
            {
                continue;
            }

            if (car.type != eType.Enemy)
            {
                continue;
            }

            Vector3 meDistance = mTrans.position;
            meDistance.y = 0f;
            Vector3 targetDistance = car.transform.position;
            targetDistance.y = 0f;

            // Cars behind the player are skipped. Equal z counts as ahead.
            if (meDistance.z > targetDistance.z)
            {
                continue;
            }

            // Distance is measured on the ground plane, with y zeroed on both positions.
            if (Vector3.Distance(meDistance, targetDistance) <= 35.0f)
            {
                isAirResistance = true;
                break;
            }
        }

        return isAirResistance;
    }

    /// <summary>
    /// Stage weight: the current stage adds 0.5 minus 0.05 per stage after the first, never below
    /// 0, on top of prevStageWeight. Phase 0 gives 0.5 + 0.5 = 1.0; the next checkpoint gives 0.5 +
    /// 1.0 = 1.5.
    /// </summary>
    public float GetStageWeight()
    {
        // Phases 0 and 1 both give index 0; from phase 11 (index 10) onward the current stage adds
        // 0.
        int currentStageIndex = Mathf.Max(stagePhase - 1, 0);

        float currentWeight = 0.5f - currentStageIndex * 0.05f;
        currentWeight = Mathf.Max(currentWeight, 0.0f);

        // The sum feeds the next checkpoint's prevStageWeight, so the weight grows with every
        // stage passed.
        float weight = prevStageWeight + currentWeight;
        return weight;
    }

    /// <summary>
    /// Guests only get the end popup. Everyone else has the final score computed and the server
    /// sync started.
    /// </summary>
    private void SendGameEnd()
    {
        if (CRSystem.instance.isGuestLogin)
        {
            GuestLoginGameEndProcess();
            return;
        }

        // Final score from points, twice the distance, total near passes, the bonus factor and the
        // play level.
        resultScore = CarCalculation.TotalResultScore(
            totalScore,
            (int)(totalMoveLength * 2),
            slashCountRecord,
            addTotalScoreFactor,
            CRSystem.instance.playLevel);

        StartCoroutine(NetSyncSendGameEnd());
    }

    /// <summary>
    /// Replays queued item uses first and sends the game end only if that succeeds. The loop body
    /// runs once; break is used as an early exit.
    /// </summary>
    IEnumerator NetSyncSendGameEnd()
    {
        while (true)
        {
            ResponseResult result = new ResponseResult();
            // A fresh ResponseResult is passed in and filled by the coroutine. It is read only
            // after the yield returns.
            yield return StartCoroutine(SendNetServerSyncFailItem(result));
            if (result.isSuccess == false)
            {
                break;
            }

            // The game-end result is not checked here; SendNetGameEnd handles its own failure with
            // a reboot popup.
            result = new ResponseResult();
            yield return StartCoroutine(SendNetGameEnd(result));
            break;
        }
    }

    /// <summary>
    /// Posts the run's result: it counts the camera view used in PlayerPrefs, recomputes the final
    /// score, joins the skill list and sends the game-end command with message-box retry. On
    /// success the response is applied; on failure a reboot popup appears.
    /// </summary>
    private IEnumerator SendNetGameEnd(ResponseResult responseResult)
    {
        while (true)
        {
            // The count for the view in use is raised by one per finished run. Any other view type
            // is not counted.
            if (changeCamera.type == ChangeCamera.eType.A)
            {
                PlayerPrefs.SetInt("Camera_A_Type_Count", PlayerPrefs.GetInt ("Camera_A_Type_Count", 0) + 1);
            }
            else if (changeCamera.type == ChangeCamera.eType.B)
            {
                PlayerPrefs.SetInt("Camera_B_Type_Count", PlayerPrefs.GetInt("Camera_B_Type_Count", 0) + 1);
            }

            resultScore = CarCalculation.TotalResultScore(
                totalScore,
                (int)(totalMoveLength * 2),
                slashCountRecord,
                addTotalScoreFactor,
                CRSystem.instance.playLevel
                );

            // A result of 100,000,000 or more ends the coroutine before anything is sent, and
            // responseResult is left unset.
            if (resultScore >= 100000000)
            {
                break;
            }

            // "001" is sent for every play level except Hard, which sends "002".
            string gameMode = "001";
            if (CRSystem.instance.playLevel == CRSystem.ePlayLevel.Hard)
            {
                gameMode = "002";
            }

            string useSkillListNo = string.Empty;
            // The skill indexes are joined with commas and no trailing comma; [12, 40, 7] becomes
            // "12,40,7".
            for (int i = 0; i < useSkillList.Count; ++ i)
            {
                if (i != 0)
                {
                    useSkillListNo += ",";
                }

                useSkillListNo += useSkillList[i].ToString();
            }

            // resultScore fills two argument slots, and twice the distance is sent as a long. The
            // last argument is a fixed 0.
            ODGameEndCommand odCommand = OANetCommand.MakeInstance<ODGameEndCommand>();
            odCommand.Init(
				gameMode, carIndex, (long)(totalMoveLength * 2), maxSpeedRecord,
				resultScore, maxSlashComboRecord, coin, resultScore,
				CRSystem.instance.raceValue, clashRecord,
				maxSpeedClashRecord, nitroDestroyRecord,
				jumpRecord, useSkillListNo, slashCountRecord, 
				CRSystem.instance.versusAccountSeq, CRSystem.instance.versusMatchNo, 0);

            // The loading overlay is shown around the blocking dispatch and released once it
            // returns, whatever the outcome.
            odCommand.retryType = OANetCommand.eRetryType.MessageBox;
            odCommand.retryMessage = "RetryResult";

            Loading.Create(string.Empty);
            yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(odCommand));
            ResponseResult result = odCommand.responseResult;
            odCommand.DestroyInstance();

            Loading.ReleaseObject();
            // Only on success are the server-side money, tires and missions applied and the result
            // screen shown.
            if (result.isSuccess == true)
            {
                GameEndCompleteServer();
                responseResult.InitSuccess();
            }
            else
            {
                responseResult.InitFail(result.errorCode);

                RebootApplicationPopup.Create();
            }

            break;
        }
    }

    /// <summary>
    /// Applies the game-finish response: it updates money, tire count and missions, and then,
    /// depending on play mode, either requests the versus list or shows the result screen. It
    /// writes the race-end log with the versus details or with neutral values, and sends the final
    /// score to the social platform.
    /// </summary>
    private void GameEndCompleteServer()
    {
        HTTP_GameFinish gameEnd = (HTTP_GameFinish)HTTP_Recv.instance.GetRecvData("HTTP_GameFinish");
        
        // The response is read from HTTP_Recv's cache under "HTTP_GameFinish", so this must run
        // right after a successful game-end dispatch.
        CRSystem.instance.myMoney = gameEnd.remainGoldAmt;
        CRSystem.instance.tireCount = (int)gameEnd.remainTireCnt;
        CRSystem.instance.SetMission (gameEnd.missions);

        Debug.Log("gameEnd.matchNo : " + gameEnd.matchNo);
        
        // The camera view is read through the static instance, not this object.
        string viewType = instance.changeCamera.type.ToString();

        CarDynamicData carData = CarInfoManager.instance.GetCarDataByName(CRSystem.instance.carName);
        // In versus play the result screen is not shown here; a versus-list request goes out
        // first.
        if (CRSystem.instance.playMode == CRSystem.ePlayMode.VersusPlay)
        {
            Generic_HTTP.GetVersusList(gameObject, HTTP_Recv.instance.WaitForGetVersusList);

            // versusMatchNo 0 is logged as "S", anything else as "R".
            string matchType = CRSystem.instance.versusMatchNo == 0 ? "S" : "R";
			HTTP_GameFinish game = HTTP_Recv.instance.GetRecvData("HTTP_GameFinish") as HTTP_GameFinish;
			
			Generic_HTTP_Log.RacingEnd((int)CRSystem.instance.GetSelectDriver(), carData.index, coin, (long)(totalMoveLength * 2), 
				maxSpeedRecord, playTime.ToString(), CRSystem.instance.myMoney, maxSlashComboRecord, nitroDestroyRecord, resultScore, 
				itemUseList.ToString(), carData.userCarClassType.ToString(), "Y", 
				CRSystem.instance.versusAccountSeq,  matchType, game.matchNo,
				viewType, CRSystem.instance.playLevel == CRSystem.ePlayLevel.Normal ? "001" : "002", maxJewelComboRecord);
        }
        else if (CRSystem.instance.playMode == CRSystem.ePlayMode.NormalPlay)
        {
            // Normal play hides the in-game UI and shows the result panel straight away.
            uiMgr.Hide();
            resultObject.GetComponent<Result>().Show(true);
			
			Generic_HTTP_Log.RacingEnd((int)CRSystem.instance.GetSelectDriver(), carData.index, coin, (long)(totalMoveLength * 2), 
				maxSpeedRecord, playTime.ToString(), CRSystem.instance.myMoney, maxSlashComboRecord, nitroDestroyRecord, resultScore, 
				itemUseList.ToString(), carData.userCarClassType.ToString(), "N", 
				0, "S", 0,
				viewType, CRSystem.instance.playLevel == CRSystem.ePlayLevel.Normal ? "001" : "002", maxJewelComboRecord);
        }

        // Sent in both play modes, with no callback target.
        SocialPlatform.instance.SendGameScore(null, resultScore);
    }

    /// <summary>
    /// Replays queued item uses that failed with a network error earlier. Buy-use entries are
    /// skipped. Successful replies update missions and item counts; a non-network failure shows a
    /// reboot popup and stops the replay. The queue is emptied afterwards either way.
    /// </summary>
    private IEnumerator SendNetServerSyncFailItem(ResponseResult responseResult)
    {
        Loading.Create(string.Empty);
        bool isFaile = false;

        foreach (NetSyncFailItem iter in m_NetSyncFailItemList)
        {
            // Entries made by a purchase are not resent, only plain item uses.
            if (iter.m_IsBuyUse == true)
            {
                continue;
            }

            ODUseItemCommand odCommand = OANetCommand.MakeInstance<ODUseItemCommand>();
            odCommand.Init(iter.m_ItemCode);
            odCommand.retryType = OANetCommand.eRetryType.MessageBox;

            yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(odCommand));
            ResponseResult result = odCommand.responseResult;
            odCommand.DestroyInstance();

            // Each success reads the cached "HTTP_UseItem" response right after its own dispatch,
            // before the next command can replace it.
            if (result.isSuccess == true)
            {
                HTTP_UseItem useItem = (HTTP_UseItem)HTTP_Recv.instance.GetRecvData("HTTP_UseItem");

                CRSystem.instance.SetMission(useItem.missions);
                CRSystem.instance.itemInfo.SetItemCount((eItemCode)useItem.itemCode, useItem.itemCount);

                Generic_HTTP_Log.ItemUse(useItem.itemCode);
            }
            else
            {
                ONetCommandFailResultData failData = result.GetResultData<ONetCommandFailResultData>();
                
                // Network errors are passed over here. Since the queue is cleared below, those
                // entries are dropped and not tried again.
                if (failData.isNetError == false)
                {
                    isFaile = true;
                    Loading.ReleaseObject();

                    RebootApplicationPopup.Create();
                    break;
                }
            }
        }

        // Cleared even after a failure, so a later end flow starts with an empty queue.
        m_NetSyncFailItemList.Clear();

        if (isFaile == true)
        {
            responseResult.InitFail(string.Empty);
        }
        else
        {
            responseResult.InitSuccess();
        }

        Loading.ReleaseObject();
    }

    #region Guest Login

    /// <summary>
    /// Guests do not post a result; they get a popup instead.
    /// </summary>
    private void GuestLoginGameEndProcess()
    {        
        GuestLoginEndGameMessagePopup.Create();
    }

    /// <summary>
    /// Offers a restart while guest plays remain, showing allowed minus used; 3 allowed and 1 used
    /// shows 2. Otherwise only a return to title is offered. The popup calls back by method name,
    /// so these names must match the callbacks below.
    /// </summary>
    private void OnGuestLoginRestartPopup()
    {
        int guestPlayCount = GamePrefs.instance.guestPlayCount;
        Debug.Log("Guest Play Count = " + guestPlayCount);

        // At or above the allowed count, only the title return is available.
        if (guestPlayCount < Glocalization.instance.spec.allowGuestPlayCount)
        {
            PopUp.Create(PopUp.eStyle.OkCancel, gameObject, "OnGuestLoginRestart", "OnGuestLoginReturnTitle", "GuestLoginMessage", new object[] { Glocalization.instance.spec.allowGuestPlayCount - guestPlayCount });
        }
        else
        {
            PopUp.Create(PopUp.eStyle.Done, gameObject, "OnGuestLoginReturnTitle", string.Empty, "GuestLogin_PlayMax", new object[] { 0 });
        }
    }

    private void OnGuestLoginReturnTitle()
    {
        Application.LoadLevelAsync("Title");
    }

    /// <summary>
    /// The guest play count is raised before the Game scene is reloaded, so the next popup shows
    /// one fewer remaining play.
    /// </summary>
    private void OnGuestLoginRestart()
    {
        GamePrefs.instance.guestPlayCount++;

        // 게임씬을 다시 로딩
        Application.LoadLevelAsync("Game");
    }

    #endregion

    #region Versus

    /// <summary>
    /// Stores the versus data and then shows the result screen, the versus-play counterpart of the
    /// normal-play branch in GameEndCompleteServer.
    /// </summary>
    private void CompleteVersusListServer()
    {
        Loading.ReleaseObject();

        CRSystem.instance.SetVersusData();

        uiMgr.Hide();
        resultObject.GetComponent<Result>().Show(true);
    }

    private void FailVersusListServer()
    {
		
    }

    #endregion

    /// <summary>
    /// Ends the run's live state: it unpauses audio, stops sounds and lingering effects, hides the
    /// center button, destroys the listed cars and empties carList. isInitialize is cleared so
    /// Update stops.
    /// </summary>
    public void Clear()
    {
        // Audio is unpaused here, so a run that ends while paused does not leave the game muted.
        AudioListener.pause = false;
        isInitialize = false;

        isPause = false;
        // Marking the emergency offer as used keeps the empty-tank branch in Update quiet once the
        // run has stopped.
        isUsedSubOilItem = false;
        isJumping = false;
        prevStageWeight = 0.5f;
        accelSound.Stop();
        accel2Sound.Stop();
        boostSound.Stop();
        nitroSound.Stop();
        bgmSound.Stop();
        shadowSound.Stop();

        if (centerItemButton)
        {
            centerItemButton.UnVisible();
        }

        if (effectManager)
        {
            PlayParticleEffect(effectManager.magnet, false);
            PlayParticleEffect(effectManager.slipStream, false);
        }

        // carList is emptied after the loop, not inside it, so the foreach does not modify the
        // list it walks.
        foreach (Car carInst in carList)
        {
            Destroy(carInst);
        }

        carList.Clear();

        isGameStart = false;
    }
    
    /// <summary>
    /// Checks every car against the player's hit box and a wider front sensor box. Overlaps go to
    /// _OnClashEnemy or GetItem. Enemies that enter the sensor straight ahead and later leave it
    /// without touching the car score a near pass (Edge) through ClashProc.
    /// </summary>
    private void _OnCollision ()
    {
        Bounds bounds = GetBounds ();
        Bounds fogBounds = bounds;

        // The sensor grows by 1 in width and by (4 + speed/maxSpeed) × FrontSensorFactor in depth,
        // around its centre. At 150 of 200 with factor 1.5 the depth gain is 7.125.
        fogBounds.size += new Vector3(
            1f, 
            0f, 
            (4f + speed / baseData.GetCorrectedMaxSpeed(Ability.m_MaxSpeedFactor)) * Ability.m_FrontSensorFactor);

        // car holds the previous entry, so the check below skips an entry equal to the one just
        // handled.
        Car car = null;

        for (int i = 0; i < carList.Count; i++)
        {
            // Adjacent duplicate entries in carList are processed once.
            if (carList[i] as Car == car)
            {
                continue;
            }
            car = carList[i] as Car;

            Bounds targetBounds = car.GetBounds();

            Vector3 playerPos = mTrans.position;
            playerPos.y = 0f;
            Vector3 targetPos = car.transform.position;
            targetPos.y = 0f;
            float dis = Vector3.Distance(playerPos, targetPos);

            // Cars more than 8 units away on the ground plane cannot touch either box. They are
            // dropped from the pending near-pass list and skipped.
            if (dis > 8f)
            {
                slashList.Remove(car.gameObject);
                continue;
            }

            // During nitro no near pass is pending, so anything gathered before is thrown away.
            if (IsNitroState())
            {
                slashList.Clear();
            }

            // 내 차량 기준으로 targetBounds 가 어디에 있는지
            float angle = Mathf.Abs(Vector3.Angle(targetPos - playerPos, Vector3.forward) - 180);
            
            // angle is 180 when the target is straight ahead, 90 at the side and 0 straight
            // behind, because Vector3.Angle against forward is folded as |a − 180|.
            if (bounds.Intersects(targetBounds))
            {
                // A car that was pending a near pass and is touched while shadow is active still
                // scores the pass, since shadow makes the contact harmless.
                if (!IsNitroState() && shadowDuration > 0f && slashList.Contains(car.gameObject) && damageElapsedTime == 0f)
                {
                    ClashProc(car, car.speed, eClashState.Edge);
                }

                slashList.Remove(car.gameObject);

                // Touching removes the car from pending first, so the same contact cannot also
                // score a near pass later.
                switch (car.type)
                {
                    case eType.Enemy:
                        _OnClashEnemy(car as Enemy, angle);
                        break;

                    case eType.Item:
                        GetItem(car as Item);
                        break;
                }

                continue;
            }

            // Near passes are only tracked for enemies, outside nitro and when fully recovered
            // from damage.
            if (car.type == eType.Enemy && !IsNitroState() && damageElapsedTime == 0f)
            {
                if (fogBounds.Intersects(targetBounds))
                {
                    // An enemy becomes pending only when it enters the sensor within about 30° of
                    // straight ahead (angle ≥ 150).
                    if (angle >= 150f && !slashList.Contains(car.gameObject))
                    {
                        slashList.Add(car.gameObject);
                    }
                }
                else
                {
                    // An enemy that leaves the sensor while still pending was passed without
                    // contact, which is scored as an Edge clash.
                    if (slashList.Contains(car.gameObject))
                    {
                        ClashProc(car, car.speed, eClashState.Edge);
                    }

                    slashList.Remove(car.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Sorts a contact with an enemy into a clash state and hands it to ClashProc. Nitro wins over
    /// everything; otherwise the angle decides front (≥ 135) or back (≤ 30), and anything in
    /// between is a side hit decided by lane position.
    /// </summary>
    private void _OnClashEnemy(Enemy enemy, float angle)
    {
        // 상대의 왼쪽 또는 오른쪽이 부딛힌 경우
        float pivot = mTrans.localPosition.x / Background.lineSpace;
       
        // A real contact cancels every pending near pass, except in nitro, where the list is
        // already emptied.
        if (!IsNitroState())
        {
            slashList.Clear();
        }

        eClashState state = eClashState.None;
        
        // Nitro state covers nitro and its one-second tail.
        if (IsNitroState())
        {
            state = eClashState.Nitro;
        }
        else if (angle >= 135)
        {
            state = eClashState.Front;
        }
        else if (angle <= 30)
        {
            state = eClashState.Back;
        }
        else
        {
            // pivot is the player's x in lane units. When it is above the enemy's lane the enemy
            // is on the left; pivot 0.6 against lane 0 gives Left.
            state = pivot > enemy.currentLine ? eClashState.Left : eClashState.Right;
        }

        ClashProc(enemy, enemy.speed, state);
    }

    /// <summary>
    /// Works out this frame's speed from oil, damage, jump, turbo, nitro, the slipstream bonus and
    /// the max-speed cap. It also counts down the nitro tail, recalculates carData and updates the
    /// top-speed record. The new speed is both stored and returned.
    /// </summary>
    private float _CalcSpeed(float addedAcceleration)
    {
        float _speed = speed;

        // Before GameStart the speed is left as it is, so the car idles at its initial quarter
        // speed.
        if (!isGameStart)
        {
            return _speed;
        }
        
        // 속력보정률
        float fieldCorrectFactor = 1f;
        
        if (background != null)
        {
            if (background.GetCurrentMap().tag == "Sand")
            {
                // On sand, heavier cars lose less: weight 1500 gives 0.75 and weight 3000 gives
                // 1.0 of normal acceleration.
                fieldCorrectFactor = (baseData.weight + 3000) / 6000f;
            }
        }
        
        float deltaTime = Time.deltaTime;
        
        // 유류 없음
        if (curOil == 0 && !IsNitroState())
        {
            // With no oil and no nitro the car slows by the larger of 2×speed×dt and dt. At speed
            // 100 and dt 0.033 that is −6.6, and near zero it still loses dt per frame, so it
            // reaches 0.
            _speed += Mathf.Min(-_speed * deltaTime * 2, -deltaTime);
        }
        // 충돌
        else if (damageElapsedTime == 0 && !isJumping)
        {
            // Acceleration only applies when fully recovered from damage and not jumping;
            // otherwise speed only goes through the cap below.
            if (isTurboBoost)
            {
                _speed += carData.speedPerSecond * 2 * deltaTime * fieldCorrectFactor;

                if (_speed >= baseData.GetCorrectedMaxSpeed(Ability.m_MaxSpeedFactor))
                {
                    isTurboBoost = false;
                }
            }
            else
            {
                _speed += carData.currentSPS * deltaTime * fieldCorrectFactor;
            }
            
            // The one-shot start item and skills add a fraction of the base acceleration; a factor
            // of 0.2 adds 20 percent.
            float accelAddFactor = Ability.m_AccelAddFactor;
            if (accelAddFactor > 0)
            {
                _speed += accelAddFactor * (carData.currentSPS * deltaTime * fieldCorrectFactor);
            }
            
            // while nitro item apply
            if (nitroDuration > 0f)
            {
                // Nitro adds a flat 4 per second and takes the place of the slipstream bonus.
                _speed += 4.0f * deltaTime;
            }
            else
            {
                if (addedAcceleration > 0f)
                {
                    // The slipstream bonus shrinks as speed rises: 5 − 0.002×speed per second, so
                    // 4.6 at speed 200.
                    _speed += (addedAcceleration - (_speed * 0.002f)) * deltaTime;
                }
            }
        }

        // 차량간 거리에 따라 속도 제한 풀림
        // 속도 제한 걸림
        if (IsNitroState() || slashKeepDuration > 0f)
        {
            // Nitro or an active slipstream timer lets speed go up to 8 percent over max; a max of
            // 200 allows 216.
            _speed = Mathf.Clamp(_speed, 0, baseData.GetCorrectedMaxSpeed(Ability.m_MaxSpeedFactor) * 1.08f);
        }
        else
        {
            // Outside those states, overspeed bleeds off at 10 per second down to max, and speed
            // cannot go below 0.
            if (_speed > baseData.GetCorrectedMaxSpeed(Ability.m_MaxSpeedFactor))
            {
                _speed -= deltaTime * 10;
                _speed = Mathf.Max(_speed, baseData.GetCorrectedMaxSpeed(Ability.m_MaxSpeedFactor));
            }
            else
            {
                _speed = Mathf.Max(_speed, 0);
            }
        }

        // The nitro tail counts down here, once per frame after the game starts.
        if (nitroAfterDuration > 0f)
        {
            nitroAfterDuration -= deltaTime;

            if (nitroAfterDuration <= 0f)
            {
                nitroAfterDuration = 0f;
            }
        }

        // carData recalculates its per-speed values, such as currentSPS, from the new speed before
        // it is stored.
        carData.Calc(_speed);

        // The record is kept as an int, so 187.9 counts as 187.
        maxSpeedRecord = (int)Mathf.Max((float)maxSpeedRecord, _speed);
        speed = _speed;

        return _speed;
    }

    /// <summary>
    /// Moves the car sideways toward the target lane and along z toward moveFrontPosition. Lane
    /// changes are recorded in mLine only when the car is exactly on the target lane's x, and the
    /// forward target drops back to 0 once it is reached.
    /// </summary>
    private void _OnTransform()
    {
        Vector3 pos = mTrans.localPosition;

        // 좌우 이동
        float x = targetLine * Background.lineSpace;

        // 좌우 이동
        pos.x = Mathf.MoveTowards(
            pos.x, 
            x, 
            Time.deltaTime * (speed * 0.015f + 2.0f) * Ability.m_HandlingFactor);

        // The forward target is capped at 6 below, so stacked pulls cannot carry the car more than
        // 6 units ahead.
        float z = moveFrontPosition;
        float deltaTime = Time.deltaTime;
        
        // 앞으로 이동
        float fowardSpeed = deltaTime;
        
        // Forward speed defaults to 1 unit per second and is changed by the cases below.
        z = Mathf.Min(z, 6f);

        if (isGameStart)
        {
            // 시동 직후 슬로우 && Slash 유지 중
            if (pos.z > 0 && z == 0)
            {
                // Returning to z 0 from ahead moves at 3 units per second.
                fowardSpeed = deltaTime * 3;
            } 
            // Slash 유지 중
            else if (z > 0 && slashKeepDuration > 0)
            {
                // Moving ahead while the slipstream timer runs goes faster the more slipstream
                // time is left; 2 s left gives 3 units per second.
                fowardSpeed = deltaTime * (1 + slashKeepDuration);
            }
            // 직전 위치로 이동 중
            else if (z < 0)
            {
                // Being pushed back after a crash moves at 5 units per second.
                fowardSpeed = deltaTime * 5;
            }

            // Forward and backward movement happens only after GameStart. Sideways steering above
            // applies at any time.
            pos.z = Mathf.MoveTowards(pos.z, z, fowardSpeed);
        }

        mTrans.localPosition = pos;
        
        // mLine changes only on exact arrival; MoveTowards stops exactly on the target, which
        // makes this equality reachable.
        if (pos.x == x)
        {
            mLine = targetLine;
        }

        // When the forward target is reached it is set back to 0, so the next frames bring the car
        // back to its home z.
        if (pos.z == z)
        {
            if (z != 0.0f)
            {
                z = 0.0f;
            }
        }

        moveFrontPosition = z;
    }

    /// <summary>
    /// Returns the sideways push for a turn: +10 on the right side or when turning right, −10 on
    /// the left, with the sign flipped while slipping. Lane 0 facing front gives 0.
    /// </summary>
    public float CalcTargetHorizon(BaseData.eDirection _eDir, float _Line)
    {
        float fHorizon = 0.0f;
        if (_Line > 0.0f || _eDir == BaseData.eDirection.Right)
        {
            // Lane position is checked before direction, so a car right of centre gets +10 even
            // while turning left.
            fHorizon = (slipped != 0) ? -10 : 10;
        }
        else if (_Line < 0.0f || _eDir == BaseData.eDirection.Left)
        {
            fHorizon = (slipped != 0) ? 10 : -10;
        }

        return fHorizon;
    }

    /// <summary>
    /// Turns touches into steering. A touch on the left half of the screen steers left and one on
    /// the right half steers right; touches on UI widgets or just begun are ignored. A slip
    /// overrides the input, and pressing into the outer wall scrapes and adds damage time.
    /// </summary>
    private void _OnInput()
    {
        if (!isGameStart)
        {
            return;
        }

        // 자동차
        int pressedArrows = 0;

        if (isJumping == false)    // 자동차 모드
        {
            // Bit 0 means a left-half touch and bit 1 a right-half touch. Both held cancel out to
            // no steering.
            int pressedFlag = 0;
            // 좌측 버튼 누름
            if (Input.touchCount > 0)
            {
                // A touch exactly on the centre line sets neither bit.
                float screenHalf = Screen.width * 0.5f;
                foreach (Touch iter in Input.touches)
                {
                    UICamera.MouseOrTouch uistate = UICamera.GetTouch(iter.fingerId);
                    // A touch that has just begun is removed from UICamera's tracking and not used
                    // for steering in that frame.
                    if (uistate.touchBegan == true)
                    {
                        UICamera.RemoveTouch(iter.fingerId);
                        continue;
                    }

                    // Touches that pressed a UI widget belong to that widget and do not steer.
                    if (uistate.pressed != null)
                    {
                        continue;
                    }

                    // Recovery bits are gathered only while not damaged, so slip recovery cannot
                    // happen during a crash stun.
                    if (iter.position.x < screenHalf)
                    {
                        pressedFlag |= (1 << 0);
                        if (damageElapsedTime == 0f)
                        {
                            recoverySlippedInput |= (1 << 0);
                        }
                    }
                    else if (iter.position.x > screenHalf)
                    {
                        pressedFlag |= (1 << 1);
                        if (damageElapsedTime == 0f)
                        {
                            recoverySlippedInput |= (1 << 1);
                        }
                    }
                }
            }

            // The left and right handle objects get OnPress every frame, so their pressed look
            // follows the touches.
            if ((pressedFlag & (1 << 0)) != 0)
            {
                pressedArrows--;
                leftButton.SendMessage("OnPress", true);
            }
            else
            {
                leftButton.SendMessage("OnPress", false);
            }

            // 우측 버튼 누름
            if ((pressedFlag & (1 << 1)) != 0)
            {
                pressedArrows++;
                rightButton.SendMessage("OnPress", true);
            }
            else
            {
                rightButton.SendMessage("OnPress", false);
            }

            // The recovery window runs only while not damaged.
            if (recoverySlippedTime > 0f && damageElapsedTime == 0f)
            {
                recoverySlippedTime -= Time.deltaTime;

                // Both halves pressed within one window clears the slip and ends recovery.
                if (recoverySlippedInput == 3)
                {
                    slipped = 0;
                    recoverySlippedInput = 0;
                    recoverySlippedTime = 0f;
                }
                else
                {
                    // A missed window opens a longer one: the second lasts 2/60 s, the third 3/60
                    // s, and the input bits start over.
                    if (recoverySlippedTime <= 0f)
                    {
                        recoverySlippedCount++;
                        // Longer windows give more time to hit both halves as attempts fail.
                        recoverySlippedTime = (float)recoverySlippedCount / 60.0f;
                        recoverySlippedInput = 0;
                    }
                }
            }

            // 기름 튀었을 때 강제 방향 입력
            if (slipped == 1)
            {
                // A slip forces steering and overrides whatever was touched; 1 pushes left and 2
                // pushes right.
                pressedArrows = -1;
            }
            else if (slipped == 2)
            {
                pressedArrows = 1;
            }
        }

        // pivot is the car's x in lane units, with lanes running from −2 to 2.
        float pivot = mTrans.localPosition.x / Background.lineSpace;
        bool isDamageOnLeftAndRightEdge = false;

        if (pressedArrows < 0)
        {
            // A new lane is chosen only once the car is at or left of its current lane. While it
            // is still sliding in from the right it aims at the current lane, so one press cannot
            // skip several lanes.
            if (pivot <= mLine)
            {
                targetLine = Mathf.Max(mLine - 1, -2);
            }
            else
            {
                targetLine = mLine;
            }

            // Already at the leftmost lane and still steering left scrapes the wall: damage time
            // grows each frame, sparks show, and any slip is cleared.
            if (pivot == -2)
            {
                damageElapsedTime += Time.deltaTime;

                if (scrapeSound.isPlaying == false)
                {
                    scrapeSound.Play();
                }

                isDamageOnLeftAndRightEdge = true;
                PlayParticleEffect(effectManager.sparkLeft, true);

                slipped = 0;
            }

            baseData.SetDirection(BaseData.eDirection.Left);
        }
        else if (pressedArrows > 0)
        {
            // Mirrors the left case, with the rightmost lane at 2.
            if (pivot >= mLine)
            {
                targetLine = Mathf.Min(mLine + 1, 2);
            }
            else
            {
                targetLine = mLine;
            }

            if (pivot == 2)
            {
                damageElapsedTime += Time.deltaTime;

                if (scrapeSound.isPlaying == false)
                {
                    scrapeSound.Play();
                }

                isDamageOnLeftAndRightEdge = true;
                PlayParticleEffect(effectManager.sparkRight, true);

                slipped = 0;
            }

            baseData.SetDirection(BaseData.eDirection.Right);
        }
        else
        {
            baseData.SetDirection(BaseData.eDirection.Front);
        }


        // The scrape sound stops as soon as no wall scrape happened this frame.
        if (isDamageOnLeftAndRightEdge == false)
        {
            if (scrapeSound.isPlaying == true)
            {
                scrapeSound.Stop();
            }
        }
    }

    /// <summary>
    /// Returns the player's hit box: five times wider during nitro, so side cars are hit, and 5
    /// percent of its size while jumping, so little is touched. A 2×1×4 box shrinks to
    /// 0.1×0.05×0.2.
    /// </summary>
    public override Bounds GetBounds()
    {
        Bounds bounds = mCollider.bounds;
        
        // Uses nitroDuration alone, so the wide box ends with nitro and does not last through the
        // tail.
        if (nitroDuration > 0f)
        {
            bounds.size = new Vector3(bounds.size.x * 5f, bounds.size.y, bounds.size.z);
        }
        else if (isJumping)
        {
            // Bounds keeps its centre when its size changes, so the box shrinks around the same
            // point.
            bounds.size = bounds.size * 0.05f;
        }

        return bounds;
    }
    /// <summary>
    /// Applies one clash to the player and passes a matching clash back to the other car.
    /// bumperDestSpeed starts at the player's speed, is changed by the case, and is stored as the
    /// new speed at the end. destSpeed is the other car's speed.
    /// </summary>
    public override void ClashProc(Car dest, float destSpeed, eClashState _state)
    {
        Vector3 pos = mTrans.localPosition;
        float pivot = mTrans.localPosition.x / Background.lineSpace;

        int retGetPoint;
        // Cases that change nothing, such as shadow breaks, still store this unchanged value as
        // speed at the end.
        float bumperDestSpeed = speed;

		Enemy enemy = dest as Enemy;
		if (enemy.enemyType == Enemy.eEnemyType.Hurdle)
		{
			Debug.Log(_state);
		}

        // Front, Left and Right are ignored while shadow is active. Edge and Nitro score points.
        // Back lifts the player forward.
        switch (_state)
        {
            // 앞쪽 충돌
            case eClashState.Front:
                // shadow Duration Check
                if (shadowDuration > 0f)
                {
                    break;
                }

                // Any front clash ends a slip.
                slipped = 0;

                // A bumper takes the hit instead of the player. It is used up unless the target
                // has skipBumper, and the target is knocked out as a Nitro clash.
                if (Ability.m_BumperCount > 0)
                {
                    if (!dest.skipBumper)
                    {
                        Ability.m_BumperCount--;
                        bumperEffect.SetBumperCount(Ability.m_BumperCount);
                    }

                    // The other car is told it took a Nitro hit at the player's speed.
                    dest.ClashProc(this, bumperDestSpeed, eClashState.Nitro);

                    // Bumper points come from both speeds; the player's speed is not reduced.
                    retGetPoint = CarCalculation.BumperClashPoint(bumperDestSpeed, destSpeed);
                    totalScore += retGetPoint;
                    if (!CRSystem.instance.IsQuality(PlayOption.eQuality.Low))
                    {
                        numeric.SetNumerick(InGameNumericUnit.NumericType.GetPoint, retGetPoint, dest.gameObject);
                    }
                    nitroDestroyRecord++;
                }
                else
                {
                    // The original speed is kept to pass to the other car and to test the
                    // max-speed record.
                    float tempDestSpeed = bumperDestSpeed;
                    // Speed loss scales with the speed gap, the weight ratio and the penalty
                    // factor. At 150 against 100 with equal weights, penalty 1 gives 100 and 0.5
                    // gives 125. The result never goes below 10.
                    bumperDestSpeed -= (bumperDestSpeed - destSpeed) * ((float)dest.baseData.weight / (float)baseData.weight) * Ability.m_CrashPenaltyFactor;
                    bumperDestSpeed = Mathf.Max(bumperDestSpeed, 10f);

                    _OnSkillIconEvent(SkillDefines.eAbilityType.CrashPenaltyFactor, true, false);

                    // Stun time follows the weight ratio; equal weights and penalty 1 give 0.5 s.
                    damageElapsedTime = (float)dest.baseData.weight / (float)baseData.weight * 0.5f * Ability.m_CrashPenaltyFactor;
                    // The car is pushed back 2 units, breaks its slipstream and combos, and plays
                    // the damage animation.
                    moveFrontPosition = -2.0f;

                    slashKeepDuration = 0f;
                    baseData.Play(BaseData.eAnimName.damage);
                    baseData.PlayRobot(BaseData.eAnimName.damage);
                    slashCombo = 0;
                    FailJewelCombo();

                    PlayParticleEffect(effectManager.sparkFront, true);
                    if (baseData.robot == null)
                    {
                        crashSound.Play();
                    }

                    skidSound.Play();

                    // The other car is told it was hit from behind, at the player's speed before
                    // the crash.
                    dest.ClashProc(this, tempDestSpeed, eClashState.Back);

                    clashRecord++;
                    // The max-speed crash record uses the speed before the crash.
                    if (tempDestSpeed >= baseData.GetCorrectedMaxSpeed(Ability.m_MaxSpeedFactor))
                    {
                        maxSpeedClashRecord++;
                    }
                }

                break;

            // 왼쪽 충돌
            case eClashState.Left:
                // shadow Duration Check
                if (shadowDuration > 0f)
                {
                    break;
                }

                // Side speed loss is the gap times one frame's deltaTime. It is scaled by the
                // penalty only when the player is faster; at dt 0.033, 150 against 100 loses 1.65.
                float velocity = Time.deltaTime * (bumperDestSpeed - destSpeed);

                // When the other car is faster the gap is negative, so the player gains that small
                // amount unscaled.
                if (velocity > 0f)
                {
                    velocity *= Ability.m_CrashPenaltyFactor;
                }

                bumperDestSpeed -= velocity;
                bumperDestSpeed = Mathf.Max(bumperDestSpeed, 10f);

                // A short 0.1 s stun, far shorter than a front crash.
                damageElapsedTime = 0.1f;

                PlayParticleEffect(effectManager.sparkLeft, true);

                ResetEdgeShot();

                slipped = 0;

                // The x position goes back to last frame's and then moves away from the other car
                // by the lane gap divided by lane spacing.
                pos.x = prevFramePosition.x;
                pos.x += (pivot - dest.currentLine) / Background.lineSpace;
                mTrans.localPosition = pos;

                if (baseData.robot == null)
                {
                    crashSound.Play();
                }

                // When the player aims at an outer lane and the other car is already in one, the
                // other car is pushed out and scored as a knock-out.
                if (Mathf.Abs(targetLine) == 2 &&
                    Mathf.Abs(dest.currentLine) == 2)
                {
                    dest.ClashProc(this, bumperDestSpeed, eClashState.Nitro);
                    retGetPoint = CarCalculation.PushingoutPoint(bumperDestSpeed, destSpeed);
                    totalScore += retGetPoint;
                    if (!CRSystem.instance.IsQuality(PlayOption.eQuality.Low))
                    {
                        numeric.SetNumerick(InGameNumericUnit.NumericType.GetPoint, retGetPoint, dest.gameObject);
                    }
                    nitroDestroyRecord++;
                }
                else
                {
                    // Otherwise the other car receives the mirrored side hit.
                    dest.ClashProc(this, bumperDestSpeed, eClashState.Right);
                }

                break;

            // 오른쪽 충돌
            case eClashState.Right:
                // shadow Duration Check
                if (shadowDuration > 0f)
                {
                    break;
                }

                // Same steps as the Left case with the sides swapped.
                float velocity2 = Time.deltaTime * (bumperDestSpeed - destSpeed);

                if (velocity2 > 0)
                {
                    velocity2 *= Ability.m_CrashPenaltyFactor;
                }

                bumperDestSpeed -= velocity2;
                bumperDestSpeed = Mathf.Max(bumperDestSpeed, 10f);

                damageElapsedTime = 0.1f;

                PlayParticleEffect(effectManager.sparkRight, true);

                ResetEdgeShot();

                slipped = 0;

                pos.x = prevFramePosition.x;
                pos.x += (pivot - dest.currentLine) / Background.lineSpace;
                mTrans.localPosition = pos;

                if (baseData.robot == null)
                {
                    crashSound.Play();
                }

                // Push-out rule as in the Left case.
                if (Mathf.Abs(targetLine) == 2 &&
                    Mathf.Abs(dest.currentLine) == 2)
                {
                    dest.ClashProc(this, bumperDestSpeed, eClashState.Nitro);
                    retGetPoint = CarCalculation.PushingoutPoint(bumperDestSpeed, destSpeed);
                    totalScore += retGetPoint;
                    if (!CRSystem.instance.IsQuality(PlayOption.eQuality.Low))
                    {
                        numeric.SetNumerick(InGameNumericUnit.NumericType.GetPoint, retGetPoint, dest.gameObject);
                    }
                    nitroDestroyRecord++;
                }
                else
                {
                    dest.ClashProc(this, bumperDestSpeed, eClashState.Left);
                }

                break;

            // 슬치
            case eClashState.Edge:
                // Near passes do not score during nitro.
                if (!IsNitroState())
                {
                    slashCombo += 1;
                    // Points depend on both speeds, the combo count and the car class.
                    retGetPoint = CarCalculation.ChaChaPoint(bumperDestSpeed, destSpeed, slashCombo, classType);
                    chachaScore += retGetPoint;
                    totalScore += retGetPoint;

                    // The record only increases. The cut-in voice after this uses COMBO1 plus
                    // min(combo − 1, 12), so combos of 13 and more reuse the 13th voice.
                    if (maxSlashComboRecord < slashCombo)
                    {
                        maxSlashComboRecord = slashCombo;
                    }

                    // CHA CHA 컷인
                    cutin.PlayVoice((Cutin.eVoiceType)((int)Cutin.eVoiceType.COMBO1 + Mathf.Min(slashCombo - 1, 12)));

                    slashCountRecord++;
                    // A near pass pulls the car 2 units ahead of where it is.
                    moveFrontPosition = mTrans.localPosition.z + 2.0f;

                    // The slipstream timer is refilled to SlashKeepFactor seconds, which keeps the
                    // combo alive for that long.
                    slashKeepDuration = Ability.m_SlashKeepFactor;
                    ((Enemy)dest).isCheckScore = true;

                    chaEffect.Set(dest.mTrans.position.x < mTrans.position.x);
                    passingSound.Play();
                    numeric.SetNumerick(InGameNumericUnit.NumericType.ComboPoint, retGetPoint, gameObject);

                    OnShowTutorial(TutorialManager.eMessageType.PTTutorial2);
                }

                break;

            // 나이트로 충돌
            // 앞 차량 강제 Damage 처리 (약간 튕겨나가는 효과로 조정)
            // 상대 차량을 튀어나가게 함
            case eClashState.Nitro:
                // In the same lane, and without a robot form, the other car gets Boom; otherwise
                // it gets Nitro.
                if (currentLine == dest.currentLine &&
                    baseData.robot == null)
                {
                    dest.ClashProc(this, bumperDestSpeed, eClashState.Boom);
                }
                else
                {
                    dest.ClashProc(this, bumperDestSpeed, eClashState.Nitro);
                }

                slipped = 0;

                // Nitro knock-outs score a fixed amount from CarCalculation, added to nitroScore
                // and totalScore.
                retGetPoint = CarCalculation.CarNitroClashPoint();
                nitroScore += retGetPoint;
                totalScore += retGetPoint;
                if (!CRSystem.instance.IsQuality(PlayOption.eQuality.Low))
                {
                    numeric.SetNumerick(InGameNumericUnit.NumericType.GetPoint, retGetPoint, dest.gameObject);
                }
                nitroDestroyRecord++;
                break;

            // 뒷차에 부딛힘
            case eClashState.Back:
                if (shadowDuration > 0f)
                {
                }
                else
                {
                    // Being hit from behind gains 10 percent of the speed gap when the other car
                    // is faster; 100 against 150 becomes 105. Max keeps the speed from dropping
                    // when the other car is slower.
                    bumperDestSpeed = Mathf.Max(bumperDestSpeed + (destSpeed - bumperDestSpeed) * 0.1f, bumperDestSpeed);
                    // The car is nudged 1 unit forward at once, then pulled 2 ahead and given 1 s
                    // of slipstream.
                    mTrans.Translate(new Vector3(0f, 0f, 1f));
                    moveFrontPosition = mTrans.localPosition.z + 2.0f;
                    slashKeepDuration = 1f;
                    slipped = 0;

                    if (baseData.robot == null)
                    {
                        crashSound.Play();
                    }

                    // Landing on a car from behind during a jump knocks it out for stage-based
                    // points; otherwise it is told it hit the player's front.
                    if (baseData.IsPlaying(BaseData.eAnimName.jump))
                    {
                        dest.ClashProc(this, bumperDestSpeed, eClashState.Nitro);
                        retGetPoint = CarCalculation.JumpClashPoint(bumperDestSpeed, destSpeed, stagePhase, stageWeight);
                        totalScore += retGetPoint;
                        if (!CRSystem.instance.IsQuality(PlayOption.eQuality.Low))
                        {
                            numeric.SetNumerick(InGameNumericUnit.NumericType.GetPoint, retGetPoint, gameObject);
                        }
                        nitroDestroyRecord++;
                    }
                    else
                    {
                        dest.ClashProc(this, bumperDestSpeed, eClashState.Front);
                    }
                }
                break;
        }

        // The speed worked out by the case becomes the player's speed.
        speed = bumperDestSpeed;
    }

    /// <summary>
    /// Applies a touched item's effect by type and then calls the item's own ClashProc. Items
    /// already destroyed are ignored, which keeps an item from being collected twice.
    /// </summary>
    public void GetItem(Item item)
    {
        // Items already marked destroyed are skipped, so overlapping frames cannot pick them up
        // again.
        if (item.isDestroy == true)
        {
            return;
        }

        switch (item.itemType)
        {
            // coin processing
            case Item.eItemType.Coin:
            case Item.eItemType.Gold10:
            case Item.eItemType.Gold20:
            case Item.eItemType.Gold30:
            case Item.eItemType.Gold50:
                {
                    // All gold types share one path. The amount comes from the item's coin value.
                    int originCoinValue = ((ItemCoin)item).coinValue;
                    // The gold factor is applied and the result truncated: 10 × 2 gives 20, 1 ×
                    // 1.5 gives 1.
                    int coinValue = (int)(originCoinValue * Ability.m_GoldGainFactor);

                    coin += coinValue;

                    // The floating number appears only for amounts above 2.
                    if (coinValue > 2)
                    {
                        numeric.SetNumerick(InGameNumericUnit.NumericType.GetCoin, coinValue, gameObject);
                    }
                    break;
                }

            // oil processing
            case Item.eItemType.Oil:
                // Oil items are checkpoints. Their points come from itemGroup.checkPoint; they add
                // 16 oil, switch the map theme and move on one stage.
                int retScore = itemGroup.checkPoint;
                checkScore += retScore;
                totalScore += retScore;
                checkpointNumber.Play(retScore);
                // A checkpoint adds a fixed 16 oil, the same amount as a sub-oil refill.
                float oilValue = 16f;
                curOil += oilValue;

                SetItemIcon("item0");

                oilLengthUI.Init();
                background.NextMapTheme();

                // The weight is taken before stagePhase goes up, so it uses the stage just
                // finished.
                prevStageWeight = GetStageWeight();
                ++stagePhase;

                cutin.PlayVoice(Cutin.eVoiceType.CHECKPOINT);

                OnShowTutorial(TutorialManager.eMessageType.PTTutorial7);
                break;

            // nitro processing
            case Item.eItemType.Nitro:
                // Nitro lasts the item's duration plus the item-keep ability; a 5 s item with 1 s
                // keep gives 6 s.
                nitroDuration = ((ItemNitro)item).duration + Ability.m_ItemKeepDuration;
                
                _OnSkillIconEvent(SkillDefines.eAbilityType.ItemKeepDuration, true, false);
                _OnSkillIconEvent(SkillDefines.eAbilityType.ItemGetNitroRate, true, false);

                // Nitro pulls the car 2 units ahead and turns on turbo acceleration until max
                // speed.
                moveFrontPosition = 2f;

                if (baseData.robot == null)
                {
                    nitroSound.Play();

                    // nitro particle effect
                    PlayParticleEffect(effectManager.nitro, true);
                }
                else
                {
                    PlayParticleEffect(effectManager.bubbleEffect, true);
                }

                SetItemIcon("item1");			// nitro icon
                itemGroup.firstNitro = true;

                // Turbo boost here gives the doubled acceleration in _CalcSpeed until max speed is
                // reached.
                isTurboBoost = true;

                cutin.Play(Cutin.eAnimation.Show);
                cutin.PlayVoice(Cutin.eVoiceType.BOOST);

                OnShowTutorial(TutorialManager.eMessageType.PTTutorial3);

                break;

            // magnet processing
            case Item.eItemType.Magnet:
                // The magnet timer is set, not added, so a second magnet restarts the time.
                magnetDuration = ((ItemMagnet)item).duration + Ability.m_ItemKeepDuration;

                float exAbilityMagnetLength = 5.0f;
                float prevMagnetLength = Ability.m_MagnetLength;
                Ability.m_MagnetLength += exAbilityMagnetLength;

                // Only the range this item added is tracked, so Update can take back exactly that
                // amount when the magnet ends.
                magnetItemLength += (Ability.m_MagnetLength - prevMagnetLength);

                _OnSkillIconEvent(SkillDefines.eAbilityType.ItemKeepDuration, true, false);
                _OnSkillIconEvent(SkillDefines.eAbilityType.ItemGetMagnetRate, true, false);

                PlayParticleEffect(effectManager.magnet, true);
                SetItemIcon("item3");
                OnShowTutorial(TutorialManager.eMessageType.PTTutorial4);
                break;

            // speedUp score 30 processing
            case Item.eItemType.SpeedUp:
                // Unlike the other pulls, this adds to the current forward target; _OnTransform
                // caps the total at 6.
                moveFrontPosition += mTrans.localPosition.z + 2.0f;
                if (!IsNitroState())
                {
                    slashKeepDuration = 2f;
                }

                break;

            // barricades processing
            case Item.eItemType.Barricades:
                // shadow Duration Check
                if (shadowDuration > 0f)
                {
                    break;
                }

                // Barricades cost 5 percent of speed and break the slipstream, but do nothing in
                // nitro or shadow.
                if (!IsNitroState())
                {
                    float newSpeed = speed;
                    // Speed falls 5 percent, not below 10; 100 becomes 95.
                    newSpeed *= 0.95f;
                    speed = Mathf.Max(newSpeed, 10f);
                    slashKeepDuration = 0.0f;

                    PlayParticleEffect(effectManager.sparkFront, true);
                    crashSound.Play();
                }

                break;

            // bumper processing
            case Item.eItemType.Bumper:
                // Only the icon events depend on being below the limit. The count is raised even
                // when it is already at the limit.
                if (Ability.m_BumperCount < Ability.m_LimitBumperCount)
                {
                    _OnSkillIconEvent(SkillDefines.eAbilityType.BumperCount, true, false);
                    _OnSkillIconEvent(SkillDefines.eAbilityType.LimitBumperCount, true, false);
                }

                // The new count goes to the bumper display at once.
                Ability.m_BumperCount++;
                bumperEffect.SetBumperCount(Ability.m_BumperCount);

                _OnSkillIconEvent(SkillDefines.eAbilityType.ItemGetBumperRate, true, false);

                SetItemIcon("item4");		// bumper
                OnShowTutorial(TutorialManager.eMessageType.PTTutorial5);
                break;

            // shadow processing
            case Item.eItemType.Shadow:
                // Shadow lasts the item's duration plus the item-keep ability.
                shadowDuration = ((ItemShadow)item).duration + Ability.m_ItemKeepDuration;
                
                _OnSkillIconEvent(SkillDefines.eAbilityType.ItemKeepDuration, true, false);
                _OnSkillIconEvent(SkillDefines.eAbilityType.ItemGetShadowRate, true, false);

                SetItemIcon("item7");		// shadow

                shadowSound.Play();
                shadowSound.volume = 0f;
                changeTexMgr.SetMaterial(1);
                PlayParticleEffect(effectManager.shadowEF, true);

                OnShowTutorial(TutorialManager.eMessageType.PTTutorial8);
                break;

            // oil spots processing
            case Item.eItemType.OilSpots:
                // Returns instead of breaking, so in nitro or shadow the oil spot's ClashProc is
                // not called.
                if (IsNitroState() || shadowDuration > 0f)
                {
                    return;
                }

                // The slip side is set by where the car's x sits against the spot's x plus 0.9:
                // left of it slips left (1), otherwise right (2).
                float posX = item.mTrans.localPosition.x + 0.9f;

                baseData.Play(BaseData.eAnimName.damage);
                baseData.PlayRobot(BaseData.eAnimName.damage);

                // A car left of the reference point slides left, and one right of it slides right.
                if (mTrans.localPosition.x < posX)
                {
                    slipped = 1;
                }
                else
                {
                    slipped = 2;
                }

                // Recovery starts with a 1/60 s window; _OnInput lengthens it after each miss.
                recoverySlippedTime = 1.0f / 60.0f;
                recoverySlippedInput = 0;
                recoverySlippedCount = 1;

                damageElapsedTime = 0.5f;

                PlayParticleEffect(effectManager.oilSpotsEffect, true);

                break;

            // bomb drum processing
            case Item.eItemType.BombDrum:
                // Bomb drums are ignored in nitro or shadow.
                if (IsNitroState() || shadowDuration > 0f)
                {
                    break;
                }

                // A bumper absorbs the blast and is used up; only without one does the car take
                // damage.
                if (Ability.m_BumperCount > 0)
                {
                    Ability.m_BumperCount--;
                    bumperEffect.SetBumperCount(Ability.m_BumperCount);
                }
                else
                {
                    // Without a bumper, speed halves (not below 10), the car is stunned for 0.5 s
                    // and pushed back, and the combos break.
                    float newSpeed = speed;
                    newSpeed *= 0.5f;
                    speed = Mathf.Max(newSpeed, 10f);
                    damageElapsedTime = 0.5f;
                    moveFrontPosition = -2.0f;
                    slashKeepDuration = 0.0f;
                    baseData.Play(BaseData.eAnimName.damage);
                    baseData.PlayRobot(BaseData.eAnimName.damage);
                    slashCombo = 0;
                    FailJewelCombo();

                    PlayParticleEffect(effectManager.sparkFront, true);
                    skidSound.Play();

                    // The blast also costs 2 oil, not below 0, which can empty the tank and bring
                    // on the refill or end logic.
                    curOil -= 2f;
                    curOil = Mathf.Max(curOil, 0f);
                    numeric.SetNumerick(InGameNumericUnit.NumericType.LostOil, 2, gameObject);

                    PlayParticleEffect(effectManager.explisionEffect, true);
                }

                break;

            case Item.eItemType.Jewel:
                // The combo count is raised first, so the first jewel in a row scores with a combo
                // of 1.
                int jewelCombo = PlusJewelCombo();
                jewelComboNumber.Play(jewelCombo);

                if (maxJewelComboRecord < jewelCombo)
                {
                    maxJewelComboRecord = jewelCombo;
                }

                // Jewel points depend only on the combo count.
                int retGetJewelPoint = CarCalculation.JewelPoint(jewelCombo);
                numeric.SetNumerick(InGameNumericUnit.NumericType.JewelPoint, retGetJewelPoint, gameObject);
                totalScore += retGetJewelPoint;
                jewelScore += retGetJewelPoint;
                break;
        }

        // Every handled item is passed to its own ClashProc to be consumed, except oil spots
        // ignored in nitro or shadow.
        item.ClashProc(null, 0f);
    }

    /// <summary>
    /// Shows the named sprite next to the car at full alpha; Update hides it again after one
    /// second.
    /// </summary>
    private void SetItemIcon(string s)
    {
        getItemIcon.spriteName = s;
        getItemIcon.MakePixelPerfect();
        getItemIcon.alpha = 1f;
        showTimeForItemIcon = 1.0f;
    }

    /// <summary>
    /// Clears the forward pull, the slipstream timer and the near-pass combo. Side clashes call it.
    /// </summary>
    public void ResetEdgeShot()
    {
        moveFrontPosition = 0.0f;
        slashKeepDuration = 0.0f;
        slashCombo = 0;
    }

    /// <summary>
    /// Raises the jewel combo and returns the new count for scoring.
    /// </summary>
    public int PlusJewelCombo()
    {
        jewelCombo++;
        return jewelCombo;
    }

    /// <summary>
    /// Breaks the jewel combo unless nitro is active or a defence charge is left. A charge is spent
    /// only when there is a combo to keep, and the icon is disabled when the last one goes.
    /// </summary>
    public void FailJewelCombo()
    {
        if (IsNitroState() == true)
        {
            return;
        }

        // With a combo of 0 the charge is kept and the combo stays 0.
        if (jewelCombo > 0 &&
            Ability.m_JewelComboDefence > 0)
        {
            Ability.m_JewelComboDefence--;
            _OnSkillIconEvent(
                SkillDefines.eAbilityType.JewelComboDefence,
                true,
                Ability.m_JewelComboDefence == 0 ? true : false);
        }
        else
        {
            jewelCombo = 0;
        }
    }

    /// <summary>
    /// Starts the run: engine sounds and music, then start items added to Ability, HUD checkboxes
    /// ticked for active abilities, and the ability icons shown. Init must have run first, because
    /// the HUD references used here are bound there.
    /// </summary>
    public void GameStart()
    {
        isGameStart = true;

        accel2Sound.Play();
        accelSound.Play();

        if (baseData.robot == null)
        {
            bgmSound.Play();
        }
        else
        {
            
        }

        // Start items are applied on top of driver and skill values each time GameStart runs. Init
        // resets Ability, so they do not pile up across runs.
        if (CRSystem.instance.itemList.Count > 0)
        {
            foreach (ItemUnit itemUnit in CRSystem.instance.itemList)
            {
                switch ((eItemCode)itemUnit.itemCode)
                {
                    // Start items stack on top of driver and skill values. BestOil and TB_BestOil
                    // both add 0.6 to oil consumption.
                    case eItemCode.BestOil:
                    case eItemCode.TB_BestOil:
                        Ability.m_OilConsumeFactor += 0.6f;
                        break;
                    case eItemCode.FrontSensor:
                        Ability.m_FrontSensorFactor += 0.50f;
                        break;
                    case eItemCode.OneShot:
                        Ability.m_AccelAddFactor += 0.20f;
                        break;
                    // The nitro start item gives 15 s of nitro at once.
                    case eItemCode.Nos:
                        _DoNitroItem(15.0f);
                        break;
                    // Double gold sets the factor to 2; it does not add to it.
                    case eItemCode.TB_DoubleGold:
                        Ability.m_GoldGainFactor = 2f;
                        break;
                    // An emergency start item adds one free refill, which Update uses before any
                    // owned or bought one.
                    case eItemCode.Emergency:
                        Ability.m_SubOilCount++;
                        break;
                    // Turbo needs nothing here; Init already set turboCount from the owned turbo
                    // items.
                    case eItemCode.Turbo:
                        break;
                    case eItemCode.TB_Magnet:
                        Ability.m_MagnetLength += 5.0f;
                        break;
                    default:
                        break;
                }
            }
        }

        // This uses totalScore without the distance part, which is 0 at start anyway.
        if (rivalData != null)
        {
            rivalNickname.text = rivalData.nickname;
            rivalRecordSprite.SetNumericSprite(Mathf.Max(rivalData.score - totalScore, 0));
        }
        else
        {
            rivalRecordSprite.SetNumericSprite(0);
        }

        // 어빌리티 체크 세팅
        centerItemButton.SetItemCode(eItemCode.Nos);

        // Each checkbox is ticked when its factor is above its neutral value, so skill-given
        // values light them too.
        if (Ability.m_OilConsumeFactor > 0)
        {
            premiumOil.isChecked = true;
        }

        if (Ability.m_FrontSensorFactor > 1)
        {
            frontSensor.isChecked = true;
        }

        if (Ability.m_AccelAddFactor > 0)
        {
            mulsoOneShot.isChecked = true;
        }

        // These ability icons are shown without deactivating or disabling them.
        _OnSkillIconEvent(SkillDefines.eAbilityType.MaxSpeedFactor, false, false);
        _OnSkillIconEvent(SkillDefines.eAbilityType.FrontSensorFactor, false, false);
        _OnSkillIconEvent(SkillDefines.eAbilityType.MiniScaleFactor, false, false);
        _OnSkillIconEvent(SkillDefines.eAbilityType.SubOilCount, false, false);
        _OnSkillIconEvent(SkillDefines.eAbilityType.OilConsumeFactor, false, false);
        _OnSkillIconEvent(SkillDefines.eAbilityType.AccelAddFactor, false, false);
        
        _OnSkillIconEvent(SkillDefines.eAbilityType.MagnetLength, false, false);
        _OnSkillIconEvent(SkillDefines.eAbilityType.GoldGainFactor, false, false);
        
        _OnSkillIconEvent(SkillDefines.eAbilityType.HandlingFactor, false, false);
    }

    /// <summary>
    /// Forwards an activate/disable event for one ability icon to the skill icon list.
    /// </summary>
    private void _OnSkillIconEvent(SkillDefines.eAbilityType type, bool selfDeActivate, bool selfDisable)
    {
        skillIconList.OnEvent(
             type,
             selfDeActivate,
             selfDisable
             );
    }

    /// <summary>
    /// Forwards a fill fraction from 0 to 1 for one ability icon, used for the bumper charge timer.
    /// </summary>
    private void _OnSkillIconEvent(SkillDefines.eAbilityType type, float fillAmount)
    {
        skillIconList.OnEvent(
            type,
            fillAmount
            );
    }

    /// <summary>
    /// Makes the audio pause state follow isPause once the run is set up.
    /// </summary>
    public void Resume()
    {
        if (!isInitialize)
        {
            return;
        }

        AudioListener.pause = isPause;
    }

    /// <summary>
    /// Jump button. A car without a robot form plays its jump. A robot car toggles form: it becomes
    /// the robot, or, if already one, starts turning back. Either way isJumping is set until the
    /// animation ends, and the press is counted in jumpRecord.
    /// </summary>
    public void PressedJumpButton()
    {
        if (isJumping)
        {
            return;
        }

        // Presses during a jump are ignored by the check above.
        if (baseData.robot != null)
        {
            if (!baseData.isTransformRobot)
            {
                baseData.isTransformRobot = true;

                playerEffect.transform.parent = effectManager.robotEffectObject.transform;
                playerEffect.transform.localPosition = Vector3.zero;
                playerEffect.transform.localRotation = Quaternion.identity;
                
                NGUITools.SetActive(baseData.model, false);
                NGUITools.SetActive(baseData.robot, true);

                if (changeTexMgr.selectTexure == 1)
                {
                    changeTexMgr.SetMaterial(1);
                }
                else
                {
                    changeTexMgr.SetMaterial(2);
                }

                mCollider = GetComponentInChildren<Collider>();
                baseData.PlayRobot(BaseData.eAnimName.car2robot);
                accelSound.Stop();
                accel2Sound.Stop();
            }
            else
            {
                // On Hard, car2robot is stopped before robot2car plays.
                if (CRSystem.instance.playLevel == CRSystem.ePlayLevel.Hard)
                {
                    baseData.Stop(BaseData.eAnimName.car2robot);
                }

                baseData.isTransformRobot = false;
                baseData.PlayRobot(BaseData.eAnimName.robot2car);
            }
        }
        else
        {
            // Plain cars play the jump animation and sound; Update clears isJumping when the
            // animation stops.
            baseData.Play(BaseData.eAnimName.jump);
            jumpSound.Play();
        }

        // Set in every branch, so a form change also counts as a jump for input, speed and the hit
        // box.
        isJumping = true;
        jumpRecord++;
    }

    /// <summary>
    /// Uses one turbo if none is active, at least one is left and there is oil. The effect applies
    /// locally first, then the use is logged and reported to the server.
    /// </summary>
    public void PressedTurboButton()
    {
        // Turbo cannot stack, and it cannot be used on an empty tank.
        if (!isTurboBoost && turboCount > 0 && curOil > 0)
        {
            _DoTurboItem ();
            
            // The use is recorded before the server call, so it is logged even if the request
            // later fails.
            itemUseList.Append((int)eItemCode.Turbo);
            itemUseList.Append("-");

            StartCoroutine(SendNetUseItem(eItemCode.Turbo));
        }
    }

    /// <summary>
    /// Reports one item use with no automatic retry. Success updates the counts. A network error
    /// queues the use for replay at game end, and any other failure shows a reboot popup.
    /// </summary>
    private IEnumerator SendNetUseItem(eItemCode itemCode)
    {
        ODUseItemCommand odCommand = OANetCommand.MakeInstance<ODUseItemCommand>();
        odCommand.Init(itemCode);
        // Failures are handled below, through the queue or the popup, rather than by retrying.
        odCommand.retryType = OANetCommand.eRetryType.None;

        yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(odCommand));
        ResponseResult result = odCommand.responseResult;
        odCommand.DestroyInstance();

        if (result.isSuccess == true)
        {
            UseItemCompleteServer();
        }
        else
        {
            ONetCommandFailResultData failData = result.GetResultData<ONetCommandFailResultData>();
            
            // Only network errors are queued. Other failures ask for a restart.
            if (failData.isNetError == false)
            {
                RebootApplicationPopup.Create();
            }
            else
            {
                AddNetSyncFailItem(false, itemCode);
            }
        }
    }

    /// <summary>
    /// Applies the cached "HTTP_UseItem" response: missions, the new item count, and a use log
    /// entry.
    /// </summary>
    private void UseItemCompleteServer()
    {
        Debug.Log("UserItemCompleteServer");
        HTTP_UseItem useItem = (HTTP_UseItem)HTTP_Recv.instance.GetRecvData("HTTP_UseItem");
        CRSystem.instance.SetMission(useItem.missions);
        CRSystem.instance.itemInfo.SetItemCount((eItemCode)useItem.itemCode, useItem.itemCount);

        Generic_HTTP_Log.ItemUse (useItem.itemCode);
    }

    /// <summary>
    /// Starts a 15 s nitro right away, reports the use and logs it, with no checks on ownership or
    /// state.
    /// </summary>
    public void PressedNitroOfStartButton()
    {
        _DoNitroItem(15.0f);
        StartCoroutine(SendNetUseItem(eItemCode.Nos));
        itemUseList.Append((int)eItemCode.Nos);
        itemUseList.Append("-");
    }

    /// <summary>
    /// Emergency oil from the center button. An owned item is used at once. Otherwise the run
    /// pauses and a purchase is attempted, but only when money is strictly above the cost; exactly
    /// 1500 fails.
    /// </summary>
    public void PressedEmergencyOilButton(bool boughtItem)
    {
        if (boughtItem == true)
        {
            _DoEmergency();
            itemUseList.Append((int)eItemCode.Emergency);
            itemUseList.Append("-");

            StartCoroutine(SendNetUseItem(eItemCode.Emergency));
        }
        else
        {
            isUsedSubOilItem = true;
            // Either way the offer counts as used, so Update does not show it again.
            if (CRSystem.instance.myMoney > subOilCost)
            {
                isPause = true;
                StartCoroutine(SendNetBuyUseItem(eItemCode.Emergency));
            }
            else
            {
                PopUp.Create(PopUp.eStyle.Done, gameObject, "BuySubOilCancel", string.Empty, "FailBuySubOil");
            }
        }
    }

    /// <summary>
    /// Buys and uses an item in one request while the run is paused, and shows the server's error
    /// popup on failure. The loading overlay is released before the result is handled.
    /// </summary>
    private IEnumerator SendNetBuyUseItem(eItemCode itemCode)
    {
        Loading.Create(string.Empty);
        ODBuyUseItemCommand odCommand = OANetCommand.MakeInstance<ODBuyUseItemCommand>();
        odCommand.Init(itemCode);
        odCommand.retryType = OANetCommand.eRetryType.MessageBox;

        yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(odCommand));
        ResponseResult result = odCommand.responseResult;
        odCommand.DestroyInstance();

        Loading.ReleaseObject();
        if (result.isSuccess == true)
        {
            BuyUseItemCompleteServer();
        }
        else
        {
            ONetCommandFailResultData failData = result.GetResultData<ONetCommandFailResultData>();

            // The error popup has no target, and the game resumes in the fail handler below.
            PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, failData.errorCode);

            BuyUseItemFailServer();
        }
    }

    /// <summary>
    /// Popup callback, called by name, when the player cannot afford the oil. It marks the offer
    /// used and unpauses.
    /// </summary>
    private void BuySubOilCancel()
    {
        isUsedSubOilItem = true;
        isPause = false;
    }

    /// <summary>
    /// Applies a successful purchase: unpause, add 16 oil, turbo boost, deduct the price from the
    /// local gold, log the purchase and record the use.
    /// </summary>
    private void BuyUseItemCompleteServer()
    {
        Loading.ReleaseObject();
        isPause = false;
        isWillUseSubOilItem = false;
        isUsedSubOilItem = true;
        // A bought refill also turns on turbo acceleration.
        curOil += 16;
        isTurboBoost = true;
        cutin.PlayVoice(Cutin.eVoiceType.OIL);
        
        // 레터링 동기화
        PlayerDataBase.instance.gold -= subOilCost;
        
        // The purchase log gets the item code, the price and the gold left after the local
        // deduction.
        Generic_HTTP_Log.BuyUseItem ((int)eItemCode.Emergency, subOilCost, PlayerDataBase.instance.gold);

        itemUseList.Append((int)eItemCode.Emergency);
        itemUseList.Append("-");
    }

    /// <summary>
    /// Resumes play after a failed purchase, with the offer marked used so it is not shown again.
    /// </summary>
    private void BuyUseItemFailServer()
    {
        Loading.ReleaseObject();
        isPause = false;
        isWillUseSubOilItem = false;
        isUsedSubOilItem = true;
    }

    /// <summary>
    /// Pauses the run: shows the pause panel, unlocks the frame rate, pauses audio, sets the time
    /// scale to 0, and records the current wall-clock time in a static realTime field.
    /// </summary>
    public void PressedPauseButton()
    {
        if (!isInitialize)
        {
            return;
        }

        isPause = true;
        NGUITools.SetActive(pauseObject, true);

        Application.targetFrameRate = -1;

        AudioListener.pause = true;
        // Time.timeScale 0 freezes deltaTime-driven motion in other components too, not just this
        // one, whose Update already returns early.
        Time.timeScale = 0f;

        Kakao.realTime = System.DateTime.Now;
    }

    /// <summary>
    /// Resumes from pause: unticks the pause button, hides the panel, restores 30 fps and audio,
    /// and restores the time scale unless a tutorial still holds it at 0.
    /// </summary>
    public void PressedContinuePlayButton()
    {
        pauseButton.isChecked = false;
        isPause = false;
        NGUITools.SetActive(pauseObject, false);

        Application.targetFrameRate = 30;

        AudioListener.pause = false;
        // A tutorial keeps time frozen; DisableTutorial restores it instead.
        if (isTutorial == false)
        {
            Time.timeScale = 1f;
        }
    }

    /// <summary>
    /// Message handler that ends the jump state right away.
    /// </summary>
    private void OnLanding()
    {
        isJumping = false;
    }

    /// <summary>
    /// Toggles between views A and B; any other view switches to A.
    /// </summary>
    private void OnPressCamera()
    {
        if (changeCamera.type == ChangeCamera.eType.A)
        {
            SetCameraType(ChangeCamera.eType.B);
        }
        else if (changeCamera.type == ChangeCamera.eType.B)
        {
            SetCameraType(ChangeCamera.eType.A);
        }
        else
        {
            SetCameraType(ChangeCamera.eType.A);
        }
    }

    /// <summary>
    /// Sets the view, moves the main camera to its fixed pose and icon, and saves the choice for
    /// the next Init.
    /// </summary>
    private void SetCameraType(ChangeCamera.eType type)
    {
        changeCamera.type = type;

        if (type == ChangeCamera.eType.A)
        {
            // Each view has a hard-coded camera position and pitch; view B sits lower and closer.
            Camera.mainCamera.transform.localPosition = new Vector3(0f, 5f, -6f);
            Camera.mainCamera.transform.eulerAngles = new Vector3(32.9f, 0f, 0f);
            changeCamera.sprite.spriteName = "BTNCameraView0";
        }
        else if (type == ChangeCamera.eType.B)
        {
            Camera.mainCamera.transform.localPosition = new Vector3(0.1625485f, 3.33953f, -4.6f);
            Camera.mainCamera.transform.eulerAngles = new Vector3(29.9984f, 0f, 0f);
            changeCamera.sprite.spriteName = "BTNCameraView1";
        }

        // The saved value is what Init reads back under the same key.
        PlayerPrefs.SetInt("CameraType", (int)changeCamera.type);
    }

    /// <summary>
    /// Returns the current view's enum name.
    /// </summary>
    public string GetCameraType()
    {
        return changeCamera.type.ToString();
    }

    /// <summary>
    /// Shared nitro start for the start item, the start button and the last-nitro revival: sets the
    /// duration, turbo boost, a minimum of oil and a forward pull, then effects and cut-in.
    /// </summary>
    private void _DoNitroItem(float duration)
    {
        nitroDuration = duration;
        isTurboBoost = true;

        // Oil is raised to at least 0.1, so an empty tank stops counting as out of oil; 0 becomes
        // 0.1.
        curOil = Mathf.Max(curOil, 0.1f);
        moveFrontPosition = 2f;

        if (baseData.robot == null)
        {
            nitroSound.Play();

            // nitro particle effect
            PlayParticleEffect(effectManager.nitro, true);
        }
        else
        {
            PlayParticleEffect(effectManager.bubbleEffect, true);
        }

        cutin.Play(Cutin.eAnimation.Show);
        cutin.PlayVoice(Cutin.eVoiceType.BOOST);
    }

    /// <summary>
    /// Spends one turbo use and starts turbo acceleration. The count check is done by the caller.
    /// </summary>
    private void _DoTurboItem()
    {
        isTurboBoost = true;
        turboCount--;
        turboSprite.SetNumericSprite(turboCount);
        cutin.PlayVoice(Cutin.eVoiceType.TURBO);
    }

    /// <summary>
    /// Adds 16 oil and turbo boost for an owned emergency item.
    /// </summary>
    private void _DoEmergency()
    {
        curOil += 16;
        isTurboBoost = true;
        cutin.PlayVoice(Cutin.eVoiceType.OIL);
    }

    /// <summary>
    /// Editor gizmo that draws the collider box and the front sensor box, sized with the same
    /// formula _OnCollision uses.
    /// </summary>
    private void OnDrawGizmos()
    {
        Collider collider = GetComponentInChildren<Collider>();
        if (collider != null)
        {
            Bounds bounds = collider.bounds;
            Gizmos.DrawWireCube(bounds.center, bounds.size);

            // This matches the sensor growth in _OnCollision; keep the two in step if either
            // changes.
            bounds.size += new Vector3(
                1f,
                0f,
                (4f + speed / baseData.GetCorrectedMaxSpeed(Ability.m_MaxSpeedFactor)) * Ability.m_FrontSensorFactor);
            Gizmos.DrawWireCube(bounds.center, bounds.size);
        }
    }

    /// <summary>
    /// Pauses gameplay for a tutorial step by setting isTutorial and freezing the time scale.
    /// </summary>
    public void EnableTutorial()
    {
        isTutorial = true;
        Time.timeScale = 0.0f;
    }

    /// <summary>
    /// Ends the tutorial pause and sets the time scale back to 1.
    /// </summary>
    public void DisableTutorial()
    {
        isTutorial = false;
        Time.timeScale = 1.0f;
    }

    /// <summary>
    /// Forwards a tutorial message type to the tutorial manager.
    /// </summary>
    private void OnShowTutorial(TutorialManager.eMessageType type)
    {
        tutorialMgr.Show(type);
    }

    #region Security Verify

    /// <summary>
    /// One item use to replay at game end, with a flag telling whether it came from a purchase;
    /// purchased entries are skipped when replaying.
    /// </summary>
    public class NetSyncFailItem 
    {
        public NetSyncFailItem (bool isBuyUse, eItemCode eItemCode)
        {
            m_IsBuyUse = isBuyUse;
            m_ItemCode = eItemCode;
        }

        public bool m_IsBuyUse;
        public eItemCode m_ItemCode;
    }

    /// <summary>
    /// Queues a failed use. Entries are replayed in queue order by SendNetServerSyncFailItem.
    /// </summary>
    protected void AddNetSyncFailItem (bool isBuyUse, eItemCode eItemCode)
    {
        NetSyncFailItem syncItem = new NetSyncFailItem(isBuyUse, eItemCode);
        m_NetSyncFailItemList.Enqueue(syncItem);
    }

    /// <summary>
    /// Reads and writes back each value that has a verify copy. The read runs its mismatch check,
    /// and the write stores both copies again with a new second argument. Update calls it every
    /// frame, even while paused.
    /// </summary>
    private void _SecurityMemoryVerify()
    {
        coin = coin;
        curOil = curOil;
        shadowDuration = shadowDuration;
        nitroDuration = nitroDuration;
        nitroAfterDuration = nitroAfterDuration;
        turboCount = turboCount;
        isUsedSubOilItem = isUsedSubOilItem;
        isWillUseSubOilItem = isWillUseSubOilItem;
        isTurboBoost = isTurboBoost;
        totalScore = totalScore;
        jewelScore = jewelScore;
        resultScore = resultScore;
    }
    #endregion
}
