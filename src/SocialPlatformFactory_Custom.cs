/*
 * Makes the social layer create the custom editor social platform.
 */
using UnityEngine;

public class SocialPlatformFactory_Custom : SocialPlatformFactory
{
    public override SocialPlatform CreatePlatform() { return new SocialPlatform_Editor_Custom(); }
}
