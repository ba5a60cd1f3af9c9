// Stand-in for NGUI 2.x: the value controls (UISlider, UIScrollBar). They keep their values
// clamped to 0..1 as NGUI does; the slider scales its foreground to its value.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public enum Direction
	{
		Horizontal,
		Vertical,
	}

	public Transform foreground;
	public Direction direction = Direction.Horizontal;
	[SerializeField] float rawValue = 1f;

	Vector3 mFullSize;
	bool mInit;

	public float sliderValue
	{
		get { return rawValue; }
		set { Set(value); }
	}

	void Start()
	{
		Set(rawValue);
	}

	// The foreground's scale at first use is its full size.
	void Set(float value)
	{
		rawValue = Mathf.Clamp01(value);
		if (foreground == null)
		{
			return;
		}
		if (!mInit)
		{
			mInit = true;
			mFullSize = foreground.localScale;
		}
		Vector3 scale = mFullSize;
		if (direction == Direction.Horizontal)
		{
			scale.x *= rawValue;
		}
		else
		{
			scale.y *= rawValue;
		}
		foreground.localScale = scale;
	}
}

public class UIScrollBar : MonoBehaviour
{
	public UISprite background;
	public UISprite foreground;
	[SerializeField] float mScroll;
	[SerializeField] float mSize = 1f;

	public float scrollValue
	{
		get { return mScroll; }
		set { mScroll = Mathf.Clamp01(value); }
	}

	public float barSize
	{
		get { return mSize; }
		set { mSize = Mathf.Clamp01(value); }
	}

	// The alpha of the bar's sprites.
	public float alpha
	{
		get { return foreground != null ? foreground.alpha : 1f; }
		set
		{
			if (foreground != null)
			{
				foreground.alpha = value;
			}
			if (background != null)
			{
				background.alpha = value;
			}
		}
	}
}
