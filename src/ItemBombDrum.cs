/*
 * Runs a bomb drum that scrolls toward the player and, when hit, plays its sound and effect, then
 * tumbles upward and to a random side while spinning. Init places drums farther apart than the
 * base item and clears the tumble state and rotation. Update either runs the tumble for a hit drum
 * or culls and scrolls an unhit one.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemBombDrum : Item {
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
			// Climb and drift scale with speed; speed 50 gives 3 units per second up and 1
			// sideways.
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
			
			// A hit drum recedes by CalcSpeedToLength(defaultSpeed) each frame rather than by the
			// player's moveLength.
			trans.z -= CalcSpeedToLength( defaultSpeed );
			mTrans.localPosition = trans;
		}
		
		// A hit drum returns here, so the deactivation check below runs only for drums still in
		// play.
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
		// A roll below 50 selects side 1, otherwise side 2.
		explosionFlag = CustomRandom.Range(0, 100) < 50 ? 1 : 2;
	}
	
	public override void		Init(int line, int index)
	{
		base.Init(line, index);
		// This overrides the base position with 10-unit spacing; index 3 gives z = 95 instead of
		// 87.5.
		mTrans.localPosition = new Vector3( mLine * Background.lineSpace, 0.0f, 65.0f + index * 10 );
		isExplosion = false;
		explosionFlag = 0;
		mTrans.localRotation = Quaternion.identity;
	}
}
