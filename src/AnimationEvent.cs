/*
 * Hides a set of sprites on wake and reports the end of an animation started by Play, sending one
 * message to a target once the clip stops.
 */
using UnityEngine;

public class AnimationEvent : MonoBehaviour {
	
	public GameObject				eventTarget;
	public string					callFinishEvent;

	private bool					isPlay;

	public UISprite[] sprite;
	
	void Awake()
	{
		
		UnVisible();
	}
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if ( animation == null )
		{
			Debug.LogWarning("[AnimationEvent::Update]animation is null!");
			return;
		}
		
		// isPlay is set only by Play, so the message fires once per Play call, on the first frame
		// the animation is no longer playing.
		if ( animation.isPlaying == false && isPlay == true)
		{
			isPlay = false;
			
			if ( eventTarget != null )
			{
				eventTarget.SendMessage( callFinishEvent );
			}
			
		}
		
	}
	
	public void Visible()
	{

		foreach(UISprite sprite in this.sprite)
		{
			NGUITools.SetActive(sprite.gameObject, true);
		}

		Debug.Log("Visible");
	}
	
	public void UnVisible()
	{
		foreach(UISprite sprite in this.sprite)
		{
			Debug.Log("UnVisible");
			NGUITools.SetActive(sprite.gameObject, false);
		}
	}
	
	public void Play()
	{

		Debug.Log("Play");
		isPlay = true;
		animation.Play();
	}
}
