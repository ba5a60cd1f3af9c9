/*
 * Shows play time as h:mm:ss, plus the frames counted in the last second and the car list size.
 */
using UnityEngine;

public class PlayTime : MonoBehaviour
{
	int fpsCount = 0;
	float oneSecond;
	int fps = 0;
	
	UILabel label;

	void Awake()
	{
		label = GetComponent<UILabel>();
	}

	void Start ()
	{
	}
	
	void Update ()
	{
        int time = (int)Player.instance.playTime;

		int sec, min, hour;
		// For example, 3725 seconds gives sec 5, min 2 and hour 1, shown as 1:02:05.
		sec = time % 60;
		time /= 60;
		min = time % 60;
		time /= 60;
		hour = time;
		
		oneSecond += Time.deltaTime;
		fpsCount ++ ;
		if(oneSecond >= 1f)
		{
			fps = fpsCount;
			fpsCount = 0;
			// Subtracting one second instead of zeroing keeps the overshoot, so the counting
			// window does not drift.
			oneSecond -= 1f;
		}

		label.text = string.Format("{0}:{1:00}:{2:00} ({3}:{4})", hour, min, sec, fps, Car.carList.Count);
	}
}
