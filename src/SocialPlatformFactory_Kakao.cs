/*
 * Factory whose CreatePlatform returns a new SocialPlatform_Kakao on every call.
 */
using UnityEngine;

public class SocialPlatformFactory_Kakao : SocialPlatformFactory
{
	public SocialPlatformFactory_Kakao()
	{
		
	}

	public override SocialPlatform CreatePlatform()
	{
		SocialPlatform platform = null;

		platform = new SocialPlatform_Kakao();
		
		return platform;
	}
}
