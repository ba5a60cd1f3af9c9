/*
 * Popup that shows a car's equipped-skill panel and inventory-skill panel. Create instantiates the
 * prefab under the object tagged "Popup", stores it as the single static instance and passes the
 * car data to both panels. ReleaseObject resets both panels so they drop their event
 * subscriptions, then destroys the popup. OnExit does that release and then reports Done through
 * the result handle.
 */
using UnityEngine;


public class XClassPop : PopupBase
{
	protected CarDynamicData m_CarDynamicData;

	public UICarEquipSkill			m_UIEquipSkill;
	public UICarInventorySkill		m_UICarInventorySkill;
		
	static XClassPop ms_Instance = null;
	public static XClassPop instance
	{
		get
		{
			return ms_Instance;
		}
	}

	public static XClassPop Create(CarDynamicData carDynamicData,PopupStd.ResultHandle resultHandle)
	{
		// If no object is tagged "Popup", the popup stays at the root of the scene with its prefab
		// transform.
		GameObject		obj		= Instantiate(Resources.Load("UI/XClassPopup"))as GameObject;
		GameObject		parent	= GameObject.FindGameObjectWithTag("Popup");
		
		if (parent != null)
		{
			obj.transform.parent			= parent.transform;
			obj.transform.localPosition		= new Vector3(0.0f, 0.0f, -5.0f);
			obj.transform.localRotation		= Quaternion.identity;
			obj.transform.localScale		= Vector3.one;
		}
		
		// A later Create overwrites ms_Instance without releasing the earlier popup.
		ms_Instance						= obj.GetComponent<XClassPop>();
		ms_Instance.m_ResultHandle		= resultHandle;
		
		ms_Instance.Init(carDynamicData);
		return ms_Instance;
	}
	
	
	public static void ReleaseObject()
	{
		if (ms_Instance == null)
		{
			return;
		}

		// The panels are reset before the destroy so that their network event handlers are
		// removed.
		ms_Instance.m_UIEquipSkill.Reset ();
		ms_Instance.m_UICarInventorySkill.Reset ();

		DestroyImmediate(instance.gameObject);
		ms_Instance			= null;
	}
	
	
	void Init(CarDynamicData carDynamicData)
	{
		m_CarDynamicData = carDynamicData;

		m_UIEquipSkill.Init (m_CarDynamicData);
		m_UICarInventorySkill.Init (m_CarDynamicData);
	}

	void OnExit()
	{
		// The instance is released before the result is sent, so ms_Instance is already null when
		// the handler runs.
		ReleaseObject();
		SendResult(PopupResult.eResultType.Done, null);
	}
}
