/*
 * Each frame writes the player's integer speed into up to three sprites named km plus a number.
 * numberList[0] shows the ones digit, [1] the tens, and [2] whatever remains after dividing by
 * 100; unneeded leading sprites are hidden.
 */
using UnityEngine;

public class Speed : MonoBehaviour {
	public UISprite[] numberList;

	void Start () 
	{
		ProcessNumberSprite();
	}
	
	void Update () 
	{
		ProcessNumberSprite();
	}

	private void ProcessNumberSprite()
	{
		Player player = Player.instance;
		if(player == null)
			return;

		int digit = 0;
		
		digit = (int)player.speed % 10;
		int num = (int)player.speed / 10;
		
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		sb.Append("km");
		sb.Append(digit.ToString());
		numberList[0].spriteName = sb.ToString();
		numberList[0].MakePixelPerfect();
		
		
		digit = num % 10;
		num /= 10;
		
		// The tens sprite shows when it is nonzero or when higher digits exist. For example, 105
		// gives ones 5, a visible tens 0 and km1 in [2], while 5 hides both upper sprites.
		if(digit>0 || (digit==0 && num>0))
		{
			numberList[1].alpha = 1;
			sb.Remove(0,sb.Length);
			sb.Append("km");
			sb.Append(digit.ToString());
			numberList[1].spriteName = sb.ToString();
			numberList[1].MakePixelPerfect();
		}
		else
		{
			numberList[1].alpha = 0;
			numberList[2].alpha = 0;
			return;
		}
		
		if(num == 0)
		{
			numberList[2].alpha = 0;
			return;
		}
		else
		{
			numberList[2].alpha = 1;
			sb.Remove(0,sb.Length);
			sb.Append("km");
			sb.Append(num.ToString());
			numberList[2].spriteName = sb.ToString();
			numberList[2].MakePixelPerfect();
		}
	}
}
