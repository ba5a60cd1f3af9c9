/*
 * When called, shows changeRank and destroys boastContents, then clears the reference so later
 * calls do nothing.
 */
using UnityEngine;

public class ExitBoast : MonoBehaviour {

	public GameObject boastContents = null;
	public GameObject changeRank = null;

	void OnExit(){
		if(boastContents != null && changeRank != null) {
			NGUITools.SetActive(changeRank, true);
			DestroyImmediate(boastContents);
			boastContents = null;
		}
	}	
}
