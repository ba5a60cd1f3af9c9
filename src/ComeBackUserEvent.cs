using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Popup that lets a returning player pick one reward, a car or gold, and claims it from the server
/// when OK is pressed.
/// </summary>
public class ComeBackUserEvent : PopupBase
{
	[HideInInspector] public MyCarHouseMain m_MyCarRoom = null; //마이카 룸 스크립트
	public UICheckbox[] giftButton;
	public UIButton okButton;

	private eGift giftState = eGift.GTR;
	private int m_CarIndex = 0;
	/// <summary>
	/// Holds server car indices in the same order as eGift, so a gift state below gold doubles as
	/// an index into this array.
	/// </summary>
	protected int[] m_CarIndexArray = new int[3];
	
	/// <summary>
	/// Shared between the request coroutine and the waiting coroutine; recive flips to true exactly
	/// once per request, on success or failure.
	/// </summary>
	private ServerRAResult m_ServerRAResult = new ServerRAResult();
	private CRSystem.eDormancyRewardType m_eRewardType = CRSystem.eDormancyRewardType.MaxCount;	

	//---------------------------------------------------------------------------------------------------------
	public enum eGift {
		GTR = 0,
		hummer,
		choper,
		gold,
		MaxCount
	}//end of eGift

	//ServerResult
	private class ServerRAResult
	{
		protected bool m_Recive  = false;
		protected bool m_Success = false;
		
		public void Clear() { recive = false; success = false; }
		
		public bool success {
			get { return m_Success; }
			set { m_Success = value; }
		}
		
		public bool recive {
			get { return m_Recive ; }
			set { m_Recive  = value; }
		}
	}//end of class ServerRAResult
	//---------------------------------------------------------------------------------------------------------	

	//Static===================================================================================================
	static ComeBackUserEvent ms_Instance = null;
	/// <summary>
	/// Destroys any popup of this type already open before instantiating a new one, so at most one
	/// exists at a time. When no object is tagged Popup, the clone stays at the scene root with its
	/// prefab transform.
	/// </summary>
	public static ComeBackUserEvent Create(PopupStd.ResultHandle resultHandle)
	{
		// Without this release, a second Create would leave the older popup on screen with its
		// static reference lost.
		ReleaseObject();
		
		GameObject cloneObj = GameObject.Instantiate(Resources.Load("UI/Prefabs/ComeBackUserEventPop")) as GameObject;
		GameObject parentPopupObj = GameObject.FindGameObjectWithTag("Popup");
		if (parentPopupObj != null)	{
			cloneObj.transform.parent = parentPopupObj.transform;
			cloneObj.transform.localPosition = new Vector3(0, 0, -5.0f);
			cloneObj.transform.localRotation = Quaternion.identity;
			cloneObj.transform.localScale = Vector3.one;
		}//end of if
		
		ms_Instance = cloneObj.GetComponent<ComeBackUserEvent>();
		ms_Instance.m_ResultHandle = resultHandle;
		
		return ms_Instance;
	}//end of Create() 	
	
	//ReleaseObject() ----------------------------------------------------------------------------------------
	public static void ReleaseObject()
	{
		if (ms_Instance == null)
		{
			return;
		}//end of if
		
		// DestroyImmediate removes the object within this call rather than at frame end, so a
		// popup created right after does not overlap the old one.
		Object.DestroyImmediate(ms_Instance.gameObject);
		ms_Instance = null;
	}//end of ReleaseObject()		
	//========================================================================================================
	protected void Start()
	{
		GameObject myCarRoomRoot = GameObject.Find("MyCarHouseMain");
		m_MyCarRoom = myCarRoomRoot.GetComponentInChildren<MyCarHouseMain>();
		
		//돈보다 GTR이 이쁘니 우선 GTR부터 체크
		m_CarIndexArray[(int)eGift.GTR]   = 6; //GTR
		m_CarIndexArray[(int)eGift.hummer]   = 12; //Hummer 리볼루션
		m_CarIndexArray[(int)eGift.choper]   = 15; //Helicopter
		
		bool sendGoldEventFlag = true;
		int carIndex = 0;
		// Picks the first car the player does not own, in array order, as the default selection;
		// owned cars have their buttons disabled. For example, owning index 6 but not 12
		// preselects slot 1.
		for(int index = 0; index < m_CarIndexArray.Length; index++)
		{
			//인덱스탐색 ..순서대로 번호부여됨(차량):1111, 2222...방식
			int carServerIndex = m_CarIndexArray[index];
			CarDynamicData carDynamicData = CarInfoManager.instance.GetCarDataByIndex(carServerIndex);
			if(carDynamicData.isHaveCar == false)//미보유차량 우선 설정
			{
				if(sendGoldEventFlag == true)
				{
					sendGoldEventFlag = false;
					carIndex = index;
				}//end of if
			}//end of if
			else //이미 보유 사용방버튼비활성화 하지만, 언락을 알려주.
			{
				giftButton[index].enabled = false;
			}//end of else
		}//end of for
		
		//이벤트 5종 중 보유차량/골드x 기본 차량1대는 지급 상기의 이벤트 순서대로. 골드보상 미보유차량 모두 보유 유저거의없겠지
		if(sendGoldEventFlag == true)
		{
			giftButton[(int)eGift.gold].isChecked = true;
		}//end of if
		else
		{
			giftButton[carIndex].isChecked = true;
		}//end of else
	}//end of Start()
	
