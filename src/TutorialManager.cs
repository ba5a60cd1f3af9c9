/*
 * Shows each tutorial message at most once, recording a PlayerPrefs flag under the enum name. Show
 * enables the widgets and collider, sets the sprite and localized text, scales the panel up and
 * turns on Update. Update fades the audio out while sound is on and hides the panel once the UI
 * camera selects it. Hide reverses this and restores the volume.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour {
	//----------------------
	static int	MessageTypeCount	= System.Enum.GetValues(typeof(eMessageType)).Length;
	public enum eMessageType{
		PTTutorial0 = 0,
		PTTutorial1,
		PTTutorial2,
		PTTutorial3,
		PTTutorial4,
		PTTutorial5,
		PTTutorial6,
		PTTutorial7,
		PTTutorial8,
		PTTutorial9,
		PTTutorial91,
		PTTutorial92
	};

	public ButtonHelp[]	button;
	public UISprite		tutorialSprite;
	public UILabel		tutorialLabel;

	private Localization	loc;
	private UIWidget[]		widgets;

	private void Awake(){
		widgets = GetComponentsInChildren<UIWidget>();
		transform.localScale = new Vector3(0.1f, 0.1f, 1.0f);
		Hide();
	}
	private void Start () {
		enabled = false;
		loc = LocalizePool.CreateLocalizeObject();
	}
	private void Update(){
		if(CRSystem.instance.isSound == 1){
			// Moves the volume toward 0 by 1/6 per frame, reaching silence within six frames.
			AudioListener.volume = Mathf.MoveTowards(AudioListener.volume, 0, 10f/60f);
		}
		if(UICamera.selectedObject == gameObject){
			Hide();
			enabled = false;
		}
	}
	public void Hide(){
		foreach(UIWidget widget in widgets){
			widget.enabled = false;
		}
		collider.enabled = false;
		Player.instance.DisableTutorial();
		TweenScale.Begin(gameObject, 0.1f, new Vector3(0.1f, 0.1f, 1.0f));
		AudioListener.volume = CRSystem.instance.isSound;
	}
	public void Show(eMessageType type){
		// Messages already shown are ignored; the flag is set right after showing, not when the
		// panel closes.
		if(IsSucceedTutorial(type)){
			return;
		}

		foreach(UIWidget widget in widgets){
			widget.enabled = true;
		}
		collider.enabled = true;
		tutorialSprite.spriteName = type.ToString();
		tutorialLabel.text = loc.Get(type.ToString());
		// Clearing the selection means Update closes the panel only on a new selection of this
		// object.
		UICamera.selectedObject = null;
		enabled = true;
		Player.instance.EnableTutorial();
		TweenScale.Begin(gameObject, 0.1f, Vector3.one);
		audio.Play();

		SetSucceedTutorial(type, true);
	}
	private bool IsSucceedTutorial(eMessageType type){
		return (PlayerPrefs.GetInt(type.ToString(), 0) == 1);
	}
	private void SetSucceedTutorial(eMessageType type, bool val){
		PlayerPrefs.SetInt(type.ToString(), (val)?1:0);
	}
	public void SetDefault(){
		for(int i=0; i<MessageTypeCount; i++){
			SetSucceedTutorial((eMessageType)i, false);
		}
	}
}
