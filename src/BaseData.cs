/*
 * Drives a car's visible model: it finds the model child and an optional robot child, plays named
 * animation clips on them, and yaws the model toward its lane. Awake runs ResetLink to cache the
 * transform, the parent's Car and any PlayerCarData, then locates the wheel or effect bone under
 * each child. Each unpaused frame, Update restarts the looping race clip once a one-shot clip
 * ends. While the parent car moves, it also rotates toward a target yaw set by lane distance and
 * by SetDirection.
 */
using UnityEngine;

public class BaseData : MonoBehaviour
{    
    GameObject mObject;
    public GameObject model
    {
        get
        {
            // Cached only once found. A single child is taken as the model; with several, the
            // first child whose CarDataLinker has isAddedRobot false is used, so each child then
            // needs a CarDataLinker. With no children, Debug.Break pauses the editor and null is
            // returned.
            if (mObject == null)
            {
                if (transform.childCount == 1)
                {
                    mObject = transform.GetChild(0).gameObject;
                }
                else if (transform.childCount > 1)
                {
                    for (int i = 0, count = transform.childCount; i < count; ++i)
                    {
                        if (transform.GetChild(i).GetComponent<CarDataLinker>().isAddedRobot == false)
                        {
                            mObject = transform.GetChild(i).gameObject;
                            break;
                        }
                    }
                }
                else
                {
                    Debug.Break();
                }
            }

            return mObject;
        }
    }

    GameObject mRobot;
    public GameObject robot
    {
        get
        {
            // Only searches when there are two or more children, taking the first one flagged
            // isAddedRobot; while none is found it stays null and the search repeats on every
            // access.
            if (mRobot == null)
            {
                if (transform.childCount > 1)
                {
                    for (int i = 0, count = transform.childCount; i < count; ++i)
                    {
                        if (transform.GetChild(i).GetComponent<CarDataLinker>().isAddedRobot == true)
                        {
                            mRobot = transform.GetChild(i).gameObject;
                            break;
                        }
                    }
                }
            }

            return mRobot;
        }
    }    

    /// <summary>
    /// Member names are used verbatim as clip names through ToString, so they must match the clips
    /// on the Animation component.
    /// </summary>
    public enum eAnimName
    {
        race,
        damage,
        explosion,
        rotate,
        jump,
        car2robot,
        robot2car,
    }
    eDirection mPrevDir;
    eDirection mDir;
    public enum eDirection { Front, Left, Right }
    
    public string carName;

    /// <summary>
    /// Unit : Ton
    /// </summary>
    public int weight;

    public int maxSpeed;
    public float GetCorrectedMaxSpeed(float spdFactor)
    {
        // Without PlayerCarData the level bonus is skipped. Example: maxSpeed 200, no
        // PlayerCarData and spdFactor 0.1 give 200 * 1.1 = 220.
        float spd = pcData == null ? (float)maxSpeed : maxSpeed + (CarInfoManager.lvSpeed * pcData.speedLevelUp);
        spd *= (1 + spdFactor);

        return spd;
    }
    
    Transform mTrans;
    Transform mParentTrans;
    PlayerCarData pcData;
    Car mCar;

    GameObject rootObject;
    public GameObject rootBone
    {
        get { return rootObject; }
    }

    GameObject robotRootObject;
    public GameObject robotRootBone
    {
        get { return robotRootObject; }
    }

    [HideInInspector]
    public bool isTransformRobot;

    void Awake()
    {
        ResetLink();

        // model must resolve here, since its transform is read without a null check.
        rootObject = FindRootObject(model.transform);

        if (robot != null)
            robotRootObject = FindRootObject(robot.transform);
    }

    /// <summary>
    /// Depth-first search in child index order that returns the first transform named Bone_wheel or
    /// effect, including t itself, or null.
    /// </summary>
    GameObject FindRootObject(Transform t)
    {
        GameObject ret = null;
        if (t.name == "Bone_wheel")
        {
            return t.gameObject;
        }
        
        if (t.name == "effect")
        {
            return t.gameObject;
        }

        for (int i = 0; i < t.childCount; i++)
        {
            ret = FindRootObject(t.GetChild(i));
            if (ret != null)
            {
                return ret;
            }
        }

        return null;
    }

    public bool isExternalRotate;
    Vector3 mTargetRotation = Vector3.zero;
	void Start ()
	{
	}
	
