/*
 * Shows a single localized popup message under the object tagged Popup, keeping at most one alive
 * through a static reference. Creating a new one first releases the old one, and each popup
 * releases itself after three seconds; release sends the optional finish message and destroys the
 * object.
 */
using UnityEngine;

public class CompleteBuyMent : MonoBehaviour
{

	private static CompleteBuyMent currentObject;

	#region public Function

    public static void Create( GameObject eventReciver, string finishMethod, Vector3 pos, Color color, string key, params object[] param)
    {
		// Receiver and method are set after Create, so the release inside Create only affects an
		// earlier popup.
		CompleteBuyMent instance = Create( pos, color, key, param );
        instance.finishEventReciver = eventReciver;
        instance.finishMethod       = finishMethod;
    }
    public static CompleteBuyMent Create(Vector3 pos, Color color, string key, params object[] param)
	{
        ReleaseObject();

		GameObject uiStoryComplete = Instantiate(Resources.Load("UI/Prefabs/CompleteBuyMent")) as GameObject;

		GameObject ui = GameObject.FindGameObjectWithTag("Popup");

		if(ui != null)
		{
			uiStoryComplete.transform.parent = ui.transform;
			uiStoryComplete.transform.localPosition = pos;
			uiStoryComplete.transform.localRotation = Quaternion.identity;
			uiStoryComplete.transform.localScale = Vector3.one;
		}


		#region  uiStoryComplete init
		CompleteBuyMent instance = uiStoryComplete.GetComponent<CompleteBuyMent>();

        string str = Localization.instance.Get(key);
        // The localized text is a format string filled with param; a text of "{0} x{1}" with param
        // "Gem", 3 gives "Gem x3".
        str = string.Format(str, param);
        instance.label.text = str;
		// Starts transparent; OnFinishScale fades the label in to full alpha over 0.3 seconds.
		instance.label.alpha = 0;
		instance.sprite.color = color;
		#endregion


        currentObject = instance;
		return instance;
	}

	public static void ReleaseObject()
	{
		if(currentObject != null)
		{
            if (currentObject.finishEventReciver != null && !string.IsNullOrEmpty(currentObject.finishMethod))
            {
                currentObject.finishEventReciver.SendMessage(currentObject.finishMethod, SendMessageOptions.DontRequireReceiver);
            }

			DestroyImmediate(currentObject.gameObject);
			currentObject = null;
		}
	}
	#endregion
	float viewTime = 0; 

    private float limitTime = 3; 
	#region Mono functions
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		viewTime += Time.deltaTime;

		if (viewTime > limitTime )
		{
			// ReleaseObject acts on the static currentObject, which is this popup while it is the
			// latest one.
			ReleaseObject();

			viewTime = 0f;
		}

	}
	
	/// <summary>
	/// Raises the finish scale event.
	/// </summary>
	void OnFinishScale()
	{
		TweenAlpha.Begin(label.gameObject, 0.3f, 1);
	}
	#endregion
	
	#region FieldsCached
	public UILabel label;
	public UISlicedSprite sprite;

	public GameObject finishEventReciver;
    public string     finishMethod;
	#endregion
}
