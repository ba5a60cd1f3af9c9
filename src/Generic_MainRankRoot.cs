/*
 * Shows or hides the lobby ranking screen and switches which rank list it displays. Visible(true)
 * sets up the title, money, car viewport and present button, checks the tab that matches
 * CRSystem.instance.currentRankType, and then builds the rank list. It builds the list at once
 * from cached HTTP_GetRank data, or first fetches the list through a coroutine when a sync is
 * requested or nothing is cached. The tab callbacks write the chosen rank type back to CRSystem
 * and rebuild the list, so the next Visible(true) opens on the same tab.
 */
using UnityEngine;
using System.Collections;

public class Generic_MainRankRoot : MonoBehaviour
{	
	/// <summary>
	/// Each value is used directly as an index into tabBtn, so the checkboxes must be ordered
	/// DriveMode, HurdleMode, Total. MaxCount (3) is both the tab count and the "nothing chosen"
	/// start value in _UpdateTabButtonUI.
	/// </summary>
	public enum eTabBtn
	{	
		DriveMode = 0,
		HurdleMode,
		Total,
		
		MaxCount,
	}


	public TireBoard tireBoard;
	public ViewPortRank viewPortRank;
	public ViewPortCar viewPortCar;
	public TitleMenu titleMenu;
	public MoneyInfo moneyInfo;
	public PresentButton presentButton;
	public GameObject globalRankingButton;
	public MainMenu mainMenu;
	public UILabel TestLabel;

	// tab
	public GameObject rankTabGroup;
	public UILabel[] tabLabels;
	/// <summary>
	/// Must hold at least MaxCount (3) entries, because _UpdateTabButtonUI indexes 0 to 2 without
	/// checking.
	/// </summary>
	public UICheckbox[] tabBtn;


	void Awake()
	{
		Debug.Log ("main rank root awake()");
	}

	void Start()
	{
		Debug.Log ("main rank root Start()");
	}

	/// <summary>
	/// These two helpers turn the present button and the tab group off or on as a pair.
	/// </summary>
	private void _InitVersusCancelModeUI()
	{
		presentButton.SetVisible(false);
		TabsOnOff(false);
	}

	private void _InitDefaultModeUI()
	{
		presentButton.SetVisible(true);
		TabsOnOff(true);
	}

	/// <summary>
	/// With flag false, this object, the tire board, the rank viewport, the present buttons and the
	/// loading mark are all hidden. tireBoard.Init runs whether showing or hiding.
	/// </summary>
	public void Visible(bool flag)
	{
		NGUITools.SetActive(this.gameObject, flag);
		NGUITools.SetActive(tireBoard.gameObject, flag);
		tireBoard.Init ();
		NGUITools.SetActive(viewPortRank.gameObject, flag);
		if (flag)
		{
			titleMenu.title = "Weekend";
			titleMenu.comment = "ResetRank";
			titleMenu.clockSprite.enabled = true;
			moneyInfo.Init (false);
			visibleViewPortCar ();
			viewPortCar.Init (ViewPortCar.eUseViewPort.Lobby);
			mainMenu.VisibleOptionButton(true);
			// The rank manager must be handed over before Init, because Init calls SetPresentMode
			// on it.
			presentButton.rankManager = viewPortRank.rankManager;
			presentButton.Init();
			


			// Tabs that belong to disabled content are hidden first, then the check states are
			// synced to the current rank type.
			_InitTabButtonUI();
			_UpdateTabButtonUI();

			_InitDefaultModeUI();

			// 현재 선택된 랭킹정보가 없으면 웹에서 정보를 받아온후에 생성
			HTTP_GetRank rankData = (HTTP_GetRank)HTTP_Recv.instance.GetRecvData ("HTTP_GetRank");
			// A pending sync flag or a missing "HTTP_GetRank" entry forces a fresh download.
			// Otherwise the list is built from the data already held, and the loading mark is
			// hidden right away.
			if( CRSystem.instance.isSyncRank || rankData == null)
			{
				StartCoroutine(ReciveRankListAndCreate());
			}
			else
			{
				viewPortRank.loadingMark.Visible(false);
				viewPortRank.rankManager.CreateRank();
Debug.Log ("lss MainRankRoot.cs ");
			}
		}
		else
		{
			presentButton.SetVisible(false);
			viewPortRank.loadingMark.Visible(false);
		}
	}


