/*
 * Runs a coin that spins and scrolls toward the player. Once it is within the player's magnet
 * range, it homes in on the player's world position instead of scrolling.
 */
using UnityEngine;

public class ItemCoin : Item {
	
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
		baseData.transform.Rotate(Vector3.up, accTime*360.0f);
		
		if( mTrans.localPosition.z < -5)
		{
			NGUITools.SetActive( gameObject, false );
			isDestroy = true;
			carList.Remove(this);
			return;
		}
		
		//거리 갱신
		Player	carDriving = Player.instance;
		
		//자석 기능
		Transform	playerTransform = carDriving.transform;
		float		magnetLength = carDriving.Ability.m_MagnetLength;
		
		if( false == isMagnetState )
		{
			// After entering range the coin stays in magnet state until Init clears it, even if
			// the distance grows again.
			if( (playerTransform.position - mTrans.position).magnitude <= magnetLength )
			{
				isMagnetState = true;
			}
		}
		
		if( isMagnetState )
		{
			// Homing covers at most 25 units per second; a 0.02 s frame moves it 0.5 units.
			mTrans.position = Vector3.MoveTowards( mTrans.position, playerTransform.position, 25f * accTime );
		}
		else if( isSelfMove )
		{
			Vector3		pos = mTrans.localPosition;
			pos.z -= carDriving.moveLength;
			mTrans.localPosition = pos;
		}
	}
	
	private bool isMagnetState = false;
	public int			coinValue;
	
	public override void	Init(int line, int index)
	{
		base.Init(line, index);
		isMagnetState = false;
		// Coins are packed 3.75 units apart, half the base spacing; index 4 gives z = 80.
		mTrans.localPosition = new Vector3( mLine * Background.lineSpace , 0.0f, 65.0f + index * 3.75f );
	}
}
