/*
 * Shows a loading indicator with a spinning, color-flickering sprite and a localized message.
 * Create removes any previous indicator through ReleaseObject, instantiates the prefab under the
 * given parent, sets its label and stores it in currentLoading, so at most one indicator made
 * through Create exists at a time.
 */
using UnityEngine;


public class Loading : MonoBehaviour {

    public static Loading currentLoading = null;

	public	enum	eCarmeaType
	{
		FadeCamera = 0,
		LobbyCamera,
		ViewCarCamera,
		ViewRankCamera,
		Count
	};

	UILabel label;
	public UISprite sprite;
	
	float rot = 0;

	void Awake () {
		label = GetComponentInChildren<UILabel>();
	}
	
	// Use this for initialization
	void Start () {

    }
	
	
	public string	CurrentLabelText {
		get {
			return label.text;
		}
	}
	
	void Update () {
		
		// Rotates in fixed steps of -15 degrees: at 360 degrees per second that is 24 steps a
		// second, and at most one step per frame however long the frame was.
		rot += -360 * Time.deltaTime;
		if (rot <= -15) {
			sprite.cachedTransform.Rotate(new Vector3(0,0,-15));
			rot += 15;
		}	

		sprite.color = new Color(CustomRandom.Range(0.5f, 1f), CustomRandom.Range(0.5f, 1f), CustomRandom.Range(0.5f, 1f));
    }                   
	
	public void Visible(bool flag) {
		NGUITools.SetActive(gameObject, flag);
	}
	
	public void SetLabel(string text, params object[] param) {
		Localization	localize = Localization.instance;

		label.text = string.Format( localize.Get(text), param);

		Debug.Log (label.text);
	}
	
	public static Loading Create(Transform parents, string text, params object[] list) {

        Loading.ReleaseObject();

		if(string.IsNullOrEmpty(text)) {
            // The default text goes through SetLabel as a localization key like any other.
            text="Now Loading";
        }

		GameObject	obj = (GameObject)Instantiate(Resources.Load("UI/Prefabs/Loading"));
		obj.transform.parent = parents;
		obj.transform.localPosition = new Vector3(0,0,-480);
        obj.transform.localScale = Vector3.one;

		Loading	loading = obj.GetComponent<Loading>();

		// The text is used as the localization key, then formatted with the caller's
		// arguments.
		loading.SetLabel(text, list);

        currentLoading = loading;

		return loading;
	}

	public static Loading Create(string text = "", params object[] list) {
        GameObject  parentObj = GameObject.FindGameObjectWithTag("Popup");

		// With no object tagged Popup, the indicator is created without a parent.
		return Create( parentObj==null ? null : parentObj.transform, text, list );
	}
	
	public static void ReleaseObject() {
		if( currentLoading == null )	return;
		
		DestroyImmediate(currentLoading.gameObject);
		currentLoading = null;
	}


}
