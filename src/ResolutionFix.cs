/*
 * Keeps a manually sized UIRoot matched to a 1280 by 720 aspect ratio. It recomputes manualHeight
 * and the letterboxed screen rectangle whenever the screen size changes, in edit mode as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ResolutionFix : MonoBehaviour
{
	Rect m_Screen;
	public Rect realScreenRect {
		get {
			return m_Screen;
		}
	}
	
	UIRoot root;
	Vector2 oldedScreenSize = Vector2.zero;

	public static Vector2 defaultResolution = new Vector2(1280, 720);


	void Awake()
	{
		root = GetComponent<UIRoot>();

		if( !root.automatic )
		{
			CalcManualHeight();
		}
	}

	void Update()
	{
		if( root.automatic )
			return;
		
		// 화면 사이즈가 바꼈을때만 다시 연산
		if( !Mathf.Approximately(oldedScreenSize.x, Screen.width) || !Mathf.Approximately(oldedScreenSize.y, Screen.height) )
		{
			CalcManualHeight();
		}
	}

	void CalcManualHeight()
	{
		// 스크린 비율
		float resolutionRatio = defaultResolution.x / defaultResolution.y;
		float screenRatio = (float)Screen.width / (float)Screen.height;
		
		if( resolutionRatio < screenRatio )
		{
			// Wider than 16:9: the height fills the screen with equal side bars. On 2560x1080 the
			// rect is 1920 wide at x 320, and manualHeight is 720.
			root.manualHeight = (int)((Screen.height * defaultResolution.x) / (Screen.height * resolutionRatio) + 0.5f);
			
			m_Screen.height = Screen.height;
			m_Screen.width  = Screen.height*resolutionRatio;
			m_Screen.x = (Screen.width-m_Screen.width)*0.5f;
			m_Screen.y = 0;
		}
		else
		{
			// Narrower or equal: the width fills and the bars go top and bottom. On 1024x768,
			// manualHeight is 960 and the rect is 1024x576 at y 96.
			root.manualHeight = (int)((Screen.height*defaultResolution.x)/Screen.width+0.5f);

			m_Screen.width = Screen.width;
			m_Screen.height = Screen.width / resolutionRatio;
			m_Screen.x = 0;
			m_Screen.y = (Screen.height-m_Screen.height)*0.5f;
		}
	
		oldedScreenSize = new Vector2(Screen.width, Screen.height);
	}
}
