#region USING_STATEMENTS
using UnityEngine;
#endregion

/// <summary>
/// Class of Skeleton
/// </summary>
public class Fenreto : MonoBehaviour
{
	#region STATIC_VARIABLES
	private static Fenreto mInst		= null;
	#endregion

	#region STATIC_PROPERTIES
	/// <summary>
	/// Created lazily and kept across scenes, so native callbacks addressed to "Fenreto" always
	/// find this object.
	/// </summary>
	public static Fenreto instance { 
		get {
			if (mInst == null) {
				GameObject go = new GameObject("Fenreto");
				DontDestroyOnLoad(go);
				mInst = go.AddComponent<Fenreto>();
				Debug.Log ("Create Fenreto Instance");
			}
			return mInst;
		}
	}
	#endregion

	#region UNITY_EVENTS
	void Start () { 
		
	}
	#endregion

}
