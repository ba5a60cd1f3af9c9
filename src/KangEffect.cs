/*
 * Picks a random numbered sprite and a tilt within ±30 degrees at start. It then copies
 * spriteAlpha to the sprite every frame and destroys the object once alpha reaches zero.
 */
using UnityEngine;

public class KangEffect : MonoBehaviour
{
	[HideInInspector]
	public float spriteAlpha = 1;
	
	UISprite sprite;
	Transform mTrans;
	
	void Awake()
	{
		sprite = GetComponentInChildren<UISprite>();
		mTrans = transform;
	}
	
	void Start ()
	{
		sprite.spriteName = "Kang" + CustomRandom.Range(0, 3);
		sprite.MakePixelPerfect();
		mTrans.localRotation = Quaternion.Euler(0, 0, CustomRandom.Range(-30f, 30f));
	}

	void Update ()
	{
		sprite.alpha = spriteAlpha;
	}
	
	void LateUpdate ()
	{
		if(sprite.alpha == 0)
			Destroy(gameObject);
	}
}
