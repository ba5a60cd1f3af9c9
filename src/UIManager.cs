/*
 * Shows or hides every anchor in anchorList together through NGUITools.SetActive. Start disables
 * only this component, and Show and Hide still work when called.
 */
using UnityEngine;

public class UIManager : MonoBehaviour {
	public GameObject[]	anchorList;
  
	private void Start () {
		enabled = false;
	}
	public void Show(){
		foreach(GameObject anchor in anchorList){
			NGUITools.SetActive(anchor, true);
		}
	}
	public void Hide(){
		foreach(GameObject anchor in anchorList){
			NGUITools.SetActive(anchor, false);
		}
	}
}
