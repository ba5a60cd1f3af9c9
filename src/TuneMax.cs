/*
 * Shows this object while hiding everything in unVisibleObject, and does the reverse when flag is
 * false.
 */
using UnityEngine;

public class TuneMax : MonoBehaviour {
	public GameObject[] unVisibleObject;

	void Start () {
	}

	public void Visible(bool flag)
	{
		foreach( GameObject obj in unVisibleObject)
		{
			NGUITools.SetActive(obj, !flag);			
		}
		
		NGUITools.SetActive(this.gameObject, flag);
	}
}
