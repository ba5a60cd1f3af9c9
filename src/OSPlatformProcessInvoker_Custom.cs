/*
 * Overrides the singleton reset only to pass the call through to the base invoker.
 */
using UnityEngine;

public class OSPlatformProcessInvoker_Custom : OSPlatformProcessInvoker
{
	public override void ResetSingletoneModule()
	{
		base.ResetSingletoneModule();
	}
}
