/*
 * Item with no behavior beyond the base class.
 */
using UnityEngine;

public class ItemBumper : Item {
	
}