	void Update ()
	{
        Player player = Player.instance;
        if (player.isPause == true || player.isTutorial == true)
        {
            return;
        }

        // Clips set to play once stop by themselves, and this switches back to race on the next
        // frame.
        if (model.animation != null && model.animation.isPlaying == false)
        {
            Play(eAnimName.race);
        }

        // The robot's Animation component is read without a check, so a robot child must carry
        // one.
        if (robot != null && robot.animation.isPlaying == false)
        {
            PlayRobot(eAnimName.race);
        }

        // TarqueTurn yane
        if (mCar == null)
            return;

        if (mCar.speed > 0f && isExternalRotate == false)
        {
            // Division binds first, so this is targetLine minus the car's x expressed in lanes.
            // Target lane 1 at x = 0 gives dist 1; at x = 1.8 it gives 0.
            float dist = mCar.targetLine - mParentTrans.localPosition.x / Background.lineSpace;
            // Degrees per frame: speed 100 at deltaTime 0.02 turns 1 degree.
            float turnStep = Time.deltaTime * (mCar.speed * 0.5f);

            float targetYaw = 0;
            if (this == player.baseData)
            {
                targetYaw = player.CalcTargetHorizon(mDir, dist);
            }
            else
            {
                // dist is tested before direction, so a positive dist wins over a Left direction
                // and yields +10. Zero dist with Front leaves the yaw at 0.
                if (dist > 0 || mDir == eDirection.Right)   //적 방향 전환
                {
                    targetYaw = 10;
                }
                else if (dist < 0 || mDir == eDirection.Left)
                {
                    targetYaw = -10;
                }
            }
                    
            mTargetRotation.y = targetYaw;
            // Near the lane centre while heading straight, the yaw is forced back to 0 whatever
            // the branch above chose.
            if (mDir == eDirection.Front && Mathf.Abs(dist) < 0.3f)
                mTargetRotation.y = 0;

            // Skips RotateTowards when the step is NaN or zero.
            if (float.IsNaN(turnStep) == false && turnStep != 0)
                mTrans.localRotation = Quaternion.RotateTowards(mTrans.localRotation, Quaternion.Euler(mTargetRotation), turnStep);
        }		
	}
    
    /// <summary>
    /// Clears only the model cache so the next access re-resolves it; the robot cache is kept.
    /// mParentTrans and mCar keep their old values when there is no parent.
    /// </summary>
    public void ResetLink()
    {
        mTrans = transform;
        pcData = GetComponent<PlayerCarData>();

        if (mTrans.parent != null)
        {
            mParentTrans = mTrans.parent;
            mCar = mParentTrans.GetComponent<Car>();
        }

        mObject = null;
    }

    public void Play(eAnimName _animName)
    {
        Play(_animName, 1.0f);
    }

    /// <summary>
    /// Returns quietly when there is no Animation component or no clip of that name. race and
    /// explosion loop and everything else plays once; a running clip is cross-faded, otherwise the
    /// clip is started directly.
    /// </summary>
    public void Play(eAnimName _animName, float _playSpeed)
    {
        string animName = _animName.ToString();

        if (model.animation == null)
            return;

        if (model.animation.GetClip(animName) == null)
        {
            return;
        }
        
        model.animation[animName].speed = _playSpeed;

        if (_animName == eAnimName.race || _animName == eAnimName.explosion)
        {
            model.animation[animName].wrapMode = WrapMode.Loop;
        }
        else
        {
            model.animation[animName].wrapMode = WrapMode.Once;
        }

        if (_animName == eAnimName.jump)
        {
            Debug.Log("length :" + model.animation[animName].length.ToString());
            Debug.Log("time :" + model.animation[animName].time.ToString());
            Debug.Log("normalizedTime :" + model.animation[animName].normalizedTime.ToString());
            AnimationClip clip = model.animation.GetClip(eAnimName.jump.ToString());
            Debug.Log("Clip frameRate :" + clip.frameRate.ToString());
            Debug.Log("Clip Length :" + clip.length.ToString());
        }

        if (model.animation.isPlaying)
        {
            model.animation.CrossFade(animName);
        }
        else
        {                                         
            model.animation.Play(animName);
        }
    }

    /// <summary>
    /// Stops all clips on the model regardless of _animName.
    /// </summary>
    public void Stop(eAnimName _animName)
    {
        model.animation.Stop();
    }

    public bool IsPlaying(eAnimName _animName)
    {
        return model.animation.IsPlaying(_animName.ToString());
    }

    public void PlayRobot(eAnimName _animName)
    {
        PlayRobot(_animName, 1.0f);
    }

    /// <summary>
    /// Same rules as Play but for the robot child; a missing robot makes it a no-op.
    /// </summary>
    public void PlayRobot(eAnimName _animName, float _playSpeed)
    {
        if (robot == null)
            return;        

        string animName = _animName.ToString();
        if (robot.animation.GetClip(animName) == null)
        {
            return;
        }

        robot.animation[animName].speed = _playSpeed;

        if (_animName == eAnimName.race || _animName == eAnimName.explosion)
        {
            robot.animation[animName].wrapMode = WrapMode.Loop;
        }
        else
        {
            robot.animation[animName].wrapMode = WrapMode.Once;
        }

        if (robot.animation.isPlaying)
        {
            robot.animation.CrossFade(animName);
        }
        else
        {
            robot.animation.Play(animName);
        }
    }

    /// <summary>
    /// Assumes a robot child exists, since unlike PlayRobot it has no null check.
    /// </summary>
    public void StopRobot(eAnimName _animName)
    {
        robot.animation.Stop();
    }

    public bool IsPlayingRobot(eAnimName _animName)
    {
        return robot.animation.IsPlaying(_animName.ToString());
    }    

    /// <summary>
    /// A change of direction zeroes the whole target rotation; Update refills its y on the next
    /// moving frame.
    /// </summary>
    public void SetDirection(eDirection _dir)
    {
        mPrevDir = mDir;
        mDir = _dir;

        if (mPrevDir != mDir)
        {
            mTargetRotation = Vector3.zero;
        }
    }
}