	//OnGTR()------------------------------------------------------------------------------------------------
	protected void OnGTR()
	{
		if(giftButton[(int)eGift.GTR].isChecked)
		{
			giftState = eGift.GTR;
		}
	}
	//OnHummer()---------------------------------------------------------------------------------------------
	protected void OnHummer()
	{
		if(giftButton[(int)eGift.hummer].isChecked)
		{
			giftState = eGift.hummer;
		}
	}	
	//OnChoper()---------------------------------------------------------------------------------------------
	protected void OnChoper()
	{
		if(giftButton[(int)eGift.choper].isChecked)
		{
			giftState = eGift.choper;
		}
	}	
	//OnGold()---------------------------------------------------------------------------------------------
	protected void OnGold()
	{
		if(giftButton[(int)eGift.gold].isChecked)
		{
			giftState = eGift.gold;
		}
	}
	
	//OnOK()-------------------------------------------------------------------------------------------------
	protected void OnOK()
	{
		// Any state not listed here, such as MaxCount, leaves the reward type at its previous
		// value.
		switch (giftState)
		{
		case eGift.GTR:
		case eGift.hummer:
		case eGift.choper:
			m_eRewardType = CRSystem.eDormancyRewardType.Car;
			// The cast relies on GTR, hummer and choper being 0, 1 and 2.
			m_CarIndex    = m_CarIndexArray[(int)giftState];
			break;
		case eGift.gold:
			m_eRewardType = CRSystem.eDormancyRewardType.Gold;
			break;
		}		
		
		StartCoroutine(ResultCoroutineProcess());
	}//end of OnOK()
	
	//ResultCoroutineProcess()-------------------------------------------------------------------------------
	private IEnumerator ResultCoroutineProcess()
	{
		Loading.Create(string.Empty);//로딩UI 활성화
		
		// Must be cleared before the request starts, or WaitServerData could return at once on a
		// flag left over from an earlier request.
		m_ServerRAResult.Clear();//서비스통신완료확인activecarIndex차량 언락업데이트
		
		// Started without being awaited; completion is detected through m_ServerRAResult polling
		// in WaitServerData.
		StartCoroutine(WaitForDormancyReward(m_eRewardType, m_CarIndex));
		yield return StartCoroutine(WaitServerData());//서비스통신완료대기		

		if(m_ServerRAResult.success == true) //서비스완료
		{
			//언락 서비스통신완료후
			HTTP_DormancyReward dormancyRewardResult = HTTP_Recv.instance.GetRecvData("HTTP_DormancyReward") as HTTP_DormancyReward;
			
			// A positive carSeq marks a car reward; gold rewards skip the local car update.
			if(dormancyRewardResult.carSeq > 0) // 차량보상
			{
				//차량정보저장
				CarDynamicData carInfo = CarInfoManager.instance.GetCarDataByIndex(m_CarIndex);
				
				// m_CarIndex is read here, so it must still hold the value set in OnOK when the
				// response arrives.
				CarInfoManager.UpdateServerData(dormancyRewardResult, carInfo);
				m_MyCarRoom.OnUpdateCarDataList(carInfo);
			}//end of if
			
			Loading.ReleaseObject();

			//완료이벤트팝업UI 닫기
			SendResult(PopupResult.eResultType.Done);
			ReleaseObject();
		}//end of if	
		else
		{
			Loading.ReleaseObject();

			SendResult(PopupResult.eResultType.Done);
			ReleaseObject();
		}	
	}//end of ResultCoroutineProcess()	
	
	//서비스통신 =======================================================================================
	//WaitForDormancyReward--------------------------------------------------------------------------------
	private IEnumerator WaitForDormancyReward(CRSystem.eDormancyRewardType _eRewardType, int _CarIndex)
	{
		Loading.Create(string.Empty);

		//필요한서비스통신 [복귀보상 요청]
		ODDormancyReward command = OANetCommand.MakeInstance<ODDormancyReward>();
		
		command.Init(_eRewardType, _CarIndex);
		yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));
		
		ResponseResult result = command.responseResult;
		command.DestroyInstance();
		
		Loading.ReleaseObject();
		if (result.isSuccess == true)
		{
			OnComplateServerDormancyReward();
		}//end of if
		else
		{
			OnFailServerDormancyReward(result.errorCode);
		}//end of else
	}//end of WaitForDormancyReward()	
	
	//OnComplateServerDormancyReward-------------------------------------------------------------------
	private void OnComplateServerDormancyReward()
	{
		m_ServerRAResult.recive = true;
		m_ServerRAResult.success = true;
	}//end of OnComplateServerDormancyReward()
	
	//OnFailServerDormancyReward-----------------------------------------------------------------------
	private void OnFailServerDormancyReward(string errorCode)
	{
		m_ServerRAResult.recive = true;
		m_ServerRAResult.success = false;

		PopUp pop = PopUp.Create(PopUp.eStyle.Done, gameObject, string.Empty, string.Empty, errorCode);
		pop.SetLabelSize(24.0f, 24.0f);
	}//end of OnFailServerDormancyReward	
	
	//WaitServerData-----------------------------------------------------------------------------------
	private IEnumerator WaitServerData()
	{
		while(true)
		{
			yield return null;
			
			if(m_ServerRAResult.recive == true)//서버응답완료
			{
				break;
			}//end of if
		}//end of while
	}//end of WaitServerData()
}//end of class ComeBackUserEvent
