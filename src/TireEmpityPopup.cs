/*
 * Shows the popup offered when the player is out of tires and reports which button closed it. At
 * most one instance exists, because Create destroys any previous one before instantiating the
 * prefab. Each button handler funnels into _DoClose, which sends the chosen state to the result
 * handle and then destroys the popup.
 */
using UnityEngine;

public class TireEmpityPopup : PopupBase {
	// 既存参照対応
	public class ResultData {
		public enum eState {
			ClickExit,			
			ClickInvite,
			ClickTireCharge,
		}

		protected eState m_State;

		public eState state {
			get { return m_State; }
			set { m_State = value; }
		}
	}

    static TireEmpityPopup ms_Instance = null;
    public static TireEmpityPopup Create( PopupStd.ResultHandle resultHandle )
    {
        ReleaseObject();

        GameObject popup = Instantiate(Resources.Load("UI/Prefabs/TireEmpityPopup")) as GameObject;

        GameObject idRoot = GameObject.FindGameObjectWithTag("Popup");
        // Without an object tagged Popup, the new popup stays unparented at the scene root with
        // the prefab's transform.
        if (idRoot != null)
        {
            popup.transform.parent = idRoot.transform;
            popup.transform.localPosition = new Vector3(0.0f, 0.0f, -5.0f);
            popup.transform.localRotation = Quaternion.identity;
            popup.transform.localScale = Vector3.one;
        }

		ms_Instance = popup.GetComponent<TireEmpityPopup>();
        ms_Instance.m_ResultHandle = resultHandle;
		return ms_Instance;
    }

    public static void ReleaseObject()
    {
        if (ms_Instance == null)
            return;

        DestroyImmediate(ms_Instance.gameObject);
        ms_Instance = null;
    }

    void Awake()
    {
        
    }

    void Start ()
    {
		
	}

    /// <summary>
    /// 招待ボタンがクリックされたら
    /// </summary>
    void OnClickInvite()
    {
		_DoClose( ResultData.eState.ClickInvite );
    }

	/// <summary>
	/// タイヤチャージボタンがクリックされたら
	/// </summary>
	void OnClickTireCharge()
	{
		_DoClose( ResultData.eState.ClickTireCharge );
	}
	
	/// <summary>
    /// 終了ボタンがクリックされたら
    /// </summary>
    void OnExit()
    {
		_DoClose( ResultData.eState.ClickExit );
    }

	void _DoClose( ResultData.eState state )
	{
		ResultData result = new ResultData();
		result.state = state;
		// The result is sent before ReleaseObject runs, because DestroyImmediate removes this
		// component at once.
		SendResult(PopupResult.eResultType.Done, result);

		ReleaseObject();
	}
}
