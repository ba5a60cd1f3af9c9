/*
 * Landing plays its clip and sends OnLanding to the player object. Step plays the step clip only
 * once the game has started.
 */
using UnityEngine;

public class JumpLanding : MonoBehaviour
{
	public AudioClip landingClip;
	public AudioClip stepClip;
	
	public void Landing()
	{
		AudioSource.PlayClipAtPoint(landingClip, Vector3.zero);
		
		Player.instance.gameObject.SendMessage("OnLanding");
	}

	public void Step()
	{
		if(Player.instance.isGameStart == false) return;
		AudioSource.PlayClipAtPoint(stepClip, Vector3.zero);
	}
}
