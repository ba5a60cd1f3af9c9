// Stand-in for NGUI 2.x: the buttons and the checkbox (UIButtonColor, UIButton, UIImageButton,
// UIButtonMessage, UICheckbox). They react to the OnClick/OnPress messages that a press delivers.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	// The object whose widget colour the button changes; its own object when not set.
	public GameObject tweenTarget;

	protected Color mColor = Color.white;
	protected bool mStarted;

	void Start()
	{
		if (!mStarted)
		{
			Init();
		}
	}

	// Remembers the target's colour as the normal colour.
	protected void Init()
	{
		mStarted = true;
		if (tweenTarget == null)
		{
			tweenTarget = gameObject;
		}
		UIWidget widget = tweenTarget.GetComponent<UIWidget>();
		if (widget != null)
		{
			mColor = widget.color;
		}
	}
}

public class UIButton : UIButtonColor
{
	public Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);

	// Used only when the button has no collider.
	bool mEnabled = true;

	// As in NGUI, a button is enabled when its collider is: a disabled one receives no presses.
	public bool isEnabled
	{
		get
		{
			Collider col = collider;
			return col != null ? col.enabled : mEnabled;
		}
		set
		{
			if (isEnabled == value)
			{
				return;
			}
			Collider col = collider;
			if (col != null)
			{
				col.enabled = value;
			}
			else
			{
				mEnabled = value;
			}
			UpdateColor(value, false);
		}
	}

	void OnEnable()
	{
		if (!isEnabled)
		{
			UpdateColor(false, true);
		}
	}

	// Tweens the target to its normal colour or to the disabled colour.
	public void UpdateColor(bool shouldBeEnabled, bool immediate)
	{
		if (!mStarted)
		{
			Init();
		}
		if (tweenTarget != null)
		{
			TweenColor.Begin(tweenTarget, immediate ? 0f : 0.15f, shouldBeEnabled ? mColor : disabledColor);
		}
	}
}

public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string pressedSprite;

	void OnEnable()
	{
		if (target != null && !string.IsNullOrEmpty(normalSprite))
		{
			target.spriteName = normalSprite;
		}
	}

	// The pressed sprite while held, the normal one when let go (the race's steering handles).
	void OnPress(bool pressed)
	{
		if (target != null)
		{
			target.spriteName = pressed ? pressedSprite : normalSprite;
		}
	}
}

public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
		OnDoubleClick,
	}

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;
	public bool includeChildren;

	void OnClick()
	{
		if (trigger == Trigger.OnClick)
		{
			Send();
		}
	}

	void OnPress(bool isPressed)
	{
		if (isPressed && trigger == Trigger.OnPress)
		{
			Send(true);
		}
		// The release goes to the object that was pressed, even if its collider went off meanwhile.
		else if (!isPressed && trigger == Trigger.OnRelease)
		{
			Send(false);
		}
	}

	void Send()
	{
		Send(true);
	}

	void OnDoubleClick()
	{
		if (trigger == Trigger.OnDoubleClick)
		{
			Send();
		}
	}

	// Sends functionName with this button's object as the argument, to the target (this object
	// when none is set), or to the target and all its children.
	void Send(bool mustBePressable)
	{
		if (!enabled || string.IsNullOrEmpty(functionName) || (mustBePressable && !UICamera.IsPressable(gameObject)))
		{
			return;
		}
		if (target == null)
		{
			target = gameObject;
		}
		if (includeChildren)
		{
			foreach (Transform t in target.GetComponentsInChildren<Transform>())
			{
				t.gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
}

public class UICheckbox : MonoBehaviour
{
	public delegate void OnStateChange(bool state);

	public static UICheckbox current;

	// Shown (alpha 1) while checked, hidden (alpha 0) while not.
	public UISprite checkSprite;
	public bool startsChecked = true;
	// The checkboxes under this transform form a radio group: checking one unchecks the others.
	public Transform radioButtonRoot;
	// A radio checkbox may be unchecked only when this is set.
	public bool optionCanBeNone;
	public GameObject eventReceiver;
	public string functionName = "OnActivate";
	public OnStateChange onStateChange;

	bool mChecked = true;
	bool mStarted;

	public bool isChecked
	{
		get { return mChecked; }
		set
		{
			if (radioButtonRoot == null || value || optionCanBeNone || !mStarted)
			{
				Set(value);
			}
		}
	}

	void Awake()
	{
		if (checkSprite != null)
		{
			checkSprite.alpha = startsChecked ? 1f : 0f;
		}
	}

	void Start()
	{
		if (eventReceiver == null)
		{
			eventReceiver = gameObject;
		}
		mChecked = !startsChecked;
		mStarted = true;
		Set(startsChecked);
	}

	void OnClick()
	{
		if (enabled && UICamera.IsPressable(gameObject))
		{
			isChecked = !isChecked;
		}
	}

	void Set(bool state)
	{
		if (!mStarted)
		{
			mChecked = state;
			startsChecked = state;
			if (checkSprite != null)
			{
				checkSprite.alpha = state ? 1f : 0f;
			}
			return;
		}
		if (mChecked == state)
		{
			return;
		}
		if (radioButtonRoot != null && state)
		{
			foreach (UICheckbox cb in radioButtonRoot.GetComponentsInChildren<UICheckbox>(true))
			{
				if (cb != this && cb.radioButtonRoot == radioButtonRoot)
				{
					cb.Set(false);
				}
			}
		}
		mChecked = state;
		if (checkSprite != null)
		{
			checkSprite.alpha = state ? 1f : 0f;
		}
		current = this;
		if (onStateChange != null)
		{
			onStateChange(mChecked);
		}
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
		{
			eventReceiver.SendMessage(functionName, mChecked, SendMessageOptions.DontRequireReceiver);
		}
		current = null;
	}
}
