/*
 * Blinking title phase that, while running, switches its widgets' alpha on a 1.5-second cycle.
 */
using UnityEngine;

public class TouchTheScreen : TitlePhase 
{
    float elapsedTime = 0.0f;

	// Use this for initialization
	protected override void Start ()
	{
        base.Start();
	}
	
	// Update is called once per frame
	void Update ()
	{
        if (isRun == false)
            return;

        elapsedTime += Time.deltaTime;
        // During the first second alpha is left as it is. From 1.0 to 1.5 s the widgets are
        // hidden; then the timer resets and they show again.
        if (elapsedTime < 1.0f)
            return;

        if (elapsedTime >= 1.5f)
        {
            elapsedTime = 0.0f;
            SetAlpha(1.0f);
        }
        else
        {
            SetAlpha(0.0f);
        }
	}
}
