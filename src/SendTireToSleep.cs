using UnityEngine;

/// <summary>
/// Board showing which tyre-sending milestones the player has reached.
/// </summary>
public class SendTireToSleep : PopupBase
{
	/// <summary>
	/// Needs at least five entries for the milestones 5, 10, 30, 50 and 100.
	/// </summary>
	public GameObject[] TireSendOkBox;//이미지 0, 1, 2, 3, 4 5, 10, 30, 50, 100 이상 달성여부 나타낸
	public UILabel sendNumLabel;
	public MainMenu mainMenu;//갱신 시켜주려고
	
	//Static===================================================================================================
	static SendTireToSleep ms_Instance = null;
	public static SendTireToSleep Create(PopupStd.ResultHandle resultHandle)
	{
		ReleaseObject();
		
		GameObject cloneObj = GameObject.Instantiate(Resources.Load("UI/Prefabs/SendTireToSleep")) as GameObject;
		GameObject parentPopupObj = GameObject.FindGameObjectWithTag("Popup");
		if (parentPopupObj != null)	{
			cloneObj.transform.parent = parentPopupObj.transform;
			// Placed 100.5 units left of the parent's origin, unlike most popups here.
			cloneObj.transform.localPosition = new Vector3(-100.5f, 0, -5.0f);
			cloneObj.transform.localRotation = Quaternion.identity;
			cloneObj.transform.localScale = Vector3.one;
		}//end of if
		
		ms_Instance = cloneObj.GetComponent<SendTireToSleep>();
		ms_Instance.m_ResultHandle = resultHandle;
		
		return ms_Instance;
	}//end of Create() 		
	
	//Awake()------------------------------------------------------------------------------------------------
	void Awake()
	{
		CheckSendTireNum();
	}//end of Awake()
	
	//CheckSendTireNum()--------------------------------------------------------------------------------------------
	private void CheckSendTireNum()
	{
		long _sendTireNum = CRSystem.instance.dormancyTireSendCnt;
		
		// Every box is reset first, so a lower count after a refresh never leaves an old milestone
		// shown.
		for(int i = 0; i < TireSendOkBox.Length; i++)
		{
			TireSendOkBox[i].SetActive(false);
		}//end of for
		
		//타력 횟수 도달한 상태UI 갱신
		string	sendTireNumText = string.Format(Localization.instance.Get("dormancyTireSendCount"), _sendTireNum.ToString());
		sendNumLabel.text = sendTireNumText;
		
		// The checks are independent and cumulative; a count of 30 lights boxes 0, 1 and 2.
		if(_sendTireNum >= 5)//백단 에서 보내지는 타력 아이템 숫자 현황판 체크
		{
			TireSendOkBox[0].SetActive(true);
		}//end of if
		
		if(_sendTireNum >= 10)
		{
			TireSendOkBox[1].SetActive(true);
		}//end of if
		
		if(_sendTireNum >= 30)
		{
			TireSendOkBox[2].SetActive(true);
		}//end of if
		
		if(_sendTireNum >= 50)
		{
			TireSendOkBox[3].SetActive(true);
		}//end of if
		
		if(_sendTireNum >= 100)
		{
			TireSendOkBox[4].SetActive(true);
		}//end of if
	}//end of CheckSendTireNum()
	
	//Static===================================================================================================
	//ReleaseObject() ----------------------------------------------------------------------------------------
	public static void ReleaseObject()
	{
		if (ms_Instance == null)
		{
			return;
		}//end of if
		
		Object.DestroyImmediate(ms_Instance.gameObject);
		ms_Instance = null;
	}//end of ReleaseObject()		
	//========================================================================================================
	//OnExit()-----------------------------------------------------------------------------------------------
	protected void OnExit()
	{
		SendResult(PopupResult.eResultType.Done);
		ReleaseObject();
	}//end of OnExit()
}//end of class SendTireToSleep
