/*
 * Always returns a new OSPlatform_Android, with no branch on the device. OSPlatform.instance
 * caches the result.
 */
using UnityEngine;

public class OSPlatformFactory {
public static OSPlatform CreatePlatform()
	{
		return new OSPlatform_Android();
	}
}
