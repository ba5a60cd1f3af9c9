/*
 * Title screen type that takes all of its behavior from Generic_Title.
 */
using UnityEngine;

public class Title : Generic_Title
{
	public Title() : base() { }
}
