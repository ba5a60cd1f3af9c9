using UnityEngine;

/// <summary>
/// This is a basic example of an inventory slot that displays the currently selected item's icon.
/// You don't need to show item stats if you don't want to, I'm simply providing you with the means to do so.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	public InvEquipment equipment;
	public InvBaseItem.Slot slot;

	/// <summary>
	/// Reads as an empty slot while no equipment is assigned.
	/// </summary>
	protected override InvGameItem observedItem
	{
		get
		{
			return (equipment != null) ? equipment.GetItem(slot) : null;
		}
	}

	/// <summary>
	/// Without equipment the offered item comes straight back, so nothing is swapped.
	/// </summary>
	protected override InvGameItem Replace (InvGameItem item)
	{
		return (equipment != null) ? equipment.Replace(slot, item) : item;
	}
}
