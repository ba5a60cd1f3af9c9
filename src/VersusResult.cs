/*
 * Drives the versus-mode result screen. Init(status) hides every button and label, then fills the
 * two VersusUserInfo panels and shows only the controls for one of four stages, taking account and
 * match numbers from CRSystem. In the two result stages CheckResult decides the winner. On a loss
 * the versus reward is requested at once; on a win the Reward button sends that request.
 * CompleteVersusRewardServer then releases the loading indicator and, for a win, opens the
 * VersusReward popup and destroys this screen. When enabled, Update destroys the screen after
 * three seconds and sends a finish message to the caller.
 */
using UnityEngine;

public class VersusResult : MonoBehaviour {

	/// <summary>
	/// Values are used as indexes into the label array, so its inspector order must be Ment at 0
	/// and GoldAmt at 1.
	/// </summary>
	public enum eLabel
	{
		Ment,
		GoldAmt
	}
	
	/// <summary>
	/// Values are used as indexes into the button array, so its elements must be assigned in
	/// exactly this order.
	/// </summary>
	public enum eButtonType
	{
		Ok,
		Reward,
		ApplyVersus,
		Rank,
		Ready,
		Store
	}

	public enum eStatus
	{
		Intro,
		ApplyVersus,		
		ViewResult,
		PlayResult
	}

	
	
	public	UILabel			versusLabel;
	public 	VersusUserInfo	myInfo;
	public	VersusUserInfo  otherInfo;
	
	public	UIButton[]		button;
	public	UILabel[]		label;
	
	/// <summary>
	/// Winner flag set in Init by CheckResult and read later by CompleteVersusRewardServer to
	/// choose between the reward popup and a plain money update.
	/// </summary>
	private bool			playResult;
	public	eStatus			versusStatus;

	public	AudioSource		matchingSound;
	
	void Start ()
	{
	
	}
	
	/// <summary>
	/// Seconds counted while auto-destroy is on; it is reset only when the finish message is sent.
	/// </summary>
	float showTime = 0;
	
	void Update ()
	{
		if( _autoDestroy )
		{
			// After more than 3 seconds the message is sent and the object destroyed, but only if
			// a receiver and method name were given; otherwise the timer just keeps counting.
			if( showTime > 3.0f )
			{
				if( eventReciver != null && false == string.IsNullOrEmpty(functionName) )
				{
					showTime = 0;
					// DontRequireReceiver means a receiver without that method raises no error.
					eventReciver.SendMessage(functionName,SendMessageOptions.DontRequireReceiver);

					GameObject.DestroyImmediate(gameObject);
				}
			}
			showTime += Time.deltaTime;
		}
	}

	private bool 			_autoDestroy = false;
	private GameObject 		eventReciver = null;	
	private string			functionName	= string.Empty;
	
	/// <summary>
	/// The stage setup runs first; the callback target and the autoDestroy flag that starts the
	/// Update timer are stored afterwards.
	/// </summary>
	public void Init (eStatus status, GameObject sender, string finishMethod, bool autoDestroy)
	{	
		Init( status );
		
		eventReciver 	= sender;
		functionName	= finishMethod;
		_autoDestroy	= autoDestroy;
	}
	
	/// <summary>
	/// Every entry of both arrays must be assigned; each stage then re-enables only the controls it
	/// needs.
	/// </summary>
	private void UnVisibleAll ()
	{
		foreach (UIButton b in button)
		{
			NGUITools.SetActive(b.gameObject, false);
		}	
		
		foreach (UILabel l in label)
		{
			NGUITools.SetActive(l.gameObject, false);
		}
	}
	
