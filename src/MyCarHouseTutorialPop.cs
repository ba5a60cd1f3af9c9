/*
 * Tutorial popup for the car house screen, kept as one static instance. Create loads the prefab,
 * parents it under the object tagged Popup at a fixed offset, and stores the result handler.
 * OnExit destroys the popup and then reports Done.
 */
using UnityEngine;

public class MyCarHouseTutorialPop : PopupBase {
	public static MyCarHouseTutorialPop ms_Instance = null;

	public static MyCarHouseTutorialPop Create(PopupStd.ResultHandle resultHandle)
	{
		GameObject go = Instantiate(Resources.Load("UI/Prefabs/MyCarHouseTutorialPopup")) as GameObject;
		GameObject goPopRoot = GameObject.FindGameObjectWithTag("Popup");
		
		if(goPopRoot != null)
		{
			go.transform.parent = goPopRoot.transform;
			go.transform.localPosition = new Vector3(-50.0f, 0.0f, -5.0f);
			go.transform.localRotation = Quaternion.identity;
			go.transform.localScale = new Vector3(1,1,1);
		}
		
		ms_Instance = go.GetComponent<MyCarHouseTutorialPop>();
		ms_Instance.m_ResultHandle = resultHandle;
		
		return ms_Instance;
	}

    public static void ReleaseObject()
	{
		if(ms_Instance == null) return;
		
		DestroyImmediate(ms_Instance.gameObject);
		ms_Instance = null;
	}


    public void OnExit()
    {
        ReleaseObject();
        SendResult(PopupResult.eResultType.Done);
    }


}
