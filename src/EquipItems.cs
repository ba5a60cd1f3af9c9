using UnityEngine;

/// <summary>
/// This is an example script that will equip the listed items when the object it's attached to starts.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment eq = GetComponent<InvEquipment>();
			// Added if missing, so the script works on an object with no equipment component.
			if (eq == null) eq = gameObject.AddComponent<InvEquipment>();

			// Random.Range with ints excludes the upper bound, so quality falls from 0 to 11.
			int ilvl = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];
				InvBaseItem baseItem = InvDatabase.FindByID(id);

				if (baseItem != null)
				{
					InvGameItem item = new InvGameItem(id, baseItem);
					item.quality = (InvGameItem.Quality)Random.Range(0, ilvl);
					item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
					eq.Equip(item);
				}
				else
				{
					Debug.LogWarning("Can't resolve the item ID of " + id);
				}
			}
		}
		// Removes itself after one run, even if no item IDs were set or none resolved.
		Destroy(this);
	}
}
