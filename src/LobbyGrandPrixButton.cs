/*
 * Lobby button that shows the current grand prix title and status, and opens a web page with grand
 * prix info for the signed-in game server user. SetActive(false) hides it directly.
 * SetActive(true) goes through setGrandprixState, which still hides the button when grand prix
 * content is disabled.
 */
using UnityEngine;
using System;

public class LobbyGrandPrixButton : MonoBehaviour
{
	public UILabel m_GrandPrixTitleLabel;
	public UILabel m_StatusLabel;

	void Awake()
	{
	}

	/// <summary>
	/// The title uses the localized "GrandPrixTitle" format with grandPrixName as its argument.
	/// Status mapping: Playing gives "GrandPrixIng", ReadyAnnouncementResult or AnnouncementResult
	/// gives "GrandPrixResult", and GrandPrixEnd gives "GrandPrixEnd". Any other status leaves
	/// m_StatusLabel unchanged.
	/// </summary>
	void setGrandprixState()
	{
		if( isActiveContentsGrandPrix()==false )
		{
			NNUtil.SetActive( gameObject, false);
			return;
		}

		NNUtil.SetActive( gameObject, true);		

		EventGrandPrixDataBase datebase = EventDataBase.instance.grandPrixDataBase;

		string nameFormat = Localization.instance.Get("GrandPrixTitle");
		m_GrandPrixTitleLabel.text = string.Format( nameFormat, datebase.grandPrixName);


		string strState;
		EventGrandPrixDataBase db = EventDataBase.instance.grandPrixDataBase;
		if( db.grandPrixStatus == EventGrandPrixDataBase.eGrandPrixStatus.Playing )
		{
			strState = Localization.instance.Get("GrandPrixIng");
			m_StatusLabel.text = strState;
		}
		else if( db.grandPrixStatus == EventGrandPrixDataBase.eGrandPrixStatus.ReadyAnnouncementResult
		    || db.grandPrixStatus == EventGrandPrixDataBase.eGrandPrixStatus.AnnouncementResult )
		{
			strState = Localization.instance.Get("GrandPrixResult");
			m_StatusLabel.text = strState;
		}
		else if(db.grandPrixStatus == EventGrandPrixDataBase.eGrandPrixStatus.GrandPrixEnd) 
		{
			strState = Localization.instance.Get("GrandPrixEnd");
			m_StatusLabel.text = strState;
		}
	}

	bool isActiveContentsGrandPrix()
	{
		if( ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.GrandPrix) == true)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Creates the WebView prefab from Resources and has its NoticeUrl component show a URL built
	/// from the user's gameServerUserID.
	/// </summary>
	void OnWebView()
	{
		GameObject obj = Instantiate(Resources.Load("UI/Prefabs/WebView")) as GameObject;
		int totalScore = CRSystem.instance.GetTotalScore(Player.instance.resultScore);

		NoticeUrl noticeUrl = obj.GetComponent<NoticeUrl>();

		String GPURL = Generic_HTTP.GrandPrixInfoWebView(SocialPlatformDataBase.instance.userData.gameServerUserID);
		noticeUrl.Show(GPURL, true);
	}

	public void SetActive(bool active)
	{
		if(active == false)
		{
			NGUITools.SetActive(this.gameObject, false);
		}
		else
		{
			this.setGrandprixState();			
		}
	}
}
