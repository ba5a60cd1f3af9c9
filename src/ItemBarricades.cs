/*
 * Runs a barricade that scrolls toward the player and, when hit, plays its sound and effect, then
 * rises, drifts to a random side and spins. Init resets the tumble state and rotation so a reused
 * object starts upright. While not hit, it is deactivated once it is more than 5 units behind or
 * above 8.
 */
using UnityEngine;

public class ItemBarricades : Item
{
	private bool isExplosion;
	private int explosionFlag;
	
	void	Update()
	{
		if( Player.instance.isPause || Player.instance.isTutorial)
		{
			return;
		}
		float speed = Player.instance.speed;
		float accTime = Time.deltaTime;
		var trans = mTrans.localPosition;
		
		if( isExplosion )
		{
			// At player speed 100 the barricade climbs 6 units per second and drifts 2 sideways.
			trans.y += Time.deltaTime * ( speed * 0.06f);
			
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
			
			// A hit barricade moves back by CalcSpeedToLength(defaultSpeed) instead of the
			// player's moveLength.
			trans.z -= CalcSpeedToLength( defaultSpeed );
			mTrans.localPosition = trans;
		}
		
		// Hit barricades return here, so the cull check below applies only while the barricade is
		// still in play.
		if( isDestroy )
		{
			return;
		}
		
		if( mTrans.localPosition.z < -5 || mTrans.localPosition.y > 8.0f)
		{
			NGUITools.SetActive( gameObject, false );
			isDestroy = true;
			carList.Remove(this);
			return;
		}
		
		Player p = Player.instance;
		
		trans.z -= p.moveLength;
		mTrans.localPosition = trans;
	}
	
	public override void ClashProc(Car dest, float destSpeed, eClashState _state)
	{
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
		isExplosion = true;
		explosionFlag = CustomRandom.Range(0, 100) < 50 ? 1 : 2;
	}
	
	public override void		Init(int line, int index)
	{
		base.Init(line, index);		
		isExplosion = false;
		explosionFlag = 0;
		// Rotation is reset because a previous tumble leaves the object spun.
		mTrans.localRotation = Quaternion.identity;
	}
}
