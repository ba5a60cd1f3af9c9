/*
 * Shows a colored number that pops up near a world object, is placed in UI space and is removed
 * after a short scale animation. Init sets the digits and color, and OnTransform maps an offset
 * world position through the main camera's viewport into UIRoot units. Start squashes the Y scale
 * to 0.2; Update grows it to 1, holds it, shrinks it and then destroys the object.
 */
using UnityEngine;

public class InGameNumericUnit : MonoBehaviour {

	public enum NumericType
	{
		GetCoin = 0,
		GetOil,
		LostOil,
		ComboPoint,
		JewelPoint,
		GetPoint,
	}
	
	Transform mTrans;
	SortNumericSprite sortSprite;
	
	float delayTime = 0;
	
	Transform positionTrans;
	NumericType eType;
	
	/// <summary>
	/// One color per NumericType, indexed by its integer value, so the order must match the enum.
	/// </summary>
	Color[] numericColor={new Color(0.99f,0.99f,0.09f,1),
						  new Color(0.42f,0.96f,0.03f,1),
						  new Color(0.99f,0.06f,0.0f,1),
						  new Color(0.0f,1.0f,1.0f,1),
						  new Color(1.0f,0.37f,0.78f,1),
						  new Color(0.8f,0.8f,0.8f,1)};
	
	void Awake()
	{
		mTrans = transform;
		
		sortSprite = GetComponentInChildren<SortNumericSprite>();
	}
	
	// Use this for initialization
	void Start () 
	{
		mTrans.localScale = new Vector3(1, 0.2f, 1);
	}
	
	// Update is called once per frame
	void Update () 
	{
		Vector3 scale = mTrans.localScale;
		
		// Tweener가 없으니까 직접 구현
		if( scale.y == 0.2f && delayTime > 0 ) {
			DestroyImmediate(gameObject);
			return;
		}
		
		// Grows at 10 per second, from 0.2 to 1 in about 0.08 seconds, and is clamped to exactly 1
		// so that the hold branch takes over.
		if(scale.y < 1 && delayTime == 0) {
			scale.y += Time.deltaTime*10;
			if(scale.y > 1) {
				scale.y = 1;
			}
		}
		else {
			delayTime += Time.deltaTime;
			// After half a second of holding, shrinks at 5 per second; dropping below 0 snaps it
			// to 0.2, and the next frame removes the object.
			if(delayTime > 0.5f) {
				scale.y -= Time.deltaTime*5;
				if(scale.y < 0) {
					scale.y = 0.2f;
				}
			}
		}
		mTrans.localScale = scale;
	}
	
	void OnTransform()
	{
		if(positionTrans == null) return;
		
		Vector3 pos = positionTrans.position;
		
		switch(eType) {
		case NumericType.GetCoin:
		case NumericType.GetOil:
		case NumericType.LostOil:
			sortSprite.transform.localScale = Vector3.one;

			pos.x += CustomRandom.Range(-0.5f, 0.5f);
			pos.y -= CustomRandom.Range(1.5f, 2.5f);
			pos.z -= 0.5f;
			break;
		case NumericType.ComboPoint:
			// Scales relative to the current scale, unlike the cases that reset it to one;
			// GetPoint leaves the scale unchanged.
			sortSprite.transform.localScale *= 2.5f;

			pos.x += CustomRandom.Range(-0.5f, 0.5f);
			pos.y -= CustomRandom.Range(1.5f, 2.5f);
			pos.z -= 0.5f;
			break;
		case NumericType.JewelPoint:
			sortSprite.transform.localScale = Vector3.one;

			pos.y += 1.5f;
			break;
		case NumericType.GetPoint: 
			pos.x += CustomRandom.Range(-0.5f, 0.5f);
			pos.y -= CustomRandom.Range(1.5f, 2.5f);
			pos.z -= 0.5f;
			break;
		}
		
		Vector3 mPos = Camera.mainCamera.WorldToViewportPoint(pos);
		// With activeHeight 720 on a 16:9 screen, viewport (0.5, 0.5) becomes (640, 360).
		mPos.x = mPos.x * UIRoot.list[0].activeHeight * ((float)Screen.width/(float)Screen.height);
		mPos.y = mPos.y * UIRoot.list[0].activeHeight;
		mPos.z = 0;
		
		
		mTrans.localPosition = mPos;
	}
	
	
	public void Init(NumericType type, int num, GameObject posObject) 
	{
		if(sortSprite == null) {
			sortSprite = GetComponentInChildren<SortNumericSprite>();
		}

		
		// Zero or negative amounts leave the unit without digits or a position.
		if( num <= 0 ) return;

		eType = type;
		
		sortSprite.SetNumericSprite(num);
		sortSprite.fontColor = numericColor[(int)type];
		
		positionTrans = posObject.transform;
		
		OnTransform();
	}

}
