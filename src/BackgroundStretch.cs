using UnityEngine;

public class BackgroundStretch : MonoBehaviour {
	private UIWidget	widget;
	private UIRoot		root;
	
	// Use this for initialization
	void Awake ()
	{
		widget	= gameObject.GetComponent<UIWidget>();
		root	= gameObject.transform.root.GetComponent<UIRoot>();
	}
	
	// Use this for initialization
	void Start () {
		
		// Width is fixed at 1280 and height follows the root's manualHeight. Needs a UIWidget here
		// and a UIRoot on the scene root.
		this.widget.cachedTransform.localScale = new Vector3(1280, root.manualHeight, 1);
		
	}
}
