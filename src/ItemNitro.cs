/*
 * Item variant that adds a nitro speed and a duration.
 */
using UnityEngine;

public class ItemNitro : Item {
	
	public int		nitroSpeed;
	public float	duration;
}
