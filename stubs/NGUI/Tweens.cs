// Stand-in for NGUI 2.x: the tweens (UITweener and TweenPosition, TweenScale, TweenAlpha,
// TweenColor). A tween moves its value from `from` to `to` over `duration` seconds of frames,
// then disables itself and calls eventReceiver.callWhenFinished.
using System;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		EaseIn,
		EaseOut,
		EaseInOut,
	}

	public enum Style
	{
		Once,
		Loop,
		PingPong,
	}

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float duration = 1f;
	// As in NGUI, UI tweens run on while the game's time scale is 0 (a paused race).
	public bool ignoreTimeScale = true;
	// Receives callWhenFinished, with this tween as argument, when a Once tween ends.
	public GameObject eventReceiver;
	public string callWhenFinished;

	float mFactor;
	// The sign is the direction: positive plays forward, negative in reverse.
	float mAmountPerDelta = 1f;

	float amountPerDelta
	{
		get
		{
			float amount = duration > 0f ? 1f / duration : 1000f;
			return mAmountPerDelta < 0f ? -amount : amount;
		}
	}

	void Update()
	{
		float delta = NGUITools.UIDeltaTime(ignoreTimeScale);
		mAmountPerDelta = amountPerDelta;
		mFactor += mAmountPerDelta * delta;
		if (style == Style.Loop)
		{
			if (mFactor > 1f)
			{
				mFactor -= (float)Math.Floor(mFactor);
			}
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f)
			{
				mFactor = 1f - (mFactor - (float)Math.Floor(mFactor));
				mAmountPerDelta = -mAmountPerDelta;
			}
			else if (mFactor < 0f)
			{
				mFactor = -mFactor;
				mFactor -= (float)Math.Floor(mFactor);
				mAmountPerDelta = -mAmountPerDelta;
			}
		}
		if (style == Style.Once && (mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			{
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
			}
			// The callback may have restarted the tween; it stays enabled then.
			if ((mFactor == 1f && mAmountPerDelta > 0f) || (mFactor == 0f && mAmountPerDelta < 0f))
			{
				enabled = false;
			}
		}
		else
		{
			Sample(mFactor, false);
		}
	}

	// Applies the value at a factor between 0 and 1, shaped by the method.
	public void Sample(float factor, bool isFinished)
	{
		float val = Mathf.Clamp01(factor);
		const float halfPi = (float)(Math.PI * 0.5);
		const float twoPi = (float)(Math.PI * 2.0);
		if (method == Method.EaseIn)
		{
			val = 1f - (float)Math.Sin(halfPi * (1f - val));
		}
		else if (method == Method.EaseOut)
		{
			val = (float)Math.Sin(halfPi * val);
		}
		else if (method == Method.EaseInOut)
		{
			val = val - (float)Math.Sin(val * twoPi) / twoPi;
		}
		OnUpdate(val, isFinished);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	// Plays forward (from `from` to `to`) or in reverse from where the tween is.
	public void Play(bool forward)
	{
		mAmountPerDelta = Math.Abs(amountPerDelta);
		if (!forward)
		{
			mAmountPerDelta = -mAmountPerDelta;
		}
		enabled = true;
	}

	// Back to the start of the current direction, and applies it.
	public void Reset()
	{
		mFactor = mAmountPerDelta < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	// The tween of type T on the object (added if absent), restarted forward, once, with no callback.
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null)
		{
			comp = go.AddComponent<T>();
		}
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mAmountPerDelta = Math.Abs(comp.mAmountPerDelta);
		comp.style = Style.Once;
		comp.eventReceiver = null;
		comp.callWhenFinished = null;
		comp.enabled = true;
		return comp;
	}

	// The widget on the object, or the first one under it.
	protected UIWidget FindWidget()
	{
		return GetComponent<UIWidget>() ?? GetComponentInChildren<UIWidget>();
	}

	// A zero duration applies the end value at once.
	protected static void FinishAtOnce(UITweener comp, float duration)
	{
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Vector3 position
	{
		get { return transform.localPosition; }
		set { transform.localPosition = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		position = from * (1f - factor) + to * factor;
	}

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = Begin<TweenPosition>(go, duration);
		comp.from = comp.position;
		comp.to = pos;
		FinishAtOnce(comp, duration);
		return comp;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public Vector3 scale
	{
		get { return transform.localScale; }
		set { transform.localScale = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		scale = from * (1f - factor) + to * factor;
	}

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = Begin<TweenScale>(go, duration);
		comp.from = comp.scale;
		comp.to = scale;
		FinishAtOnce(comp, duration);
		return comp;
	}
}

// Tweens the alpha of the widget on the object (or the first one under it).
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	public float alpha
	{
		get
		{
			UIWidget w = FindWidget();
			return w != null ? w.alpha : 1f;
		}
		set
		{
			UIWidget w = FindWidget();
			if (w != null)
			{
				w.alpha = value;
			}
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		alpha = from + (to - from) * factor;
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = Begin<TweenAlpha>(go, duration);
		comp.from = comp.alpha;
		comp.to = alpha;
		FinishAtOnce(comp, duration);
		return comp;
	}
}

// Tweens the colour of the widget on the object (or the first one under it).
public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	public Color color
	{
		get
		{
			UIWidget w = FindWidget();
			return w != null ? w.color : Color.white;
		}
		set
		{
			UIWidget w = FindWidget();
			if (w != null)
			{
				w.color = value;
			}
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		color = new Color(from.r + (to.r - from.r) * factor, from.g + (to.g - from.g) * factor,
			from.b + (to.b - from.b) * factor, from.a + (to.a - from.a) * factor);
	}

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor comp = Begin<TweenColor>(go, duration);
		comp.from = comp.color;
		comp.to = color;
		FinishAtOnce(comp, duration);
		return comp;
	}
}
