using UnityEngine;

//Total 상황별관련 스프라이트 비활성화하도록.
public class SendTireEvent : Generic_SendTireEvent
{
	//선 연동
	public UICheckbox[] sendTireCheckBox;
	public UILabel scoreLabel;
	
	public enum eGiftLevel {
		giftLv_One = 0,
		giftLv_Two,
		giftLv_Three,
		giftLv_Four,
		giftLv_Five
	}
	
	//Static===================================================================================================
	static SendTireEvent ms_Instance = null;
	public static SendTireEvent Create(PopupStd.ResultHandle resultHandle)
	{
		ReleaseObject();
		
		GameObject cloneObj = GameObject.Instantiate(Resources.Load("UI/Prefabs/SendTireEventPop")) as GameObject;
		GameObject parentPopupObj = GameObject.FindGameObjectWithTag("Popup");
		if (parentPopupObj != null)	{
			cloneObj.transform.parent = parentPopupObj.transform;
			cloneObj.transform.localPosition = new Vector3(0, 0, -5.0f);
			cloneObj.transform.localRotation = Quaternion.identity;
			cloneObj.transform.localScale = Vector3.one;
		}//end of if
		
		ms_Instance = cloneObj.GetComponent<SendTireEvent>();
		ms_Instance.m_ResultHandle = resultHandle;
		
		return ms_Instance;
	}//end of Create() 	
	
	void Awake()
	{
		BuildData();
	}//end of Awake()
	
	/// <summary>
	/// Checks a number of boxes, from the first, based on dormancyScore; sendTireCheckBox needs at
	/// least five entries.
	/// </summary>
	public void BuildData()
	{
		int sleepScore = CRSystem.instance.dormancyScore;
		
		scoreLabel.text = sleepScore.ToString();

		
		//점수따라 선 활성화
		int alphaCount = 0;
		// Thresholds are strict and tested highest first. A score of 300 checks 3 boxes, 301
		// checks 4, and 50 or less checks none.
		if(sleepScore > 500)//높은 숫자 부터체크 오버 고려~
		{
			alphaCount = 5;
		}//end of if
		else if(sleepScore > 300)
		{
			alphaCount = 4;
		}//end of if		
		else if(sleepScore > 200)
		{
			alphaCount = 3;
		}//end of if		
		else if(sleepScore > 150)
		{
			alphaCount = 2;
		}//end of if
		else if(sleepScore > 50)
		{
			alphaCount = 1;
		}//end of if	

		for(int i = 0 ; i < alphaCount; ++i)
		{
			sendTireCheckBox[i].isChecked = true;
		}//end of for
	}//end of BuildData()
	
	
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
}//end of class SendTireEvent