	public void Init (eStatus status)
	{
		// Stored first because OnOk, OnReward and CompleteVersusRewardServer all branch on it.
		versusStatus = status;
		
		UnVisibleAll ();
				
		// versusUser may be null here. ApplyVersus and PlayResult read versusUser.userId only
		// after a null check.
		CRSystem.RankData versusUser = CRSystem.instance.GetRankInfo (CRSystem.instance.currentRankType, CRSystem.instance.versusAccountSeq);
		if (versusUser == null)
		{
			Debug.Log ("versusUser is NULL!");
		}
		
		CRSystem.VersusData vd = null;
		
		switch (status)
		{				
			case eStatus.Intro :				
				// The My panel ignores the account number and always shows the player's own Total
				// rank entry.
				myInfo.Init (VersusUserInfo.eType.My, CRSystem.instance.versusAccountSeq);
				otherInfo.Init (VersusUserInfo.eType.Other, CRSystem.instance.versusAccountSeq);
				
				matchingSound.Play ();
				
				NGUITools.SetActive (label[(int)eLabel.Ment].gameObject, true);
				label[(int)eLabel.Ment].text = Localization.instance.Get("VersusIntro");
				break;
			
			case eStatus.ApplyVersus:
				myInfo.Init (VersusUserInfo.eType.My, CRSystem.instance.versusAccountSeq);
				otherInfo.Init (VersusUserInfo.eType.Other, CRSystem.instance.versusAccountSeq);
				
				// The Apply button shows only when an opponent was found and CheckSendMessageKakao
				// finds no stored date for that id that is younger than 7 days.
				if (versusUser != null && CheckSendMessageKakao (versusUser.userId) == false)
					NGUITools.SetActive (button[(int)eButtonType.ApplyVersus].gameObject, true);
				else
					NGUITools.SetActive (button[(int)eButtonType.ApplyVersus].gameObject, false);												
				NGUITools.SetActive (button[(int)eButtonType.Rank].gameObject, true);
				NGUITools.SetActive (button[(int)eButtonType.Store].gameObject, true);
				NGUITools.SetActive (button[(int)eButtonType.Ready].gameObject, true);
				
				NGUITools.SetActive (label[(int)eLabel.GoldAmt].gameObject, true);
				// This stage decides no winner; it shows the player's money and the score of the
				// player's last run.
				label[(int)eLabel.GoldAmt].text = CRSystem.instance.myMoney.ToString ();					
				
				myInfo.VisibleScore (true, Player.instance.resultScore);				
				break;
			
			case eStatus.ViewResult :
				myInfo.Init (VersusUserInfo.eType.My, CRSystem.instance.resultAccountSeq);
				otherInfo.Init (VersusUserInfo.eType.Other, CRSystem.instance.resultAccountSeq);
				
				// The stored match is looked up by resultMatchNo; if it is missing, only the two
				// panels are shown.
				vd = CRSystem.instance.GetMatchVersusData (CRSystem.instance.resultMatchNo);
				
				if (vd != null)
				{
					playResult = CheckResult (vd);
					
					myInfo.Result (playResult);
					// The opponent gets the opposite flag, so a full tie, which CheckResult scores
					// as false, shows the player as defeated and the opponent as victorious.
					otherInfo.Result (playResult == false);

					myInfo.VisibleScore (true, (int)vd.score);
					otherInfo.VisibleScore (true, (int)vd.versusScore);
					
					myInfo.VisibleGold (true, (int)vd.gold);
					otherInfo.VisibleGold (true, (int)vd.versusGold);

					NGUITools.SetActive(label[(int)eLabel.Ment].gameObject, true);
					if (playResult == true)
					{
						label[(int)eLabel.Ment].text = Localization.instance.Get("VersusIntro");
						NGUITools.SetActive (button[(int)eButtonType.Reward].gameObject, true);
						// Writing "Empty" under the opponent's id makes CheckSendMessageKakao
						// treat that user as not recently messaged.
						PlayerPrefs.SetString (vd.rankData.userId.ToString (), "Empty");
					}
					else
					{							
						label[(int)eLabel.Ment].text = Localization.instance.Get("VersusLose");
						NGUITools.SetActive (button[(int)eButtonType.Ok].gameObject, true);
						
                        // On a loss the reward request is sent at once behind a loading indicator;
                        // a win waits for the Reward button instead.
                        Loading.Create(string.Empty);										
						Generic_HTTP.VersusReward (gameObject, HTTP_Recv.instance.WaitForVersusReward, vd.gameMode, CRSystem.instance.resultMatchNo, CRSystem.instance.resultAccountSeq);
						
						CRSystem.RankData rank = CRSystem.instance.GetRankInfo (CRSystem.instance.playLevel, CRSystem.instance.resultAccountSeq);
						if (rank != null)
						{
							// Logs a lost-gold entry with amount 0, and only if a rank entry
							// exists for playLevel.
							Generic_HTTP_Log.MatchLoseGold (0L, rank.userId, CRSystem.instance.resultMatchNo);
						}						
				
						PlayerPrefs.SetString (vd.rankData.userId.ToString (), "Empty");
					}
				}	
				break;
			
			case eStatus.PlayResult :
				myInfo.Init (VersusUserInfo.eType.My, CRSystem.instance.versusAccountSeq);
				otherInfo.Init (VersusUserInfo.eType.Other, CRSystem.instance.versusAccountSeq);
		
				vd = CRSystem.instance.GetMatchVersusData (CRSystem.instance.versusMatchNo);
				
				if (vd == null)
				{
					Debug.Log ("PlayResult vd is NULL!!!!");
				}
				
				if (vd != null)
				{					
					// The player's side of the stored match is overwritten with this run's results
					// before the comparison.
					vd.score 		= Player.instance.resultScore;				
					vd.chacha 		= Player.instance.slashCountRecord;
					vd.carDestroy 	= Player.instance.nitroDestroyRecord;
					vd.gold			= Player.instance.coin;
					// Distance is stored as twice totalMoveLength, truncated to long; for example,
					// 1234.7 becomes 2469.
					vd.distance		= (long)(Player.instance.totalMoveLength*2);					
					
					playResult = CheckResult (vd);
					
					myInfo.Result (playResult);
					otherInfo.Result (playResult == false);
					
					myInfo.VisibleScore (true, (int)vd.score);
					otherInfo.VisibleScore (true, (int)vd.versusScore);
					
					myInfo.VisibleGold (true, (int)vd.gold);
					otherInfo.VisibleGold (true, (int)vd.versusGold);
					
					NGUITools.SetActive(label[(int)eLabel.Ment].gameObject, true);
					
					if (playResult == true)
					{
						label[(int)eLabel.Ment].text = Localization.instance.Get("VersusIntro");
						NGUITools.SetActive (button[(int)eButtonType.Reward].gameObject, true);
						if (versusUser != null)
							PlayerPrefs.SetString (versusUser.userId.ToString (), "Empty");
					}
					else
					{
						label[(int)eLabel.Ment].text = Localization.instance.Get("VersusLose");
						// A loss in this stage also offers the Rank, Store and Ready buttons and
						// shows the player's money, as in ApplyVersus.
						NGUITools.SetActive (button[(int)eButtonType.Rank].gameObject, true);
						NGUITools.SetActive (button[(int)eButtonType.Store].gameObject, true);
						NGUITools.SetActive (button[(int)eButtonType.Ready].gameObject, true);
						
						NGUITools.SetActive (label[(int)eLabel.GoldAmt].gameObject, true);
						label[(int)eLabel.GoldAmt].text = CRSystem.instance.myMoney.ToString ();		
						
                        Loading.Create(string.Empty);									
						Generic_HTTP.VersusReward (gameObject, HTTP_Recv.instance.WaitForVersusReward, vd.gameMode, CRSystem.instance.versusMatchNo, CRSystem.instance.versusAccountSeq);
						
						CRSystem.RankData rank = CRSystem.instance.GetRankInfo (CRSystem.instance.playLevel, CRSystem.instance.versusAccountSeq);
						if (rank != null)
						{
							Generic_HTTP_Log.MatchLoseGold (0L, rank.userId, CRSystem.instance.versusMatchNo);
						}
									
						if (versusUser != null)
							PlayerPrefs.SetString (versusUser.userId.ToString (), "Empty");
					}
				}
				break;
		}
	}	
	
