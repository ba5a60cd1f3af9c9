/*
 * Popup background whose OnExit sends the configured message to eventObject when both are set,
 * then destroys itself immediately.
 */
using UnityEngine;

public class RankBackgound : MonoBehaviour 
{
	public GameObject eventObject;
	public string functionName;
	
	void Start () 
	{
	}
	
	public void OnExit()
	{
		if(eventObject != null && string.IsNullOrEmpty(functionName) == false) 
		{
			eventObject.SendMessage(functionName);
		}
		
		DestroyImmediate (this.gameObject);
	}
}
