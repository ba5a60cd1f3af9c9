/*
 * Subclass of Generic_DriverMain whose only member is a constructor calling the base.
 */
using UnityEngine;

public class DriverMain : Generic_DriverMain
{
	public DriverMain() : base()
	{
	}
}
