// Stand-in for NGUI 2.x: panels and layout (UIPanel, UIDraggablePanel, SpringPanel, UIGrid,
// UIViewport) and the UI roots and camera (UIRoot, UICamera).
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	[SerializeField] Vector4 mClipRange;

	// Centre x, y and size z, w of the clipped area.
	public Vector4 clipRange
	{
		get { return mClipRange; }
		set { mClipRange = value; }
	}
}

// Nothing drags here, so the panel never moves on its own and never calls onDragFinished.
public class UIDraggablePanel : MonoBehaviour
{
	public delegate void OnDragFinished();

	public OnDragFinished onDragFinished;
}

// Springs the panel's object to a local position over a few frames, moving the panel's clip
// range the other way so the clipped area stays in place; then disables itself.
public class SpringPanel : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;

	float mThreshold;

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null)
		{
			sp = go.AddComponent<SpringPanel>();
		}
		sp.target = pos;
		sp.strength = strength;
		sp.mThreshold = 0f;
		sp.enabled = true;
		return sp;
	}

	void Update()
	{
		Transform t = transform;
		Vector3 before = t.localPosition;
		if (mThreshold == 0f)
		{
			mThreshold = (target - before).magnitude * 0.005f;
		}
		// NGUI's spring: each millisecond closes strength/1000 of the remaining distance.
		float delta = Math.Min(NGUITools.UIDeltaTime(true), 1f);
		float factor = 1f - (float)Math.Pow(1.0 - 0.001 * strength, Math.Round(delta * 1000f));
		Vector3 after = before + (target - before) * factor;
		if (mThreshold >= (after - target).magnitude)
		{
			after = target;
			enabled = false;
		}
		t.localPosition = after;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null)
		{
			Vector4 cr = panel.clipRange;
			cr.x -= after.x - before.x;
			cr.y -= after.y - before.y;
			panel.clipRange = cr;
		}
	}
}

// Lays out its children in rows (Horizontal) or columns (Vertical) of cellWidth by cellHeight,
// at its Start and whenever repositionNow is set.
public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool repositionNow;
	public bool sorted;
	public bool hideInactive = true;

	bool mStarted;

	void Start()
	{
		mStarted = true;
		Reposition();
	}

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	// Before the grid has started this only asks for a layout at its first frame, as NGUI does.
	public void Reposition()
	{
		if (!mStarted)
		{
			repositionNow = true;
			return;
		}
		Transform myTrans = transform;
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < myTrans.childCount; i++)
		{
			Transform child = myTrans.GetChild(i);
			if (!hideInactive || NGUITools.GetActive(child.gameObject))
			{
				list.Add(child);
			}
		}
		if (sorted)
		{
			list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		}
		int x = 0;
		int y = 0;
		foreach (Transform t in list)
		{
			float depth = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, depth)
				: new Vector3(cellWidth * y, -cellHeight * x, depth);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				y++;
			}
		}
	}
}

// The root of a UI: its virtual height is the screen's (clamped) when automatic, else manualHeight.
public class UIRoot : MonoBehaviour
{
	static readonly List<UIRoot> mRoots = new List<UIRoot>();

	public bool automatic = true;
	public int manualHeight = 720;
	public int minimumHeight = 320;
	public int maximumHeight = 1536;

	public static List<UIRoot> list
	{
		get { return mRoots; }
	}

	public int activeHeight
	{
		get
		{
			int height = Math.Max(2, Screen.height);
			return automatic ? Mathf.Clamp(height, minimumHeight, maximumHeight) : manualHeight;
		}
	}

	void Awake()
	{
		mRoots.Add(this);
	}

	void OnDestroy()
	{
		mRoots.Remove(this);
	}
}

// NGUI's event camera, reduced to the selection and the touch records the game reads. There is
// no raycast: with a UICamera in the scene, each frame's touches are recorded, a touch counting
// as begun only until the first frame that processed it.
public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 pos;
		public GameObject current;
		public GameObject pressed;
		public bool touchBegan = true;
	}

	static readonly Dictionary<int, MouseOrTouch> mTouches = new Dictionary<int, MouseOrTouch>();
	static GameObject mSelected;

	// NGUI sets it to the object pressed last; nothing presses through UICamera here.
	public static GameObject selectedObject
	{
		get { return mSelected; }
		set { mSelected = value; }
	}

	public static MouseOrTouch GetTouch(int id)
	{
		MouseOrTouch touch;
		if (!mTouches.TryGetValue(id, out touch))
		{
			touch = new MouseOrTouch();
			mTouches.Add(id, touch);
		}
		return touch;
	}

	public static void RemoveTouch(int id)
	{
		mTouches.Remove(id);
	}

	// What NGUI's raycast decides: an object takes presses unless its collider or its button is
	// disabled.
	internal static bool IsPressable(GameObject go)
	{
		Collider col = go.collider;
		if (col != null && !col.enabled)
		{
			return false;
		}
		UIButton button = go.GetComponent<UIButton>();
		return button == null || button.isEnabled;
	}

	void Update()
	{
		foreach (Touch t in Input.touches)
		{
			MouseOrTouch touch = GetTouch(t.fingerId);
			touch.pos = t.position;
			touch.touchBegan = false;
			if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
			{
				RemoveTouch(t.fingerId);
			}
		}
	}
}

// Renders a camera into the rectangle between two corners; nothing is rendered here.
public class UIViewport : MonoBehaviour
{
	public Transform topLeft;
	public Transform bottomRight;
}
