/*
 * Each frame shows the player's slash combo count in the attached UILabel, or 0 while no Player
 * instance exists.
 */
using UnityEngine;

public class SlashCombo : MonoBehaviour {
	//------------------------------------------------------------------
	private UILabel label;

	private void Awake(){
		label = GetComponent<UILabel>();
	}

	private void Update () {
		Player player = Player.instance;
		if(player == null){
			label.text = "0";
			return;
		}
		label.text = player.slashCombo.ToString();
	}
}
