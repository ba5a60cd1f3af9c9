/*
 * Alert object that hides itself on Awake and is shown only through Visible.
 */
using UnityEngine;

public class TuningAlert : MonoBehaviour {

	void Awake () 
	{
		Visible (false);
	}

	public void Visible(bool flag)
	{
		NGUITools.SetActive(this.gameObject, flag);
	}
}
