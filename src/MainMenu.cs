/*
 * Subclass of Generic_MainMenu whose only member is a constructor calling the base.
 */
using UnityEngine;

public class MainMenu : Generic_MainMenu
{
	public MainMenu() : base()
	{

	}
}
