// Stand-in for NGUI 2.x: the inventory types of NGUI's example (InvBaseItem, InvGameItem,
// InvDatabase, InvEquipment, UIItemSlot, UIItemStorage) as far as the game's example scripts use them.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class InvBaseItem
{
	public enum Slot
	{
		None,
		Weapon,
		Shield,
		Body,
		Shoulders,
		Bracers,
		Boots,
		Trinket,
		_LastDoNotUse,
	}

	public int id16;
	public string name;
	public string description;
	public Slot slot = Slot.None;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;
}

[Serializable]
public class InvGameItem
{
	public enum Quality
	{
		Broken,
		Cursed,
		Damaged,
		Worn,
		Sturdy,
		Polished,
		Improved,
		Crafted,
		Superior,
		Enchanted,
		Epic,
		Legendary,
		_LastDoNotUse,
	}

	[SerializeField] int mBaseItemID;
	public Quality quality = Quality.Sturdy;
	public int itemLevel = 1;

	InvBaseItem mBaseItem;

	public InvGameItem(int id, InvBaseItem bi)
	{
		mBaseItemID = id;
		mBaseItem = bi;
	}

	public int baseItemID
	{
		get { return mBaseItemID; }
	}

	public InvBaseItem baseItem
	{
		get
		{
			if (mBaseItem == null)
			{
				mBaseItem = InvDatabase.FindByID(mBaseItemID);
			}
			return mBaseItem;
		}
	}
}

// A list of base items; an item's 32-bit ID is the database ID (high 16 bits) and its id16.
public class InvDatabase : MonoBehaviour
{
	static readonly List<InvDatabase> mList = new List<InvDatabase>();

	public int databaseID;
	public List<InvBaseItem> items = new List<InvBaseItem>();

	// The enabled databases.
	public static InvDatabase[] list
	{
		get { return mList.ToArray(); }
	}

	void OnEnable()
	{
		mList.Add(this);
	}

	void OnDisable()
	{
		mList.Remove(this);
	}

	public static InvBaseItem FindByID(int id32)
	{
		int dbID = id32 >> 16;
		int id16 = id32 & 0xFFFF;
		foreach (InvDatabase db in mList)
		{
			if (db.databaseID != dbID)
			{
				continue;
			}
			foreach (InvBaseItem item in db.items)
			{
				if (item.id16 == id16)
				{
					return item;
				}
			}
		}
		return null;
	}
}

// The items worn, one a slot. (NGUI also attaches the item's model to the InvAttachmentPoint of
// the slot; that class is the game's, and nothing here draws it.)
public class InvEquipment : MonoBehaviour
{
	InvGameItem[] mItems;

	// Puts the item in the slot and returns what was there; an item of another slot comes back.
	public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
	{
		InvBaseItem baseItem = item != null ? item.baseItem : null;
		if (slot == InvBaseItem.Slot.None)
		{
			if (item != null)
			{
				Debug.LogWarning("Can't equip an item that doesn't specify an item slot");
			}
			return item;
		}
		if (baseItem != null && baseItem.slot != slot)
		{
			return item;
		}
		if (mItems == null)
		{
			mItems = new InvGameItem[(int)InvBaseItem.Slot._LastDoNotUse];
		}
		InvGameItem prev = mItems[(int)slot - 1];
		mItems[(int)slot - 1] = item;
		return prev;
	}

	// True when the item's slot was free.
	public bool Equip(InvGameItem item)
	{
		if (item == null)
		{
			return false;
		}
		InvBaseItem baseItem = item.baseItem;
		if (baseItem == null)
		{
			Debug.LogWarning("Can't resolve the item ID of " + item.baseItemID);
			return false;
		}
		return Replace(baseItem.slot, item) == null;
	}

	public InvGameItem GetItem(InvBaseItem.Slot slot)
	{
		int index = (int)slot - 1;
		if (slot != InvBaseItem.Slot.None && mItems != null && index < mItems.Length)
		{
			return mItems[index];
		}
		return null;
	}
}

// A slot showing an item; a click picks its item up, or puts the carried item in and picks up
// what was there.
public abstract class UIItemSlot : MonoBehaviour
{
	static InvGameItem mDraggedItem;

	protected abstract InvGameItem observedItem { get; }

	protected abstract InvGameItem Replace(InvGameItem item);

	void OnClick()
	{
		if (mDraggedItem != null)
		{
			OnDrop(null);
		}
		else if (observedItem != null)
		{
			mDraggedItem = Replace(null);
		}
	}

	void OnDrop(GameObject go)
	{
		InvGameItem item = Replace(mDraggedItem);
		if (item != mDraggedItem)
		{
			mDraggedItem = item;
		}
	}
}

public class UIItemStorage : MonoBehaviour
{
	public int maxItemCount = 8;

	readonly List<InvGameItem> mItems = new List<InvGameItem>();

	public List<InvGameItem> items
	{
		get
		{
			while (mItems.Count < maxItemCount)
			{
				mItems.Add(null);
			}
			return mItems;
		}
	}

	public InvGameItem GetItem(int slot)
	{
		return slot < items.Count ? mItems[slot] : null;
	}

	// Puts the item in the slot and returns what was there; past maxItemCount the item comes back.
	public InvGameItem Replace(int slot, InvGameItem item)
	{
		if (slot < maxItemCount)
		{
			InvGameItem prev = items[slot];
			mItems[slot] = item;
			return prev;
		}
		return item;
	}
}
