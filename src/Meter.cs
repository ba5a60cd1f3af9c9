/*
 * Writes the travelled distance doubled and the total score, reusing one StringBuilder. For
 * example, distance 123.7 and score 500 show "247 : 500".
 */
using UnityEngine;
using System.Text;

public class Meter : MonoBehaviour
{
	UILabel label;
	StringBuilder mStr = new StringBuilder();
	
	void Awake()
	{
		label = GetComponent<UILabel>();
	}

	void Start ()
	{
	}
	
	void Update ()
	{
		mStr.Remove(0, mStr.Length);
		mStr.Append(((int)(Player.instance.totalMoveLength * 2)).ToString());
		mStr.Append(" : ");
		mStr.Append(Player.instance.totalScore.ToString());
		label.text = mStr.ToString();
	}
}
