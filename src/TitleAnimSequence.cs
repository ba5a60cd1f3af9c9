using UnityEngine;

/// <summary>
/// Plays the title music and this object's own animation together.
/// </summary>
public class TitleAnimSequence : MonoBehaviour
{
    public AudioSource bgmSound;

	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    public void Play()
    {
        bgmSound.Play();
        // Requires an Animation component on this object.
        animation.Play();
    }
}
