/*
 * Spins the object about its own up axis at rotation degrees per second, once delayTime seconds
 * have run out; a delayTime of 2 waits two seconds.
 */
using UnityEngine;

public class RotationCar : MonoBehaviour
{
	Transform customTransform;
    public float rotation;
    public float delayTime;

	void Start () {
        customTransform = transform;
	}
	
	void Update () {
        if (delayTime > 0.0f)
        {
            delayTime -= Time.deltaTime;
        }
        else
        {
            customTransform.Rotate(Vector3.up, Time.deltaTime * rotation);
        }
	}
}
