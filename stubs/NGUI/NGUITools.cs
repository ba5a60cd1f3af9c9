// Stand-in for NGUI 2.x: NGUITools, the helpers the game calls (active state and a random range).
using UnityEngine;

public static class NGUITools
{
	public static bool GetActive(GameObject go)
	{
		return go && go.activeInHierarchy;
	}

	public static void SetActiveSelf(GameObject go, bool state)
	{
		go.SetActive(state);
	}

	// NGUI 2's SetActive: activating also activates the children, all the way down, unless a
	// child is already active itself; deactivating turns off only the object.
	public static void SetActive(GameObject go, bool state)
	{
		if (state)
		{
			Activate(go.transform);
		}
		else
		{
			go.SetActive(false);
		}
	}

	public static void SetActiveChildren(GameObject go, bool state)
	{
		Transform t = go.transform;
		for (int i = 0; i < t.childCount; i++)
		{
			if (state)
			{
				Activate(t.GetChild(i));
			}
			else
			{
				t.GetChild(i).gameObject.SetActive(false);
			}
		}
	}

	// Both bounds included.
	public static int RandomRange(int min, int max)
	{
		if (min == max)
		{
			return min;
		}
		return Random.Range(min, max + 1);
	}

	static void Activate(Transform t)
	{
		t.gameObject.SetActive(true);
		for (int i = 0; i < t.childCount; i++)
		{
			if (t.GetChild(i).gameObject.activeSelf)
			{
				return;
			}
		}
		for (int i = 0; i < t.childCount; i++)
		{
			Activate(t.GetChild(i));
		}
	}

	static float mUnscaledStep = 1f / 30f;

	// The frame time the UI runs on; NGUI's UI ignores the time scale unless told otherwise. The
	// unscaled step is deltaTime / timeScale, the last one seen while the time scale is 0.
	internal static float UIDeltaTime(bool ignoreTimeScale)
	{
		if (!ignoreTimeScale)
		{
			return Time.deltaTime;
		}
		if (Time.timeScale > 0f)
		{
			mUnscaledStep = Time.deltaTime / Time.timeScale;
		}
		return mUnscaledStep;
	}
}
