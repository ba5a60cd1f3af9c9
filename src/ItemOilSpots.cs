using UnityEngine;

/// <summary>
/// Oil spot placed on the road. It scrolls back with the player's movement and is dropped once it
/// falls behind.
/// </summary>
public class ItemOilSpots : Item
{
	private bool isAreadyUsed = false;

	private void Update()
	{
		Player player = Player.instance;
		// While paused or in the tutorial the spot stays where it is.
		if (player.isPause || player.isTutorial)
			return;

		// 방치할 시 신기루처럼 후방으로 날아가면서 사라짐
		if (mTrans.localPosition.z < -5f)
		{	
			// Once the spot is 5 units behind the origin it is hidden, flagged destroyed and taken
			// out of Car.carList, so it is no longer tested for collisions.
			NGUITools.SetActive(gameObject, false);
			isDestroy = true;
			Car.carList.Remove(this);
			return;
		}

		// Player가 이동한만큼 반대로 이동
		Vector3 pos = mTrans.localPosition;
		// Shifting by the player's travel this frame keeps the spot fixed relative to the road.
		pos.z -= player.moveLength;
		mTrans.localPosition = pos;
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
		
		// Flagging and removing on contact means one spot can only be hit once.
		isDestroy = true;
		Car.carList.Remove(this);
	}

	public override void Init (int line, int index)
	{
		// Lane 2 is folded into lane 1, so an oil spot never starts in lane 2.
		if (line == 2) line = 1;
		base.Init (line, index);
	}
}
