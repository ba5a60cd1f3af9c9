/*
 * Enumerations shared by the billing code: which platform the factory builds, and the error codes
 * carried by failed results.
 */
using UnityEngine;

public class BillingPlatformDefines 
{
	public enum eBillingPlatform
	{
		IAP = 0,
		Kakao,
		FenretoS360,
		EditorMode,
		CustomMode,

		MaxCount,
	}

	public enum eResponseError
	{
		BilingPlatform_ER_0000 = 0,
		BilingPlatform_ER_1000,
		BilingPlatform_ER_1001,
		BilingPlatform_ER_1002,
		BilingPlatform_ER_1003,
		BilingPlatform_ER_1004,
		BilingPlatform_ER_1005,
		BilingPlatform_ER_2000,

		MaxCount,
	}
}
