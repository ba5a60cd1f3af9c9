using UnityEngine;

/// <summary>
/// Factory that always creates the FenretoS360 platform.
/// </summary>
public class SocialPlatformFactory_FenretoS360 : SocialPlatformFactory
{
	public SocialPlatformFactory_FenretoS360()
	{
		
	}

	public override SocialPlatform CreatePlatform()
	{
		SocialPlatform platform = null;

		platform = new SocialPlatform_FenretoS360();
				
		return platform;
	}
}
