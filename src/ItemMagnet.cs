/*
 * Item variant that adds configurable duration and length values.
 */
using UnityEngine;

public class ItemMagnet : Item {
	
	public float	duration;
	public float	length;
}
