/*
 * Fades every UIWidget under a prefab instance from one alpha value to another over a set time.
 * The static Shot and ShotLoading methods load a prefab from Resources, parent it, set the color,
 * start and end alpha and duration, and mark it started. Update then interpolates alpha each frame
 * until the fraction reaches 1, and OnFinishEffect notifies the sender through SendMessage.
 * ShotLoading also fills the tip label and records autoDestroy for that final step.
 */
using UnityEngine;

public class FadeEffect : MonoBehaviour {

	private UIWidget[] mRes = null;
	public UISprite background;
	public UILabel  mentLabel;
	private float  mFrom;
	private float  mTo;
	private float  mTime;
	private float  mElapsedTime;
	private bool   isStart = false;
	private bool   mEnded = false;
	public	bool	autoDestroy;
	public	GameObject	sender;
	public	string		functionName;

	/// <summary>
	/// Collected once on first access, so widgets added under this object later are not faded.
	/// </summary>
	private UIWidget[]	res {
		get {
			if( mRes == null ) {
				mRes = GetComponentsInChildren<UIWidget>();
			}
			return mRes;
		}
	}

	public float alpha {
		get {
			if( res == null )
				return 0;
			else
				return res[0].alpha;
		}
		set {
			if( res == null )
				return;

			foreach( UIWidget widget in res ) {
				widget.alpha = value;
			}
		}
	}

	public Color color {
		get {
			if( background == null )
				return Color.black;
			else
				return background.color;
		}
		set {
			if( background == null )
				return;
			background.color = value;
		}
	}

	public bool isEnded {
		get {
			return mEnded;
		}
	}

	void Start () {
	}

	void Update () {
		if( !isStart )
			return;
		if( isEnded )
			return;

		// Elapsed time is added after this step, so the first frame shows mFrom exactly. With
		// mTime 2 and 1 second elapsed, t is 0.5, and a fade from 1 to 0 gives alpha 0.5.
		float   t = Mathf.Clamp01( mElapsedTime / mTime );
		alpha     = Mathf.Lerp( mFrom, mTo, t );

		// Reaching 1 ends the fade once, and the isEnded check above keeps later frames from
		// calling OnFinishEffect again.
		if( Mathf.Approximately(t, 1.0f) ) {
			mEnded = true;
			OnFinishEffect();

			Debug.Log("Fade End");
		} else {
			mElapsedTime += Time.deltaTime;
		}
	}

	void OnFinishEffect() {
		// Both the notification and the autoDestroy removal need sender and functionName, so
		// without them the object stays.
		if( sender != null && !string.IsNullOrEmpty(functionName) ) {
			sender.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
			if( autoDestroy ) {
				DestroyImmediate(gameObject);
			}
		}
	}

	/// <summary>
	/// Same as the six-argument ShotLoading, then sets the message target so that the end of the
	/// fade is reported to _sender.
	/// </summary>
	public static FadeEffect ShotLoading( GameObject _parent, GameObject _sender, string _functionName, Color _col, float _from, float _to, float _time, bool _autoDestroy ) {
		FadeEffect effect = ShotLoading(_parent, _col, _from, _to, _time, _autoDestroy);
		effect.sender = _sender;
		effect.functionName = _functionName;

		return effect;
	}

	public static FadeEffect Shot( GameObject _parent, Color _col, float _from, float _to, float _time ) {
		// The five-argument form always passes autoDestroy as true.
		return Shot(_parent, _col, _from, _to, _time, true);
	}

	public static FadeEffect Shot( GameObject _parent, Color _col, float _from, float _to, float _time, bool _autoDestroy ) {
		GameObject  prefab = Resources.Load("Prefabs/FadeEffect") as GameObject;
		GameObject  obj    = Instantiate(prefab) as GameObject;

		GOStatic.SetParent(obj, _parent);
		FadeEffect
			effect = obj.GetComponent<FadeEffect>();

		effect.color          = _col;
		effect.mFrom          = _from;
		effect.mTo            = _to;
		effect.mTime          = _time;
		effect.mElapsedTime   = 0;
		effect.alpha          = effect.mFrom;
		effect.isStart        = true;

		// Here autoDestroy is a timer that removes the object _time seconds after creation; the
		// autoDestroy field used by OnFinishEffect is not set.
		if( _autoDestroy ) {
			Destroy(obj, _time);
		}
		return effect;
	}

	public static FadeEffect ShotLoading( GameObject _parent, Color _col, float _from, float _to, float _time, bool _autoDestroy ) {
		GameObject  prefab = Resources.Load("Prefabs/FadeLoading") as GameObject;
		GameObject  obj    = Instantiate(prefab) as GameObject;

		GOStatic.SetParent(obj, _parent);
		FadeEffect
			effect = obj.GetComponent<FadeEffect>();

		effect.color          = _col;
		effect.mFrom          = _from;
		effect.mTo            = _to;
		effect.mTime          = _time;
		effect.mElapsedTime   = 0;
		effect.alpha          = effect.mFrom;
		effect.isStart        = true;

		if( effect.mentLabel != null )
        {
			// A random loading tip from the server message table; when none comes back, a
			// localized fallback text is shown.
			string msg = ServerNotifyMsgDataBase.instance.GetRandomMessage(ServerNotifyMsgData.eMsgType.LoadingTip);
			if( string.IsNullOrEmpty(msg) )
				effect.mentLabel.text = Localization.instance.Get("iOS_GuestLoginTip");
			else
				effect.mentLabel.text = msg;
		}
			
		effect.autoDestroy = _autoDestroy;

		return effect;
	}
}
