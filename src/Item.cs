/*
 * Base class for pickups and hurdles built on Car. Each one is placed in a lane some distance
 * ahead, added to the shared carList while in play, scrolled toward the player, and removed when
 * hit or passed. Awake caches the transform, BaseData and collider that Init and Update depend on.
 * Start sets speed, tilts the model and attaches an optional aura effect. Subclasses override Init
 * and ClashProc, and several replace Update with their own movement.
 */
using UnityEngine;


public class Item : Car {
	public enum	eItemType
	{
		Coin,
		Oil,
        SpeedUp,
		Barricades,
		OilSpots,
		BombDrum,
		Gold10,
		Gold20,
		Gold30,
		Gold50,
		Nitro,
		Magnet,
		Bumper,
		Shadow,
		Mini,
		Big,
		Jewel,
	}
	
	public eItemType			itemType;
	public GameObject			auraEffectPrefab;
	public GameObject			getEffectPrefab;
	ParticleSystem				auraEffect	= null;
	
	/// <summary>
	/// Once set, Update returns early, so the object no longer moves or is culled by this class.
	/// </summary>
	[HideInInspector]
	public bool					isDestroy;
	[HideInInspector]
	public bool					isSelfMove = true;
	
	void Awake()
	{
		mTrans = transform;	// 트랜스폼 갱신.
		baseData = gameObject.GetComponentInChildren<BaseData>();
		mCollider = gameObject.GetComponentInChildren<Collider>();
	}
	
	void	Start()
	{
		speed = defaultSpeed;
		baseData.model.transform.localRotation = Quaternion.Euler( new Vector3( 270, 0 ,0 ) );
		
		if( auraEffectPrefab != null )
		{
			GameObject		AuraEffectObject = Instantiate( auraEffectPrefab ) as GameObject;
			auraEffect = AuraEffectObject.GetComponent<ParticleSystem>();
			GOStatic.SetParent( AuraEffectObject, gameObject );
			
			auraEffect.Play();
		}
		
		baseData.isExternalRotate = true;
	}
	
	void	Update()
	{
		if( Player.instance.isPause || Player.instance.isTutorial)
		{
			return;
		}

		if( isDestroy )
		{
			return;
		}

		float		accTime = Time.deltaTime;
		baseData.transform.Rotate(Vector3.up, accTime * 360.0f );
		
		// An object more than 5 units behind is deactivated and dropped from carList, so an
		// inactive-object pool can hand it out again.
		if( mTrans.localPosition.z < -5)
		{
			NGUITools.SetActive( gameObject, false );
			isDestroy = true;
			carList.Remove(this);
			return;
		}

		if( isSelfMove )
		{
			Player		carDriving = Player.instance;
			Vector3		pos = mTrans.localPosition;
			// Base items close in at 0.6 of the player's per-frame distance, slower than
			// subclasses that subtract the full moveLength.
			pos.z -= carDriving.moveLength * 0.6f;
			mTrans.localPosition = pos;
		}
	}
	
	public virtual void	Init(int line, int index)
	{
		mLine = targetLine = line;
		// Items start 65 units ahead and are spaced 7.5 apart; index 2 gives z = 80.
		mTrans.localPosition = new Vector3( mLine * Background.lineSpace , 0.0f, 65.0f + index * 7.5f );
		isDestroy = false;
		
		carList.Add( this );
		isSelfMove = true;
	}
	
	public virtual void Init(int line, int index, int height)
	{
		mLine = targetLine = line;
		// Same placement as the two-argument Init, with y raised 1.75 per layer.
		mTrans.localPosition = new Vector3( mLine * Background.lineSpace, height*1.75f, 65.0f + index * 7.5f );
		isDestroy = false;
		
		carList.Add( this );
		isSelfMove = true;
	}

    /// <summary>
    /// 부딪혔을 때 동작하는 품류해당case 각각의 Hurdle오브젝트에 시행되는 Proc을 실행시킨다.
    /// </summary>
    /// <param name="dest">Destination.</param>
    /// <param name="destSpeed">Destination speed.</param>
    /// <param name="_state">State.</param>
	public override void ClashProc(Car dest, float destSpeed, eClashState _state)
	{
		// Children are hidden so only the hit effect remains visible.
		NGUITools.SetActiveChildren( gameObject, false );
		crashSound.Play();
		
		if( getEffectPrefab != null )
		{
			GameObject		GetEffectObject = Instantiate( getEffectPrefab ) as GameObject;
			GOStatic.SetParent( GetEffectObject, gameObject );
			
			ParticleSystem	GetEffectParticle = GetEffectObject.GetComponent<ParticleSystem>(); 
			GetEffectParticle.Play();
		}
		
		isDestroy = true;
		carList.Remove(this);
	}
}
