/*
 * The slider eases toward current oil divided by default oil at one unit per second. While oilRate
 * lies strictly between 0 and 1, both gauges blink and a warning sound repeats.
 */
using UnityEngine;

public class OilGauge : MonoBehaviour
{
	public UIFilledSprite gauge1;
	public UISlider gauge2;
	AudioSource oilWarningSound;
	float elapsedTime;
	
	void Awake()
	{
		oilWarningSound = GetComponent<AudioSource>();
	}

	void Start ()
	{
		gauge2.sliderValue = 0;
	}
	
	void Update ()
	{
		Player player = Player.instance;
		if(player.isGameStart == false) return;
		
		float t = player.curOil / Car.defaultOil;
		gauge2.sliderValue = Mathf.MoveTowards(gauge2.sliderValue, t, Time.deltaTime);
		
		float oilRate = player.curOil * 0.1f * (player.carData.correctedOilmileage * 0.1f);

		if(oilRate > 0f && oilRate < 1f)
		{
			elapsedTime += Time.deltaTime;

			// The blink period is oilRate*2 seconds, with a floor of 0.5. For example, oilRate 0.4
			// gives 0.8 s. Alpha falls from 1 to 0 across each period, and the sound plays as the
			// period restarts.
			float delay = Mathf.Max(oilRate * 2, 0.5f);
			if(elapsedTime >= delay)
			{
				oilWarningSound.Play();
				elapsedTime = 0;
			}
			
			float alpha = 1f - (elapsedTime / delay);
			
			gauge2.foreground.GetComponent<UIWidget>().alpha = alpha;
			gauge1.alpha = alpha;
		}
		else
		{
			gauge2.foreground.GetComponent<UIWidget>().alpha = 1;
			gauge1.alpha = 1;
		}
	}
}
