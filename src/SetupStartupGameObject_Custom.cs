/*
 * Startup setup override that runs the base setup and adds nothing to it.
 */
using UnityEngine;

public class SetupStartupGameObject_Custom : SetupStartupGameObject
{
	public override void Setup()
	{
		base.Setup();
	}
}
