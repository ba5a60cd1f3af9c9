/*
 * Runs a jewel pickup that spins, scrolls toward the player until collected, and calls
 * FailJewelCombo if it passes 5 units behind. ClashProc hides its children, plays the sound and a
 * reusable particle effect, and marks it collected. From then on Update stops scrolling it. It
 * waits until the effect has finished and the sound has stopped before restoring the children and
 * deactivating the object.
 */
using UnityEngine;

public class HurdleJewel : Item {
	bool				isGetOk;
	GameObject			getEffect;
	
	public override void Init(int line, int pos, int height)
	{
		base.Init(line, 0);
		
		Vector3				position = transform.localPosition;
		
		position.z = pos;
		position.y = height*1.75f;
		transform.localPosition = position;
		
		isGetOk = false;
	}
	
	void	Update()
	{
		if( Player.instance.isPause || Player.instance.isTutorial)
		{
			return;
		}
		
		float accTime = Time.deltaTime;
		baseData.transform.Rotate(Vector3.up, accTime* 360.0f);
		
		if( mTrans.localPosition.z < -5 )
		{
			Player.instance.FailJewelCombo();
			NGUITools.SetActive( gameObject, false );
			isDestroy = true;
			carList.Remove(this);
			return;
		}
		
		if( isGetOk )
		{
			// A missing effect object counts as finished, so only the sound is waited on.
			if( null == getEffect || getEffect.GetComponent<ParticleSystem>().IsAlive() == false )
			{
				if( false == crashSound.isPlaying )
				{
					// Children are re-enabled before deactivation so the object is whole when it
					// is spawned again.
					NGUITools.SetActiveChildren( gameObject, true );
					NGUITools.SetActive( gameObject, false );
					isDestroy = true;
					carList.Remove(this);
					return;
				}
			}
		}

		if( ! isGetOk && isSelfMove)
		{
			Player		p = Player.instance;
			Vector3		pos = mTrans.localPosition;
			pos.z -= p.moveLength;
			mTrans.localPosition = pos;
		}
	}
	
	public override void	ClashProc(Car dest, float destSpeed, eClashState _state)
	{
		NGUITools.SetActiveChildren( gameObject, false );
		crashSound.Play();
		
		if( null != getEffectPrefab )
		{
			// The effect object is created once per jewel and replayed on later collections.
			if( null == getEffect )
			{
				getEffect = Instantiate( getEffectPrefab ) as GameObject;
				GOStatic.SetParent( getEffect, gameObject );
			}
		}
		
		if( getEffect )
		{
			getEffect.GetComponent<ParticleSystem>().Play();
		}
		
		isGetOk = true;
		isDestroy = true;
		carList.Remove(this);
	}

}
