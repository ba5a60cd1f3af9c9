/*
 * An empty MonoBehaviour with no fields or methods, so attaching it adds no behaviour.
 */
using UnityEngine;

public class GlobalRankingGotyaRoulletSetting : MonoBehaviour {

	#region MonoBehaviour

	
	#endregion


	#region private var

	#endregion


	#region public var

	#endregion
}
