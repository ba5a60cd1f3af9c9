using UnityEngine;

public class Score : MonoBehaviour
{
	UILabel label;

	void Awake()
	{
		label = GetComponent<UILabel>();
	}

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
		// Rebuilds the label string every frame from the player's total score.
		label.text = Player.instance.totalScore.ToString() + "Pt.";
	}
}
