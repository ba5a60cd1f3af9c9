/*
 * Loader singleton, created on first access as a UnitySceneLoader_Custom on an object kept across
 * scene loads. LoadLevel must run as a coroutine: it calls the prepare hook, loads the scene
 * asynchronously and waits, then calls the complete hook; both hooks are empty here.
 */
using System.Collections;
using UnityEngine;

public class UnitySceneLoader : MonoBehaviour
{
	private static UnitySceneLoader ms_Instance = null;
	public static UnitySceneLoader instance	{
		get {
			if( ms_Instance == null )
            {
				GameObject go = new GameObject("UnitySceneLoader");

				DontDestroyOnLoad( go );
				ms_Instance = go.AddComponent<UnitySceneLoader_Custom>();
			}
			return ms_Instance;
		}
	}

	public IEnumerator LoadLevel(string level)
	{
		_OnPrepareLoadLevel(level);

		AsyncOperation async = Application.LoadLevelAsync(level);

		yield return async;

		Debug.Log("UnitySceneLoader.Loading complete");

        _OnCompleteLoadLevel(level);
	}

	protected virtual void _OnPrepareLoadLevel(string level)
	{
    }

    protected virtual void _OnCompleteLoadLevel(string level)
    {
    }
}
