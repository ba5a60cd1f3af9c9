/*
 * Start deactivates the object and then each child, logging activeSelf and activeInHierarchy
 * before and after each change. It then reactivates them all in the same way, so the log shows how
 * each child's state reads while its parent is inactive and active.
 */
using UnityEngine;

public class TestGameObject : MonoBehaviour {

	void Start () {
		gameObject.SetActive(false);
		Debug.Log(gameObject.activeSelf + " : " + gameObject.activeInHierarchy);
		for(int i=0; i<transform.childCount; i++){
			Debug.Log(transform.GetChild(i).gameObject.activeSelf + " : " + transform.GetChild(i).gameObject.activeInHierarchy);
			transform.GetChild(i).gameObject.SetActive(false);
			Debug.Log(transform.GetChild(i).gameObject.activeSelf + " : " + transform.GetChild(i).gameObject.activeInHierarchy);
		}

		gameObject.SetActive(true);
		Debug.Log(gameObject.activeSelf + " : " + gameObject.activeInHierarchy);
		for(int i=0; i<transform.childCount; i++){
			Debug.Log(transform.GetChild(i).gameObject.activeSelf + " : " + transform.GetChild(i).gameObject.activeInHierarchy);
			transform.GetChild(i).gameObject.SetActive(true);
			Debug.Log(transform.GetChild(i).gameObject.activeSelf + " : " + transform.GetChild(i).gameObject.activeInHierarchy);
		}
	}
	
	void Update () {
	
	}
}
