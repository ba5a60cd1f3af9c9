/*
 * Runs the startup singleton setup when this component wakes.
 */
using UnityEngine;

public class StartupGameObject : MonoBehaviour 
{
	void Awake()
	{
		SetupStartupGameObject.instance.Setup();
	}
}
