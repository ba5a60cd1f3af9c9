/*
 * Item subclass for the shadow pickup that adds only a public duration value.
 */
using UnityEngine;

public class ItemShadow : Item
{
	public float duration = 0f;
}
