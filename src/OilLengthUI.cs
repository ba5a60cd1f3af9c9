/*
 * Moves a car icon along a 283-unit bar starting at x 105 as ItemGroup.GetNextOilLength rises.
 * Once that fraction drops, it blinks warning icons until Init is called again.
 */
using UnityEngine;

public class OilLengthUI : MonoBehaviour
{
	public UISprite carIcon;
	float prevLength = 0.0f;
	
	ItemGroup itemGroup;
	
	public UISprite carIconW;
	public UISprite endIconW;
	
	
	public UISprite sideUI;
	public Color sideUIColor;

	float delayTime;

	bool isInit;
	readonly float imageLength = 283;
	readonly float startPosition = 105;
	
	// Use this for initialization
	void Start ()
	{
		Init();

		itemGroup = FindObjectOfType(typeof(ItemGroup)) as ItemGroup;
	}
	
	// Update is called once per frame
	void Update ()
	{
		float t = itemGroup.GetNextOilLength();

		if(isInit)
		{
			// The icon only moves forward. For example, t 0.5 puts it at 105 + 141.5 = 246.5.
			if(prevLength < t)
			{
				Vector3 pos = carIcon.cachedTransform.localPosition;
				pos.x = startPosition + imageLength * t;
				carIcon.cachedTransform.localPosition = pos;

				prevLength = t;
			}
			else if(prevLength > t)
			{
				Vector3 pos = carIcon.cachedTransform.localPosition;
				pos.x = startPosition + imageLength;
				carIcon.cachedTransform.localPosition = pos;
				isInit = false;
			}
		}
		else
		{
			delayTime += Time.deltaTime;
			if(delayTime >= 0.2f)
			{
				carIconW.enabled = !carIconW.enabled;
				endIconW.enabled = !endIconW.enabled;
				delayTime = 0;
				
				// The side color alternates in step with the icons, flipping every 0.2 seconds.
				sideUI.color = (carIconW.enabled ? Color.white : sideUIColor);
			}
		}
	}
	
	public void Init()
	{
		Vector3 pos = carIcon.cachedTransform.localPosition;
		pos.x = startPosition;
		carIcon.cachedTransform.localPosition = pos;

		prevLength = 0;
		delayTime = 0;
		carIconW.enabled = false;
		endIconW.enabled = false;
		
		sideUI.color = Color.white;
		
		isInit = true;
	}
}
