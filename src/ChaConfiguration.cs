/*
 * Holds build settings on a prefab-loaded component and exposes them through a lazily created
 * singleton; read-only properties choose the CDN address by the test flag and the edit-mode login
 * ID by index.
 */
using UnityEngine;


public class ChaConfiguration : MonoBehaviour
{
	public bool m_IsTestVersion = false;

	public string m_CDNReleaseURL = string.Empty;
	public string m_CDNTestURL = string.Empty;

	public int m_EditModeLoginIndex = 0;

	public bool m_IsUsingAssetBundle = true;

	public string[] m_EditModeLoginIDArray = new string[10];

    #region singleton abstract implementation

    private static ChaConfiguration ms_Instance = null;

    public static ChaConfiguration instance
    {
        get 
        {
            if (ms_Instance == null)
            {
                // On first access a copy of the System/ChaConfiguration prefab is created and kept
                // across scene loads, so every later read returns that same component.
                GameObject instance = GameObject.Instantiate( Resources.Load( "System/ChaConfiguration" ) ) as GameObject;
                GameObject.DontDestroyOnLoad( instance );
                ms_Instance = instance.GetComponent< ChaConfiguration >();
            }

            return ms_Instance;
        }
    }

	#endregion

	#region load properties

	public string cdnReleaseURL
	{
		get
		{
			return m_CDNReleaseURL;
		}
	}

	public string cdnTestURL
	{
		get
		{
			return m_CDNTestURL;
		}
	}

	public bool isTestVersion
	{
		get
		{
			return m_IsTestVersion;
		}
	}

	public string currentVersionCDNURL
	{
		get
		{
			if (m_IsTestVersion)
			{
				return this.cdnTestURL;
			}

			return this.cdnReleaseURL;
		}
	}

	public string editModeLoginID
	{
		get
		{
			// m_EditModeLoginIndex must lie within the array bounds, 0 to 9 with the default
			// ten-slot array, or the indexer throws.
			return m_EditModeLoginIDArray[m_EditModeLoginIndex];
		}
	}

	public bool isUsingAssetBundle
	{
		get
		{
			return m_IsUsingAssetBundle;
		}
	}

	#endregion
}
