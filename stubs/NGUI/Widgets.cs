// Stand-in for NGUI 2.x: the widgets (UIWidget, UILabel, UISprite, UISlicedSprite, UIFilledSprite,
// UITexture) and UIAtlas. Nothing is drawn; each widget keeps the state the game sets and reads.
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
	[SerializeField] Color mColor = Color.white;
	[SerializeField] Material mMaterial;
	[SerializeField] int mDepth;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	// The alpha is the colour's alpha.
	public float alpha
	{
		get { return mColor.a; }
		set
		{
			Color c = mColor;
			c.a = value;
			mColor = c;
		}
	}

	public Material material
	{
		get { return mMaterial; }
		set { mMaterial = value; }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	public Transform cachedTransform
	{
		get { return transform; }
	}

	// Sizes the widget to its sprite or texture in pixels: there are no pixels here.
	public virtual void MakePixelPerfect()
	{
	}
}

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}
}

public class UISprite : UIWidget
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName = "";
	[SerializeField] float mFillAmount = 1f;
	// The sprite's rectangle in the atlas; there is no atlas data, so it stays as the prefab sets it.
	[SerializeField] Rect mOuterUV = default(Rect);

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set { mAtlas = value; }
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value; }
	}

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}

	public Rect outerUV
	{
		get { return mOuterUV; }
	}
}

public class UISlicedSprite : UISprite
{
}

public class UIFilledSprite : UISprite
{
}

public class UITexture : UIWidget
{
}

// An atlas is a component on its own prefab; only its name is read.
public class UIAtlas : MonoBehaviour
{
}