	/// <summary>
	/// Compares the fields in the order score, chacha, gold, carDestroy, distance, and the first
	/// field that differs decides. It returns true only when the player's value is strictly
	/// greater, so a full tie gives false. Example: scores 500 vs 500 and chacha 3 vs 2 return true
	/// without looking at gold.
	/// </summary>
	private bool CheckResult (CRSystem.VersusData vd)
	{
		if (vd.score > vd.versusScore)
		{
			return true;
		}
		else if (vd.score == vd.versusScore)
		{
			if (vd.chacha > vd.versusChacha)
			{
				return true;
			}
			else if (vd.chacha == vd.versusChacha)
			{
				if (vd.gold > vd.versusGold)
				{
					return true;
				}
				else if (vd.gold == vd.versusGold)
				{
					if (vd.carDestroy > vd.versusCarDestroy)
					{
						return true;
					}
					else if (vd.carDestroy == vd.versusCarDestroy)
					{
						if (vd.distance > vd.versusDistance)
						{
							return true;
						}
					}
					else
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}
		else
		{
			return false;
		}
		
		// Reached when all earlier fields tie and the player's distance is not greater.
		return false;
	}

	/// <summary>
	/// Only the ViewResult stage closes the screen here; in the other stages Ok does nothing.
	/// </summary>
	private void OnOk ()
	{		
		if (versusStatus == eStatus.ViewResult)
		{
			GameObject.DestroyImmediate (this.gameObject);
		}		
	}
	
	/// <summary>
	/// Returns true only when a date stored under userId is less than 7 whole days old. The "Empty"
	/// marker or an older date gives false. A stored value that is neither "Empty" nor a parsable
	/// date makes Convert.ToDateTime throw.
	/// </summary>
	private bool CheckSendMessageKakao (string userId)
	{
		string dateStr = PlayerPrefs.GetString (userId.ToString (), "Empty");
		if (dateStr == "Empty")
		{
			return false;
		}
		
		System.DateTime sendDate = System.Convert.ToDateTime (dateStr);
		System.DateTime nowDate = System.DateTime.Now;
		
		// Days counts whole days, so 6 days and 23 hours still counts as recent and returns true.
		if ((nowDate-sendDate).Days >= 7)
		{
			return false;
		}		

		return true;
	}
	
	/// <summary>
	/// Returns the number of days from today to the login response's newWeekStart (format
	/// yyyyMMdd). It falls back to 7 when no login data is stored, and a past date gives a negative
	/// count.
	/// </summary>
	private int GetNewWeekStart ()
	{		
		int ret = 7;
		
		HTTP_Login login = (HTTP_Login)HTTP_Recv.instance.GetRecvData ("HTTP_Login");
		if (login != null)
		{
			System.DateTime todayDate = System.DateTime.Today;
		
			string dateStr = login.newWeekStart;
			System.DateTime newWeekStart = System.DateTime.ParseExact ( dateStr,"yyyyMMdd",null );
			
			ret = (newWeekStart - todayDate).Days;
		}
		
		return ret;
	}

	
	private void OnApply (GameObject sender)
	{		
		// The opponent is looked up by playLevel. The confirmation popup, which calls
		// SendVersusKakao on OK, opens only when that user was not messaged within the last 7
		// days.
		CRSystem.RankData versusUser = CRSystem.instance.GetRankInfo (CRSystem.instance.playLevel, CRSystem.instance.versusAccountSeq);
		if (CheckSendMessageKakao (versusUser.userId) == false)
		{
			Vector3	pos = new Vector3 (0, 0, -250);			
			PopUp.Create (pos, PopUp.eStyle.OkCancel, gameObject, "SendVersusKakao", string.Empty, "VersusApplyPopup", Player.instance.resultScore);
		}
	}	

	private void SendVersusKakao()
	{
	}

	
	private void OnReward (GameObject sender)
	{
		Debug.Log ("Reward Click");
		
		// The loading indicator is shown before the stage check. If the match data is missing, or
		// the stage is neither result stage, no request is sent and the indicator stays up.
		Loading.Create(string.Empty);	
		
		CRSystem.VersusData vd = null;
		if (versusStatus == eStatus.ViewResult)
		{			
			vd = CRSystem.instance.GetMatchVersusData (CRSystem.instance.resultMatchNo);
			if (vd != null)
			{
					Generic_HTTP.VersusReward (gameObject, HTTP_Recv.instance.WaitForVersusReward, vd.gameMode, 
					CRSystem.instance.resultMatchNo, CRSystem.instance.resultAccountSeq);
			}
		}
		
		if (versusStatus == eStatus.PlayResult)
		{
			vd = CRSystem.instance.GetMatchVersusData (CRSystem.instance.versusMatchNo);
			if (vd != null)
			{
				Generic_HTTP.VersusReward (gameObject, HTTP_Recv.instance.WaitForVersusReward, vd.gameMode, 
				CRSystem.instance.versusMatchNo, CRSystem.instance.versusAccountSeq);
			}
		}		
	}

	private void CompleteVersusRewardServer ()
	{
		Debug.Log ("[CompleteVersusRewardServer]");
		
		Loading.ReleaseObject ();	
		
		// ViewResult uses resultMatchNo; every other status uses versusMatchNo.
		long resultMatchNo = ((versusStatus == eStatus.ViewResult) ? CRSystem.instance.resultMatchNo : CRSystem.instance.versusMatchNo);	
		
		//결과창
		if (playResult == true)
		{
			//보상창 출력
			GameObject reward = Instantiate (Resources.Load ("UI/Prefabs/VersusReward")) as GameObject;
	    
		    //PopupRoot 안으로 넣음
		    GameObject popupRoot = GameObject.FindGameObjectWithTag ("Popup");		
		    GOStatic.SetParent (reward, popupRoot);
		    
		    VersusReward vr = reward.GetComponent<VersusReward> ();
		    CRSystem.VersusData vd = CRSystem.instance.GetMatchVersusData (resultMatchNo);
		    if (vd != null)
		    {
			    vr.Init (vd.rankData.nickname, versusStatus);
		    }
		    else
		    {
				Debug.Log ("Not Find versusData");
		    }

			// DestroyImmediate does not end this method, so the match data is still removed below.
			GameObject.DestroyImmediate (this.gameObject);
		}
		//패자라면 보상만..
		else
		{
			// A loser gets no popup; only the remaining gold from the reward response is copied
			// into CRSystem, and this screen stays open.
			HTTP_VersusReward reward = (HTTP_VersusReward)HTTP_Recv.instance.GetRecvData ("HTTP_VersusReward");
			if (reward != null)
			{
				CRSystem.instance.myMoney = reward.remainGoldAmt;
			}	
		}
				
		// The stored match is removed on both the win path and the loss path.
		CRSystem.instance.RemoveVersusData (resultMatchNo);
	}
	
	private void FailVersusRewardServer ()
	{
		Debug.Log ("[FailVersusRewardServer]");
		
		// Only the loading indicator is released; the screen and the stored match are left as they
		// were.
		Loading.ReleaseObject ();	
	}
}
