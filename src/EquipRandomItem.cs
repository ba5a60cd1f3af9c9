using UnityEngine;

/// <summary>
/// This is an example script that will equip a random item when the object it's attached to gets clicked.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;
	
		// Only the first database in the list is used. An empty item list ignores the click.
		var database = InvDatabase.list[0].items;
		if (database.Count == 0) return;
	
		int ilvl = 12;
		int index = Random.Range(0, database.Count);
		var baseItem = database[index];
		// The list index is passed as the item ID.
		var item = new InvGameItem(index, baseItem);
		item.quality = (InvGameItem.Quality)Random.Range(0, ilvl);
		item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
		equipment.Equip(item);
	}
}
