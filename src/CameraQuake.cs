using UnityEngine;

public class CameraQuake : MonoBehaviour 
{
	Transform mTrans;
	float elapsedTime;
	Vector3 origPos;
	bool shaking;

	void Awake () 
	{
		mTrans = transform;
	}
	
	void Start () 
	{
        enabled = false;
        shaking = false;
	}
	
	void Update ()
	{
        // Calls to Quake before Start runs would be turned off by Start.
        if (enabled == false)
            return;

		mTrans.localPosition = origPos + new Vector3 (CustomRandom.Range (-0.1f, 0.1f), CustomRandom.Range (-0.1f, 0.1f), 0.0f);

		elapsedTime += Time.deltaTime;

		// Shakes for 0.2 seconds with up to 0.1 of jitter, then snaps back to the position saved
		// when Quake was called.
		if (elapsedTime >= 0.2f)
		{
			enabled = false;
			elapsedTime = 0;
            mTrans.localPosition = origPos;
            shaking = false;
		}
	}

	public void Quake()
	{
		enabled = true;
        // Saves the position to restore. Calling this again during a shake keeps the position
        // saved when the shake began.
        if (!shaking)
        {
            origPos = mTrans.localPosition;
            shaking = true;
        }
    }
}
