/*
 * Runs a cone hurdle that is placed at a lane, distance and layer, then scrolls toward the player
 * each frame. On collision it plays its sound and an optional particle effect, marks itself
 * destroyed, and picks a random side. Update then makes it rise, drift to that side and spin. The
 * cull check comes first in Update, so the cone is deactivated once it is more than 5 units behind
 * or above 8, whether it was hit or not.
 */
using UnityEngine;

public class HurdleHone : Item {
	private	bool			isExplosion;
	private	int				explosionFlag;
		
	public override void Init(int line, int pos, int height)
	{
		// Index 0 lets the base set the lane; z and y are then overwritten with the requested
		// spawn position.
		base.Init(line, 0);
		
		Vector3				position = transform.localPosition;
		
		position.z = pos;
		// Each layer is 1.75 units high, so height 2 gives y = 3.5.
		position.y = height*1.75f;
		transform.localPosition = position;

		isExplosion = false;
		explosionFlag = 0;
		mTrans.localRotation = Quaternion.identity;
	}
	
	void	Update()
	{
		if( Player.instance.isPause || Player.instance.isTutorial)
		{
			return;
		}
		
		Player p = Player.instance;
		float speed = p.speed ;
		float accTime = Time.deltaTime;
		Vector3 trans =  mTrans.localPosition;
		
		if( mTrans.localPosition.z < -5.0f || mTrans.localPosition.y > 8.0f)
		{
			NGUITools.SetActive( gameObject, false );
			isDestroy = true;
			carList.Remove(this);
			return;
		}
		
		if( isExplosion )
		{
			// Rise and drift scale with player speed; at speed 100 the cone climbs 6 units per
			// second and drifts 2 sideways.
			trans.y += Time.deltaTime * ( speed * 0.06f);

			// Flag 1 drifts toward +x with one spin direction; flag 2 drifts toward -x with the
			// opposite spin.
			if( explosionFlag == 1 )
			{
				trans.x += accTime * ( speed * 0.02f );
				
				//회전
				mTrans.Rotate(new Vector3( accTime*360, 0.0f, accTime*-360 * ( speed * 0.005f) ));
			}
			else
			{
				trans.x -= accTime * ( speed * 0.02f );
				
				//회전
				mTrans.Rotate(new Vector3( accTime*360, 0.0f, accTime*360 * ( speed * 0.005f) ));
			}
			
			trans.z -= CalcSpeedToLength( defaultSpeed );
			mTrans.localPosition = trans;
		}
		
		// A hit cone has isDestroy set, so it moves only by the tumble step above and skips the
		// normal scroll.
		if( isDestroy )
		{
			return;
		}
		
		trans.z -= p.moveLength;
		mTrans.localPosition = trans;
	}
	
    /// <summary>
    /// 부딪혔을 때 동작하는 품류해당case 각각의 Hurdle오브젝트에 시행되는 Proc을 실행시킨다.
    /// </summary>
    /// <param name="dest">Destination.</param>
    /// <param name="destSpeed">Destination speed.</param>
    /// <param name="_state">State.</param>
	public override void ClashProc(Car dest, float destSpeed, eClashState _state)
	{
		crashSound.Play();
		
		if( null != getEffectPrefab )
		{
			GameObject		GetEffectObject = Instantiate( getEffectPrefab ) as GameObject;
			GOStatic.SetParent( GetEffectObject, gameObject );
			
			ParticleSystem	GetEffectParticle = GetEffectObject.GetComponent<ParticleSystem>(); 
			GetEffectParticle.Play();
		}

		isDestroy = true;
		carList.Remove(this);
		isExplosion = true;
		// A roll below 50 picks side 1, otherwise side 2.
		explosionFlag = CustomRandom.Range(0, 100) < 50 ? 1 : 2;
	}
}
