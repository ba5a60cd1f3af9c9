/*
 * Item variant that adds a configurable duration.
 */
using UnityEngine;

public class ItemMini : Item {
	
	public float	duration;
}
