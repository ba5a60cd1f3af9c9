/*
 * Shows last week's ranking over the main menu and claims its reward. Start hides three main-menu
 * objects, then PrepareProcess asks the server for the previous week's ranks. On success it loads
 * them into CRSystem, shows the rank view, builds the last-week list, then requests the reward and
 * reports the outcome in a popup. OnExit rebuilds the normal ranking, reports Done, shows the
 * hidden objects again and destroys the popup. Start and OnExit must pair on the hidden-object
 * group, which both of them use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LastWeekRankBG : PopupBase
{
	//HideObjectGroup----------------------------------------------------------------------------------------
	private class HideObjectGroup
	{	
		/// <summary>
		/// Holds the objects found by FindObject, so Visible can toggle the same set later; a name
		/// that is not found adds a null entry.
		/// </summary>
		private List<GameObject> m_ObjectArray = new List<GameObject>();
		
		public HideObjectGroup()
		{
		}
		
		public void FindObject()
		{
			//FindObject
			GameObject findObject = null;

			findObject = GameObject.Find("MainMenu");
			m_ObjectArray.Add(findObject);
			
			findObject = GameObject.Find("MainRankRoot");
			m_ObjectArray.Add(findObject);
			
			findObject = GameObject.Find("ViewPortCar_Root");
			m_ObjectArray.Add(findObject);
		}
		
		/// <summary>
		/// Called with false in Start and true in OnExit. The list is built once, so the second
		/// call reaches the same objects even though they are inactive and GameObject.Find would no
		/// longer see them.
		/// </summary>
		public void Visible(bool visible)
		{
			foreach(GameObject obj in m_ObjectArray)
			{
				NGUITools.SetActive(obj, visible);
			}//end of foreach			
		}
	}//end of class HideObjectGroup
	
	protected ViewPortRank  m_ViewPortRank  = null;
	
	protected bool                      m_ReciveServer      = false;
	
	HideObjectGroup m_HideObjGroup = new HideObjectGroup();
	
	//Static===================================================================================================
	static LastWeekRankBG ms_Instance = null;
	public static LastWeekRankBG Create(PopupStd.ResultHandle resultHandle)
	{
		ReleaseObject();
		
		GameObject cloneObj = GameObject.Instantiate(Resources.Load("UI/Prefabs/LastWeekRankBG")) as GameObject;
		// Unlike the other popups, this one is parented under MainMenuPanel, and the z of -160 is
		// relative to that panel.
		GameObject parentPopupObj = GameObject.Find("MainMenuPanel");
		if (parentPopupObj != null)	{
			cloneObj.transform.parent = parentPopupObj.transform;
			cloneObj.transform.localPosition = new Vector3(0, 0, -160); //MainMenu에서의팝업
			cloneObj.transform.localRotation = Quaternion.identity;
			cloneObj.transform.localScale = Vector3.one;
		}//end of if
		
		ms_Instance = cloneObj.GetComponent<LastWeekRankBG>();
		ms_Instance.m_ResultHandle = resultHandle;
		
		return ms_Instance;
	}//end of Create() 	
	
	//Start()------------------------------------------------------------------------------------------------
	protected void Start()
	{
		// The rank root can be inactive, which GameObject.Find cannot see, so it is reached
		// through its ViewPort parent with Transform.Find, which does search inactive children;
		// PrepareProcess activates it later.
		GameObject ViewPort = GameObject.Find("ViewPort");
		Transform tr = ViewPort.transform.Find("ViewPortRank_Root");
		m_ViewPortRank = tr.GetComponent<ViewPortRank>();
		
		// FindObject must run before Visible(false), because once hidden these objects could not
		// be found by name.
		m_HideObjGroup.FindObject();
		m_HideObjGroup.Visible(false);
		
		StartCoroutine(PrepareProcess());
	}//end of Start()
	
	//PrepareProcess()---------------------------------------------------------------------------------------
	private IEnumerator PrepareProcess()
	{
		// The loop runs at most once. It exists so that break can end the sequence early when the
		// rank request fails, which skips the reward claim; the popup then stays open with the
		// menu hidden until OnExit.
		while(true)
		{
			Debug.Log("LastWeek Debuging  : ");
			//지난주 랭킹 온 세팅
			ResponseResult stepResult = new ResponseResult();
			// The request coroutine fills in stepResult, since a coroutine cannot return a value
			// to its caller.
			yield return StartCoroutine(ReqeustPrevWeekRank(stepResult));
			if(stepResult.isSuccess == false)
			{
				break;
			}//end of if		

			CRSystem.instance.SetPrevRankData();
			NGUITools.SetActive(m_ViewPortRank.gameObject, true);
			m_ViewPortRank.rankManager.CreateLastWeekRank();			

			//Result
			yield return StartCoroutine(ReciveLastWeekReward());
			break;
		}//end of while
	}//end of PrepareProcess()		


	//_CreateTestLastWeekData()------------------------------------------------------------------------------
	private void _CreateTestLastWeekData()
	{
		CRSystem.instance.MakeEditorModePrevRankDataList();
	}//end of _CreateTestLastWeekData()
	
	///네트워크 ==========================================================================================
	//(-) 지난주 랭킹 조회
	//ReqeustPrevWeekRank-------------------------------------------------------------------------------
	private IEnumerator ReqeustPrevWeekRank(ResponseResult stepResult)
	{
		Loading.Create(string.Empty);
		
		ODGetPrevWeekRankListCommand command = OANetCommand.MakeInstance<ODGetPrevWeekRankListCommand>();
		command.Init();
		
		// Waiting on DispatchSync means the result is read only after the response arrives; the
		// command is destroyed once its result has been copied out.
		yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));
		
		ResponseResult result = command.responseResult;
		command.DestroyInstance();
		
		Loading.ReleaseObject();
		if (result.isSuccess == true)
		{
			stepResult.InitSuccess();
		}// end of if
		else
		{
			stepResult.InitFail(result.errorCode);
			// The error popup has no owner object and shows the server's error code, and the
			// failed stepResult makes the caller stop.
			PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, result.errorCode);
		}// end of else
	}//end of ReqeustPrevWeekRank()	
	
	//(-) 지난주 보상수령
	//ReciveLastWeekReward-------------------------------------------------------------------------------------
	private IEnumerator ReciveLastWeekReward()
	{
		Loading.Create(string.Empty);
		
		ODGetPrevWeekRankRewardCommand command = OANetCommand.MakeInstance<ODGetPrevWeekRankRewardCommand>();
		command.Init();
		
		yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));
		
		ResponseResult result = command.responseResult;
		command.DestroyInstance();	
		
		Loading.ReleaseObject();		
		if(result.isSuccess == true)//서버 수령
		{
			// After a successful claim, the reward payload is read from HTTP_Recv under its type
			// name.
			HTTP_GetPrevRankReward reward = (HTTP_GetPrevRankReward)HTTP_Recv.instance.GetRecvData("HTTP_GetPrevRankReward");
			// Ranks 0, 1 and 2 get the reward message; rank 3 or a negative rank shows nothing.
			if(0 <= reward.rank && reward.rank < 3) 	//지난주일 1~3위 보상 줌.
			{
				PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "rewardMent");
			}//end of if
		}//end of if
		else if(result.errorCode == "SVC_8012")
		{
			//이미수령 대답.
			PopUp pop = PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "PrevWeekAlreadyReward");
			pop.SetLabelSize(24.0f, 24.0f);
		}//end of else if
		else if(result.errorCode == "SVC_8013")
		{
			//보상받을 없어 대답.
			PopUp pop = PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "NotRewardUser");
			pop.SetLabelSize(24.0f, 24.0f);
		}//end of else if
		else
		{
			// Any other error code is passed straight through as the popup's message.
			PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, result.errorCode);
		}//end of else
	}//end of ReciveLastWeekReward()
	//=============================================================================================================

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
	public void OnExit()
	{
		// The rank manager is rebuilt with the regular ranking, because PrepareProcess filled it
		// with last week's entries.
		m_ViewPortRank.rankManager.CreateRank();
		SendResult(PopupResult.eResultType.Done);
		
		// This re-shows the objects hidden in Start; without it the main menu would stay hidden
		// after the popup closes.
		m_HideObjGroup.Visible(true);
		ReleaseObject();
	}//end of OnExit()
}//end of class LastWeekRankBG
