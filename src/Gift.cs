/*
 * Subclass of Generic_Gift whose only member is a constructor calling the base.
 */
using UnityEngine;

public class Gift : Generic_Gift
{
	public Gift() : base()
	{
	}
}
