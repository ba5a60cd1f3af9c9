/*
 * Runs an oil-spot hurdle that is placed at a lane, distance and layer and scrolls toward the
 * player. It is deactivated once it is more than 5 units behind. On collision it plays a sound and
 * an optional one-off particle effect and leaves carList.
 */
using UnityEngine;

public class HurdleOilSpot : Item {
	
	public override void Init(int line, int pos, int height)
	{
		base.Init(line, 0);
		
		Vector3				position = transform.localPosition;
		
		position.z = pos;
		// Layers are 1.75 units apart.
		position.y = height*1.75f;
		transform.localPosition = position;
	}
	
	void	Update()
	{
		if( Player.instance.isPause || Player.instance.isTutorial)
		{
			return;
		}
		
		if( mTrans.localPosition.z < -5.0f )
		{
			NGUITools.SetActive( gameObject, false );
			isDestroy = true;
			carList.Remove(this);
			return;
		}
		
		Player		carDriving = Player.instance;
		Vector3		trans = mTrans.localPosition;
		// It scrolls by the full moveLength, not the 0.6 share the base Item uses.
		trans.z -= carDriving.moveLength;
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

		// This Update does not check isDestroy, so the spot keeps scrolling after a hit until it
		// passes behind and is deactivated.
		isDestroy = true;
		carList.Remove(this);
	}
}
