/*
 * Item variant that adds a configurable duration.
 */
using UnityEngine;

public class ItemBig : Item {
	
	public float	duration;
}
