using UnityEngine;

public class ItemOil : Item {
	
	public float	oilPoint;
	void Update()
	{
		if( Player.instance.isPause || Player.instance.isTutorial)
		{
			return;
		}
		//거리를 넘었을 때.
		if( mTrans.localPosition.z < Player.instance.mTrans.localPosition.z && !isDestroy)
		{
			Player.instance.GetItem(this);
			return;
		}
		//카트와 충돌 or 딜레이 끝
		if( mTrans.localPosition.z < -5.0f )
		{
			NGUITools.SetActive( gameObject, false );
			isDestroy = true;
			carList.Remove(this);
			return;
		}
		
		//거리 갱신
		Player	carDriving = Player.instance;
		Vector3	pos = mTrans.localPosition;
		pos.z -= carDriving.moveLength;
		mTrans.localPosition = pos;//相对于父对象的坐标
		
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
		// The object is not deactivated here; the z < -5 check does that later.
		carList.Remove(this);	// 삭제도 Remove시켜준다. 결국은 죽으면서도 부딪혔을 때 삭제를 시켜주니까.
		isDestroy = true;
    }
}
