using UnityEngine;

/// <summary>
/// Has no behaviour; Update is empty.
/// </summary>
public class GlobalRankingGotyaPointControl : MonoBehaviour {

    
	// Update is called once per frame
	void Update () {
	}

}
