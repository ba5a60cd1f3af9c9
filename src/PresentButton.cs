/*
 * Runs the ranking screen's present mode. m_IsPresentInfoBoxMode decides whether the lobby buttons
 * (present, global ranking, grand prix) or the present info box are shown. Each change is passed
 * to RankManager through SetPresentMode. The "please" flow opens a RankBackground popup whose exit
 * calls OnPleaseTrophyPopupExit by SendMessage, which rebuilds the list in present mode.
 * rankManager must be assigned before Init or any handler runs.
 */
using UnityEngine;

public class PresentButton : MonoBehaviour
{
	public RankManager rankManager;
	public GameObject presentButton;
	public GameObject presentInfoBox;
	public GameObject globalRankingButton;
	public LobbyGrandPrixButton granprixBtn;

	private bool m_IsPresentInfoBoxMode;
	public UILabel presentLabel1;
	public UILabel presentLabel2;

	void Awake()
	{
		presentLabel1.text = Localization.instance.Get ("PresentMessage_1");
		presentLabel2.text = Localization.instance.Get ("PresentMessage_2");
	}

	public void Init()
	{
		m_IsPresentInfoBoxMode = false;
		rankManager.SetPresentMode(m_IsPresentInfoBoxMode);
	}

	/// <summary>
	/// In info-box mode all three buttons are hidden. Otherwise the present and global ranking
	/// buttons each follow their own content switch, and the grand prix button is asked to show,
	/// though it may still hide itself. The info box always follows the flag.
	/// </summary>
	public void UpdateVisibleUI()
	{
		if(m_IsPresentInfoBoxMode == true)
		{
			NGUITools.SetActive(globalRankingButton, false);
			NGUITools.SetActive(presentButton, false);
			granprixBtn.SetActive(false);
		}
		else
		{
			if( ContentsEnableController.IsEanble (ContentsEnableController.eContentsType.SendPresent) )
				NGUITools.SetActive(presentButton, true);
			else
				NGUITools.SetActive(presentButton, false);

			if( ContentsEnableController.IsEanble (ContentsEnableController.eContentsType.GlobalRanking) )
				NGUITools.SetActive(globalRankingButton, true);
			else
				NGUITools.SetActive(globalRankingButton, false);

			granprixBtn.SetActive(true);
		}

		NGUITools.SetActive(presentInfoBox, m_IsPresentInfoBoxMode);
	}

	/// <summary>
	/// Hiding turns off all four objects but keeps m_IsPresentInfoBoxMode, so a later
	/// SetVisible(true) restores the last mode.
	/// </summary>
	public void SetVisible(bool visible)
	{
		if(visible == true) 
		{
			UpdateVisibleUI();
		}
		else
		{
			NGUITools.SetActive(presentInfoBox, false);
			NGUITools.SetActive(globalRankingButton, false);
			NGUITools.SetActive(presentButton, false);
			granprixBtn.SetActive(false);
		}
	}

	void OnPressButton()
	{
		m_IsPresentInfoBoxMode = true;

		UpdateVisibleUI();
		rankManager.SetPresentMode(m_IsPresentInfoBoxMode);
	}

	public void ExitInfoBoxButton()
	{
		rankManager.SetPresentMode(false);

		m_IsPresentInfoBoxMode = false;		
		UpdateVisibleUI();
	}
	
	void OnPleaseButtonOk()
	{
		// The popup is parented next to this button. functionName must name
		// OnPleaseTrophyPopupExit exactly, since SendMessage looks the method up by name.
		GameObject rankBackGameObj = Instantiate(Resources.Load("UI/Prefabs/RankBackground")) as GameObject;
		if(rankBackGameObj != null)
		{
			GOStatic.SetParent(rankBackGameObj, this.transform.parent.gameObject);
			RankBackgound rankBg = rankBackGameObj.GetComponent<RankBackgound>();
			rankBg.eventObject = this.gameObject;
			rankBg.functionName = "OnPleaseTrophyPopupExit";
		}

		// The car viewport stays hidden while the popup is open and is shown again in
		// OnPleaseTrophyPopupExit.
		NGUITools.SetActive(rankManager.viewPortCar.gameObject, false);

		rankManager.SetPleaseMode();
	}

	/// <summary>
	/// Rebuilds the list and sets present mode on the manager, but leaves m_IsPresentInfoBoxMode as
	/// it was.
	/// </summary>
	public void OnPleaseTrophyPopupExit()
	{
		rankManager.CreateRank ();
		rankManager.SetPresentMode (true);
		NGUITools.SetActive(rankManager.viewPortCar.gameObject, true);
	}
}
