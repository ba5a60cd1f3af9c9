/*
 * Factory whose CreatePlatform returns a new SocialPlatform_Editor on every call.
 */
using UnityEngine;

public class SocialPlatformFactory_Editor : SocialPlatformFactory
{
	public SocialPlatformFactory_Editor()
	{
		
	}

	public override SocialPlatform CreatePlatform()
	{
		SocialPlatform platform = null;
        #pragma warning disable
		platform = new SocialPlatform_Editor();
        #pragma warning restore
		
		return platform;
	}
}