	/// <summary>
	/// Shows a loading popup and waits until DispatchSync finishes with the rank-list command. On
	/// success it hides the loading mark, stores the data with CRSystem.SetRankData and builds the
	/// list. On failure it opens the reboot popup instead.
	/// </summary>
	private IEnumerator ReciveRankListAndCreate()
	{	
		Loading.Create("GameServerRecvUserInfo");

		ODGetRankListCommand ODcommand = OANetCommand.MakeInstance<ODGetRankListCommand>();
		ODcommand.Init();
		yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync( ODcommand ));			

		// The result is read before DestroyInstance, because the command object is released right
		// after.
		ResponseResult responseResult = ODcommand.responseResult;
		ODcommand.DestroyInstance();

		Loading.ReleaseObject();
		if( responseResult.isSuccess)
		{
			Loading.ReleaseObject();
			viewPortRank.loadingMark.Visible(false);

			CRSystem.instance.SetRankData();
			viewPortRank.rankManager.CreateRank();
		}
		else
		{
			RebootApplicationPopup.Create();
		}
	}


	private void _InitTabButtonUI()
	{
		// If hurdle content is off, the Hurdle and Total tabs are hidden and the Drive checkbox
		// component is disabled, so only the Drive tab is left visible.
		if (ContentsEnableController.IsEanble (ContentsEnableController.eContentsType.HurdleMode) == false) 
		{
			NGUITools.SetActive (tabBtn [(int)eTabBtn.HurdleMode].gameObject, false);
			NGUITools.SetActive (tabBtn [(int)eTabBtn.Total].gameObject, false);
			tabBtn [(int)eTabBtn.DriveMode].enabled = false;
		}
	}
	/// <summary>
	/// Any rank type other than Drive or Hurdle maps to Total. For example, with Hurdle the loop
	/// checks index 1 and unchecks indices 0 and 2.
	/// </summary>
	private void _UpdateTabButtonUI()
	{
		eTabBtn curRankTabType = eTabBtn.MaxCount;
		if (CRSystem.instance.currentRankType == CRSystem.eRankType.Drive) 
		{
			curRankTabType = eTabBtn.DriveMode;		
		}
		else if (CRSystem.instance.currentRankType == CRSystem.eRankType.Hurdle) 
		{
			curRankTabType = eTabBtn.HurdleMode;	
		}
		else
		{
			curRankTabType = eTabBtn.Total;	
		}

		for (int i = 0; i < (int)eTabBtn.MaxCount; i++) 
		{
			if ( (int)curRankTabType == i)
			{
				tabBtn [i].isChecked = true;
			} 
			else 
			{
				tabBtn [i].isChecked = false;
			}
		}

	}

	/// <summary>
	/// Each tab callback acts only when bCheck is true, so a call with false changes nothing. On
	/// true it closes the present info box through ExitInfoBoxButton after rebuilding the list.
	/// </summary>
	void OnAllScoreRankType(bool bCheck)
	{
		if (bCheck) 
		{
			CRSystem.instance.currentRankType = CRSystem.eRankType.Total;
			viewPortRank.rankManager.CreateRank();
			presentButton.ExitInfoBoxButton();
		}
	}

	public void visibleViewPortCar()
	{
		NGUITools.SetActive (viewPortCar.gameObject, true);
	}

	void OnDriveScoreRankType(bool bCheck)
	{
		if (bCheck) 
		{
			CRSystem.instance.currentRankType = CRSystem.eRankType.Drive;
			viewPortRank.rankManager.CreateRank();	
			presentButton.ExitInfoBoxButton();
		}
	}

	void OnHurdleScoreRankType(bool bCheck)
	{
		Debug.LogWarning ("OnHurdleScoreRankType : " + bCheck);
		if (bCheck) 
		{
			CRSystem.instance.currentRankType = CRSystem.eRankType.Hurdle;		
			viewPortRank.rankManager.CreateRank();
			presentButton.ExitInfoBoxButton();
		}
	}


	public void TabsOnOff(bool isTurn)
	{
		NGUITools.SetActive (rankTabGroup, isTurn);
	}
}
