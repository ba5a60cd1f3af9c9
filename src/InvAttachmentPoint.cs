/*
 * Keeps at most one instance of a prefab parented under this object, with zero local position and
 * rotation and unit scale, and replaces it only when a different prefab is passed.
 */
using UnityEngine;

/// <summary>
/// An example of attachment points is attaching different items to character's hands.
/// </summary>

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	public InvBaseItem.Slot slot;

	GameObject mPrefab;
	GameObject mChild;

	public GameObject Attach (GameObject prefab)
	{
		// Passing the current prefab again returns the existing child without instantiating
		// anything; passing null destroys the current child.
		if (mPrefab != prefab)
		{
			mPrefab = prefab;

			if (mChild != null) Destroy(mChild);

			if (mPrefab != null)
			{
				Transform t = transform;
				mChild = GameObject.Instantiate(mPrefab, t.position, t.rotation) as GameObject;
				Transform ct = mChild.transform;
				ct.parent = t;
				ct.localPosition = Vector3.zero;
				ct.localRotation = Quaternion.identity;
				ct.localScale = Vector3.one;
			}
		}
		return mChild;
	}
}
