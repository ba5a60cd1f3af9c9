/*
 * Base for every car on the road. It holds lane, speed and bumper state through the crypto wrapper
 * types via Get and Set, plus collider and particle helpers that derived cars build on.
 */
using UnityEngine;
using System.Collections;

public class Car : MonoBehaviour
{
    public static ArrayList carList = new ArrayList();

    public static float defaultSpeed = 80f;
    static FloatCrypto _defaultOil = new FloatCrypto(40);
    public static float defaultOil
    {
        get { return _defaultOil.Get(); }
    }

    [HideInInspector]
	public BaseData baseData;
	public AudioSource skidSound;
	public AudioSource crashSound;
    protected Collider mCollider;
	public eType type;
	
    [HideInInspector]
	public Transform mTrans;

    protected IntCrypto _mLine = new IntCrypto();
    protected int mLine
    {
        get { return _mLine.Get(); }
        set { _mLine.Set(value); }
    }
    
    protected IntCrypto _targetLine = new IntCrypto();
    public int targetLine
    {
        get { return _targetLine.Get(); }
        // Only lanes -2 to 2 exist; assigning 3 stores 2.
        set { _targetLine.Set(Mathf.Clamp(value, -2, 2)); }
    }
    public int currentLine
    {
        get { return mLine; }
    }

    protected FloatCrypto _speed = new FloatCrypto();
    public float speed
    {
        get { return _speed.Get(); }
        set { _speed.Set(value); }
    }

    /// <summary>
    /// For Motion
    /// </summary>
    protected FloatCrypto _targetSpeed = new FloatCrypto();
    protected float targetSpeed
    {
        get { return _targetSpeed.Get(); }
        set { _targetSpeed.Set(value); }
    }
    
    protected BoolCrypto _skipBumbper = new BoolCrypto(false);
    public bool skipBumper
    {
        get { return _skipBumbper.Get(); }
        set { _skipBumbper.Set(value); }
    }
    
    public static float CalcSpeedToLength(float speed)
    {
        // Per-frame distance: speed 80 at deltaTime 0.02 gives 80 * 0.27778 * 0.5 * 0.02 ≈ 0.22.
        return speed * 0.27778f * 0.5f * Time.deltaTime;
    }

    protected void ResetCryptoValue()
    {
        // Swaps in fresh wrappers rather than setting values. _defaultOil is static, so this
        // resets the oil default for every car to 40.
        _mLine = new IntCrypto();
        _targetLine = new IntCrypto();
        _speed = new FloatCrypto();
        _defaultOil = new FloatCrypto(40);
        _targetSpeed = new FloatCrypto();
        _skipBumbper = new BoolCrypto(false);
    }
		
	public enum eClashState
	{
		None,
		Front,
		Back,
		Left,
		Right,
		Edge,
        Nitro,  //for Nitro Enemy Effect
        Boom,
        Big,
        HurdleClash,
        AccidentEnemy,
	}
	
	public enum eType
	{
		Player,
        Enemy,
        Item,
	}
	
	public virtual Bounds GetBounds()
	{
		// mCollider is not assigned in this class, so a derived class must set it before this or
		// the bounds toggles run.
		return mCollider.bounds;
	}
	
	public virtual void ClashProc(Car dest, float destSpeed)
	{
		// Forwards with eClashState.None. The base overload does nothing, leaving reactions to
		// derived cars.
		ClashProc(dest, destSpeed, eClashState.None);
	}
	
	public virtual void ClashProc(Car dest, float destSpeed, eClashState _state)
	{
	}
	
	public void DisableBounds()
	{
		mCollider.enabled = false;
	}
	
	public void EnableBounds()
	{
		mCollider.enabled = true;
	}

    public void PlayParticleEffect(ParticleSystem particleEffect, bool isShow)
    {
        if (particleEffect == null)
            return;

        // The result includes the given system itself, so all nested systems start or stop
        // together; a null effect is ignored.
        ParticleSystem[] temp = particleEffect.GetComponentsInChildren<ParticleSystem>();
        if(isShow == true)
        {
            for(int i = 0; i<temp.Length; i++)
            {
                temp[i].Play();
            }
        }
        else
        {
            for(int i = 0; i<temp.Length; i++)
            {
                temp[i].Stop();
            }
        }
    }
}
