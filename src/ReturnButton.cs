/*
 * Button handler that takes the lobby from its current menu back to the main rank view.
 */
using UnityEngine;

public class ReturnButton : MonoBehaviour {
	public MainMenu mainMenu;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	public void OnReturnButton()
	{
		mainMenu.VisibleMenu(mainMenu.currentMenu, CRSystem.eSelectMenu.MainRankRoot);
	}
}
