using UnityEngine;

/// <summary>
/// Small GameObject helpers. A null object is left alone.
/// </summary>
public class NNUtil
{
	public static void SetActive(GameObject go, bool state)
	{
		if (go == null) return;

		go.SetActive(state);
	}

	/// <summary>
	/// Makes child a child of parent. With keepWorldTransform false the child keeps its local
	/// position, rotation and scale, as GOStatic.SetParent does.
	/// </summary>
	public static void SetParent(GameObject child, GameObject parent, bool keepWorldTransform)
	{
		if (child == null || parent == null) return;

		if (keepWorldTransform)
		{
			child.transform.parent = parent.transform;
			return;
		}
		GOStatic.SetParent(child, parent);
	}
}
