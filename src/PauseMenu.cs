/*
 * Forwards pause and continue presses to the player object through SendMessage. For guest logins
 * the pause handler first deactivates every object in hiddenButton.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour
{
	public GameObject[] hiddenButton;

	void OnPressedPauseButton(GameObject sender)
	{
		if (CRSystem.instance.isGuestLogin)
		{
			for (int i = 0; i < hiddenButton.Length; i++)
			{
				NGUITools.SetActive(hiddenButton[i], false);
			}
		}
		Player.instance.gameObject.SendMessage("PressedPauseButton");
	}

	void OnPressedContinuePlayButton(GameObject sender)
	{
		Player.instance.gameObject.SendMessage("PressedContinuePlayButton");
	}
}
