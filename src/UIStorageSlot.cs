using UnityEngine;

/// <summary>
/// This is a basic example of an inventory slot that displays the currently selected item's icon.
/// You don't need to show item stats if you don't want to, I'm simply providing you with the means to do so.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	public UIItemStorage storage;
	/// <summary>
	/// Index into the storage's items.
	/// </summary>
	public int slot = 0;

	protected override InvGameItem observedItem
	{
		get
		{
			return (storage != null) ? storage.GetItem(slot) : null;
		}
	}

	/// <summary>
	/// Without storage the offered item comes straight back, so nothing is swapped.
	/// </summary>
	protected override InvGameItem Replace (InvGameItem item)
	{
		return (storage != null) ? storage.Replace(slot, item) : item;
	}
}
