/*
 * Shows a grand-prix entry panel and registers the current result score with the server. Init
 * hides the panel unless the grand-prix content is enabled and the event is Playing. The button
 * handler requires the event car and a result above the stored best, then offers an OK/Cancel
 * popup given the name GrandPrixRegistOk. That method starts a coroutine that sends the register
 * command, handles success or failure and always refreshes the grand-prix info.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GrandPrixAdd : MonoBehaviour 
{
	public UILabel			m_TitleLabel		= null;		
	public UILabel			m_PRMessageLable	= null;
	public UIButton			grandPrixAddButton	= null;

	/// <summary>
	/// Set when the player had no record before registering; on success it adds the
	/// first-registration reward popup.
	/// </summary>
	bool					isFirst;
	
	void	Start()
	{
		Init();
	}

	/// <summary>
	/// Shown only while the grand-prix content is enabled and the event is Playing.
	/// </summary>
	void	Init()
	{
		// Hiding first leaves the panel hidden on every early return.
		NGUITools.SetActive(gameObject, false);
		
		if(ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.GrandPrix) == false) {
			return;
		}
		
		EventGrandPrixDataBase eventData = EventDataBase.instance.grandPrixDataBase;
		if(eventData.grandPrixStatus != EventGrandPrixDataBase.eGrandPrixStatus.Playing) {
			return;
		}
		NGUITools.SetActive(gameObject, true);
		
		//버튼 초기화.
		grandPrixAddButton.isEnabled	= true;
		
        string strTitle = Localization.instance.Get("GrandPrixTitle");
		// Each localized format string receives the event name as its first argument.
		m_TitleLabel.text = string.Format(strTitle, eventData.grandPrixName);
		
        string strPRMessage				= Localization.instance.Get("GrandPrixPRMessage");
		m_PRMessageLable.text = string.Format(strPRMessage, eventData.grandPrixName);
	}
	
	void	OnGrandPrixAdd()
	{
		EventGrandPrixDataBase eventData = EventDataBase.instance.grandPrixDataBase;
		
		CarDynamicData curCarData = CarInfoManager.instance.GetCarDataByName(CRSystem.instance.carName);
		
		// With the wrong car, a Done popup names the event and the required car, and nothing is
		// sent.
		if(curCarData.index != eventData.carIndex) 
		{
			CarDynamicData eventCarData = CarInfoManager.instance.GetCarDataByIndex(eventData.carIndex);
			
			string message = Localization.instance.Get("NotEventCarUserMessage");
			string carName = Localization.instance.Get(eventCarData.carNameCode);
			PopUp pop = PopUp.Create(PopUp.eStyle.Done, gameObject, string.Empty, string.Empty, message, eventData.grandPrixName, carName);
			pop.SetLabelSize(24f,24f);
		}
		else 
		{
			if(CheckScore() == true) 
			{
				string message = Localization.instance.Get("GrandPrixMessage");
				PopUp pop = PopUp.Create(PopUp.eStyle.OkCancel, gameObject, "GrandPrixRegistOk", string.Empty, message, eventData.grandPrixName);
				pop.SetLabelSize(24f,24f);
			}
			else 
			{
				// A tie also lands here, because CheckScore needs a strictly higher score.
				PopUp pop = PopUp.Create(PopUp.eStyle.Done, gameObject, string.Empty, string.Empty, "GrandPrixNotRegist", eventData.myBestScore, Player.instance.resultScore);
				pop.SetLabelSize(24f,24f);
			}
		}
	}
	
	bool	CheckScore()
	{
		EventGrandPrixDataBase eventData = EventDataBase.instance.grandPrixDataBase;
		
		if(eventData.myBestScore < Player.instance.resultScore) {
			return true;
		}
		
		return false;
	}
	
	private void GrandPrixRegistOk()
	{
		SendGrandPrixRegist();
	}
	
	private void SendGrandPrixRegist()
	{
		EventGrandPrixDataBase eventData = EventDataBase.instance.grandPrixDataBase;
		
		if(eventData.hasMyRecord == false) {
			isFirst = true;
		}
		
		CarDynamicData carData = CarInfoManager.instance.GetCarDataByName(CRSystem.instance.carName);
		
		StartCoroutine(WaitForGrandPrixRegist(carData.index));
	}

	/// <summary>
	/// The response is read before the command is destroyed and the loading overlay is released.
	/// </summary>
	IEnumerator	WaitForGrandPrixRegist(int _index)
	{
		
		Loading.Create(string.Empty);
		
		ODGrandPrixRegistCommand command = OANetCommand.MakeInstance<ODGrandPrixRegistCommand>();
		command.Init(_index);
		
		yield return StartCoroutine( ODNetCommandDispatcher.instance.DispatchSync(command) );
		
		ResponseResult result = command.responseResult;
		
		command.DestroyInstance();
		
		Loading.ReleaseObject();
		
		if ( result.isSuccess ) 
		{
			yield return StartCoroutine( CompleteGranPrixRegistServer() );
			ShowGrandPrixScoreWebView();
		}
		else 
		{
			yield return StartCoroutine( FailGrandPrixRegistServer(result.errorCode) );
		}
		// The info is refreshed after both success and failure.
		yield return StartCoroutine( GetGrandPrixInfo() );
	}
	
	IEnumerator CompleteGranPrixRegistServer()
	{
		// Disabling the button after success stops this panel from sending the score again.
		grandPrixAddButton.isEnabled	= false;
		
		// The reward popup blocks the flow: the coroutine waits on the receiver before releasing
		// it and writing the log.
		if( isFirst == true ) 
		{
			ResponseSyncReciver responseReciver = ResponseSyncReciver.MakeInstance();
			PopUp pop = PopUp.CreateByHandle(PopUp.eStyle.Done, responseReciver.responseHandle, string.Empty, string.Empty, "GrandRegistReward");
			pop.SetLabelSize(24f, 24f);
			yield return StartCoroutine(responseReciver.WaitForRecive());
			responseReciver.DestroyInstance();
		}
		
		CarDynamicData carInfo = CarInfoManager.instance.GetCarDataByName(CRSystem.instance.carName);
		
		string camType = Player.instance.GetCameraType();
		// "S" when versusMatchNo is 0, "R" otherwise; the log's distance field is totalMoveLength
		// doubled.
		string matchSR = CRSystem.instance.versusMatchNo == 0 ? "S" : "R";
		Generic_HTTP_Log.GrandPrize(
					(int)CRSystem.instance.GetSelectDriver(), 
					carInfo.index, 
					Player.instance.coin, 
					(long)(Player.instance.totalMoveLength * 2), 
					Player.instance.maxSpeedRecord, 
					Player.instance.playTime.ToString(), 
					CRSystem.instance.myMoney, 
					Player.instance.maxSlashComboRecord, 
					Player.instance.nitroDestroyRecord, 
					Player.instance.resultScore, 
					Player.instance.itemUseList.ToString(), 
	                carInfo.userCarClassType.ToString(),
					"Y",
					0, 
					matchSR, 
					CRSystem.instance.versusMatchNo, 
					camType, 
					CRSystem.instance.myTrophy);		
	}
	
	IEnumerator FailGrandPrixRegistServer(string errorCode)
	{
		// GPX_1000 passes the best and current scores as popup arguments, while any other code is
		// shown alone. Both wait for the popup before returning.
		if (errorCode == "GPX_1000") {
			ResponseSyncReciver responseReciver = ResponseSyncReciver.MakeInstance();
			PopUp pop = PopUp.CreateByHandle(PopUp.eStyle.Done, responseReciver.responseHandle, string.Empty, string.Empty, errorCode, EventDataBase.instance.grandPrixDataBase.myBestScore, Player.instance.resultScore);
			pop.SetLabelSize(24f,24f);
			yield return StartCoroutine(responseReciver.WaitForRecive());
			responseReciver.DestroyInstance();
		} else {
			ResponseSyncReciver responseReciver = ResponseSyncReciver.MakeInstance();
			PopUp pop = PopUp.CreateByHandle(PopUp.eStyle.Done, responseReciver.responseHandle, string.Empty, string.Empty, errorCode);
			pop.SetLabelSize(24f,24f);
			yield return StartCoroutine(responseReciver.WaitForRecive());
			responseReciver.DestroyInstance();
		}
	}
	
	private void ShowGrandPrixScoreWebView()
	{
		// Opens the score page for this score and server user ID at z -100.
		GameObject obj = Instantiate( Resources.Load("UI/Prefabs/WebView") ) as GameObject;
		
		NoticeUrl local_NoticeUrl = obj.GetComponent<NoticeUrl>();
		
		string url = Generic_HTTP.GrandPrixScoreWebView(Player.instance.resultScore, SocialPlatformDataBase.instance.userData.gameServerUserID);
		
		local_NoticeUrl.Show(url, true);
		
		obj.transform.localPosition = new Vector3(0, 0, -100);
	}
	
	//그랑프리 갱신이 요청되므로, 한번씩은 정보를 갱신해주면서,. 그 스코어보드화면이 보여지기를 희망.
	IEnumerator GetGrandPrixInfo(){
		Loading.Create(string.Empty);
		
		ODGrandPrixInfoCommand command = OANetCommand.MakeInstance<ODGrandPrixInfoCommand>();
		command.Init();
		
		yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));
		
		ResponseResult result = command.responseResult;
		
		command.DestroyInstance();
		Loading.ReleaseObject();
		
		// Only a successful reply updates the local grand-prix data.
		if (result.isSuccess) 
		{
			HTTP_GrandPrixInfo grandPrixInfo = (HTTP_GrandPrixInfo)HTTP_Recv.instance.GetRecvData("HTTP_GrandPrixInfo");
			EventDataBase.instance.grandPrixDataBase.UpdateServerData(grandPrixInfo);
		}
	}
	
}
