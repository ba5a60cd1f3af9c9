using UnityEngine;

/// <summary>
/// PopupBase subclass with no behaviour of its own.
/// </summary>
public class Generic_SendTireEvent : PopupBase {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
