/*
 * Loads a resource from its "_Low" variant while low quality is set, falling back to the plain
 * path when that variant isn't found.
 */
using System;
using UnityEngine;


public class ResourceByOption {

    public static UnityEngine.Object Load(string _originPath)
    {
        UnityEngine.Object	objRealPath = Resources.Load( Name(_originPath) );

        return objRealPath ? objRealPath : Resources.Load(_originPath);
    }

	public static string Name(string _originName) 
    {
		string realName = _originName;

        // For example, "UI/Bg" becomes "UI/Bg_Low" at low quality and stays unchanged otherwise.
        if (CRSystem.instance.IsQuality(PlayOption.eQuality.Low)) {
			realName += "_Low";
        }

		return realName;
	}
}
