using UnityEngine;

/// <summary>
/// Speed boost pickup, scrolled and removed the same way as the oil spot.
/// </summary>
public class ItemSpeedUp : Item
{
	private void Update()
	{
		Player player = Player.instance;
		if (player.isPause || player.isTutorial)
			return;

		// 방치할 시 신기루처럼 후방으로 날아가면서 사라짐
		if (mTrans.localPosition.z < -5f)
		{	
			// After passing 5 units behind, the pickup is hidden and removed from Car.carList so
			// it stops being tested for collisions.
			NGUITools.SetActive(gameObject, false);
			isDestroy = true;
			Car.carList.Remove(this);
			return;
		}

		// Player가 이동한만큼 반대로 이동
		Vector3 pos = mTrans.localPosition;
		// Moving against the player's travel keeps the pickup fixed relative to the road.
		pos.z -= player.moveLength;
		mTrans.localPosition = pos;
	}
	public override void Init (int line, int index)
	{
		base.Init (line, index);
	}
	
	/// <summary>
	/// Clashs the proc.
	/// </summary>
	/// <param name="dest">trans보유 Player 컴포넌트 타입 파라미터</param>
	public override void ClashProc(Car dest, float destSpeed, Car.eClashState _state)
	{
		crashSound.Play();

		if (getEffectPrefab != null)
		{
			GameObject obj = Instantiate(getEffectPrefab) as GameObject;
			GOStatic.SetParent(obj, gameObject);
			ParticleSystem ps = obj.GetComponent<ParticleSystem>();
			ps.Play();
		}
		
		// Removing the pickup on contact stops it from triggering again on later frames.
		isDestroy = true;
		Car.carList.Remove(this);
	}

}
