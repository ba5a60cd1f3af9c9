/*
 * Moves a distance marker toward the camera by the player's per-frame movement. Once it passes z
 * -10, it rebuilds its digit textures for the next 500 mark and jumps back ahead.
 */
using UnityEngine;


/// <summary>
/// ShowMeter.cs
///	거리 달성에 대한 UI에 대해서 처리를 지원
/// </summary>



public class ShowMeter : MonoBehaviour
{
	public GameObject[ ] numbers;

	int meter = 0;

	Transform mTrans;

	void Awake()
	{
		mTrans = transform;
	}

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
		Player player = Player.instance;

		if ( mTrans.localPosition.z <= -10f )
		{
			if ( player.totalMoveLength > 0 )
				SetMeter();
		}

		else
		{
			Vector3 pos = mTrans.localPosition;
			pos.z -= player.moveLength;
			mTrans.localPosition = pos;
		}
	}

	public void SetMeter()
	{
		meter += 500;

		int val = meter * 2;

		int i = 0;

		// Because && binds tighter than ||, the first pass always runs. Digits fill from least
		// significant: meter 500 gives 1000, written as 0, 0, 0, 1 into numbers[0..3].
		for ( ; val != 0 && i < numbers.Length || i == 0; i++ )
		{
			int n = val % 10;
			val /= 10;

			Texture tex = Resources.Load("RoadMark/MeterRoad" + n, typeof(Texture)) as Texture;

			NGUITools.SetActiveSelf(numbers[i], true);
			numbers[i].renderer.material.mainTexture = tex;
		}
		
        for(;i<numbers.Length;i++)
            NGUITools.SetActiveSelf(numbers[i], false);


		Player player = Player.instance;
		mTrans.localPosition = new Vector3(0, 0.1f, 500f - player.totalMoveLength % 500f);
	}

}
