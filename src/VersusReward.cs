/*
 * Fills the versus reward popup from the HTTP_VersusReward response already held by HTTP_Recv.
 * Init sets the buttons for the stage, copies the remaining gold into CRSystem, and writes a
 * localized message with the opponent's nickname and the reward gold. It picks the digit and gold
 * sprites from the reward factor, then logs the win for the account and match of that stage. OnOk
 * closes the popup only in ViewResult and clears CRSystem's versus account and match numbers.
 */
using UnityEngine;

public class VersusReward : MonoBehaviour {
	
	public UILabel ment;
	public UILabel myGold;
	
	public UISprite firstNum;
	public UISprite secondNum;
	public UISprite type;
	public UISprite comma;
	
	public UISprite goldSprite;
	public UISprite multilexSprite;
	
	public GameObject returnMenu;
	public UIButton okButton;	
	/// <summary>
	/// Read by SetButton and OnOk; it keeps its default, Intro, if Init found no reward response.
	/// </summary>
	private VersusResult.eStatus _status;
	
	void Start () {	
	
	}
	
	public void Init (string otherNickName, VersusResult.eStatus status)
	{			
		HTTP_VersusReward reward = (HTTP_VersusReward)HTTP_Recv.instance.GetRecvData ("HTTP_VersusReward");
		if (reward == null)
		{
			Debug.Log ("VersusReward :: reward is NULl");
		}
		
		// With no stored reward response nothing is set, and the popup keeps its prefab state.
		if (reward != null)
		{
			// Must be set before SetButton, which reads it.
			_status = status;
			
			SetButton ();
			
			CRSystem.instance.myMoney = reward.remainGoldAmt;
			
			string ent = Localization.instance.Get ("VersusReward");
			// string.Format fills the localized text's placeholders with the nickname and the
			// reward gold, in that order.
			ent = string.Format (ent, otherNickName, reward.rewardGold);
			ment.text = ent;
			
			myGold.text = CRSystem.instance.myMoney.ToString ();
			
		    // All digit sprites are switched on first; the branches below hide the ones a given
		    // factor does not use.
		    NGUITools.SetActive (firstNum.gameObject, true);
		    NGUITools.SetActive (secondNum.gameObject, true);
		    NGUITools.SetActive (comma.gameObject, true);

		    NGUITools.SetActive (goldSprite.gameObject, true);
		    NGUITools.SetActive (multilexSprite.gameObject, true);
		    
		    float rate = 0.1f;
		    Debug.Log ("reward.rewardFactor : " + reward.rewardFactor);
		    // float.TryParse writes 0 on failure, replacing the 0.1 default, and 0 falls through
		    // to the last branch.
		    float.TryParse (reward.rewardFactor, out rate);
		    Debug.Log ("reward Factor : " + reward.rewardFactor +
				"rate : " + rate + 
				"reward Gold : " + reward.rewardGold);

		   // Each listed factor maps to digit, sign and gold sprites; for example, 1.5 shows
		   // NumBonus1, the comma and NumBonus5 with VSModeGold1.
		   if (rate == 0.1f)
		   {
			    firstNum.spriteName = "NumBonus0";
			    secondNum.spriteName = "NumBonus1";
			    type.spriteName = "NumBonusPlus";
			    
			    goldSprite.spriteName = "VSModeGold0";
			    NGUITools.SetActive (comma.gameObject, true);
		   }
		   else if (rate == 0.2f)
		   {
			    firstNum.spriteName = "NumBonus0";
			    secondNum.spriteName = "NumBonus2";
			    type.spriteName = "NumBonusPlus";
			    
			    goldSprite.spriteName = "VSModeGold0";
			    NGUITools.SetActive (comma.gameObject, true);
		   }
		   else if (rate == 0.5f)
		   {
			    firstNum.spriteName = "NumBonus0";
			    secondNum.spriteName = "NumBonus5";
			    type.spriteName = "NumBonusPlus";
			    
			    goldSprite.spriteName = "VSModeGold0";
			    NGUITools.SetActive (comma.gameObject, true);
		   }
		   else if (rate == 1.0f)
		   {
			    // Single-digit factors hide firstNum and the comma, so only secondNum shows a
			    // digit.
			    NGUITools.SetActive (firstNum.gameObject, false);
			    secondNum.spriteName = "NumBonus1";
			    type.spriteName = "NumBonusPlus";
			    
			    goldSprite.spriteName = "VSModeGold1";
			    NGUITools.SetActive (comma.gameObject, false);
		   }
		   else if (rate == 1.5f)
		   {
			    firstNum.spriteName = "NumBonus1";
			    secondNum.spriteName = "NumBonus5";
			    type.spriteName = "NumBonusPlus";
			    
			    goldSprite.spriteName = "VSModeGold1";
			    NGUITools.SetActive (comma.gameObject, true);
		   }
		   else if (rate == 2.0f)
		   {
			    NGUITools.SetActive (firstNum.gameObject, false);
			    secondNum.spriteName = "NumBonus2";
			    type.spriteName = "NumBonusPlus";
			    
			    goldSprite.spriteName = "VSModeGold2";
			    NGUITools.SetActive (comma.gameObject, false);
		   }
		   else if (rate == 4.0f)
		   {
			    NGUITools.SetActive (firstNum.gameObject, false);
			    secondNum.spriteName = "NumBonus4";
			    type.spriteName = "NumBonusPlus";
			    
			    goldSprite.spriteName = "VSModeGold2";
			    NGUITools.SetActive (comma.gameObject, false);
		   }
		   else if (rate == 5.0f)
		   {
			    NGUITools.SetActive (firstNum.gameObject, false);
			    secondNum.spriteName = "NumBonus5";
			    type.spriteName = "NumBonusPlus";
			    
			    goldSprite.spriteName = "VSModeGold5";
			    NGUITools.SetActive (comma.gameObject, false);
		   }
		   else if (rate == 10.0f)
		   {
			    // 10 and 20 show two digits without the comma.
			    firstNum.spriteName = "NumBonus1";
			    secondNum.spriteName = "NumBonus0";
			    type.spriteName = "NumBonusPlus";
			    
			    goldSprite.spriteName = "VSModeGold4";
			    NGUITools.SetActive (comma.gameObject, false);
		   }
		   else if (rate == 20.0f)
		   {
			    firstNum.spriteName = "NumBonus2";
			    secondNum.spriteName = "NumBonus0";
			    type.spriteName = "NumBonusPlus";
			    
			    goldSprite.spriteName = "VSModeGold3";
			    NGUITools.SetActive (comma.gameObject, false);
		   }
		   else
		   {
			    // Any other factor, including a failed parse, hides the digits, the sign and the
			    // multiplier sprite, leaving the text and the gold sprite.
			    NGUITools.SetActive (firstNum.gameObject, false);
			    NGUITools.SetActive (secondNum.gameObject, false);
			    NGUITools.SetActive (comma.gameObject, false);
			    NGUITools.SetActive (type.gameObject, false);
			    NGUITools.SetActive (multilexSprite.gameObject, false);
		   }
			
			// Uses the same account and match fields as the stage that opened the popup; the log
			// is skipped when no rank entry is found.
			if (status == VersusResult.eStatus.ViewResult)
			{
				CRSystem.RankData rank = CRSystem.instance.GetRankInfo (CRSystem.instance.playLevel, CRSystem.instance.resultAccountSeq);
				if (rank != null)
				{
					Generic_HTTP_Log.MatchWinGold (reward.rewardFactor, reward.rewardGold, rank.userId, CRSystem.instance.resultMatchNo);	
				}			
			}
			else if (status == VersusResult.eStatus.PlayResult)
			{
				CRSystem.RankData rank = CRSystem.instance.GetRankInfo (CRSystem.instance.playLevel, CRSystem.instance.versusAccountSeq);
				if (rank != null)
				{
					Generic_HTTP_Log.MatchWinGold (reward.rewardFactor, reward.rewardGold, rank.userId, CRSystem.instance.versusMatchNo);
				}	
			}
		}
	}
	
	/// <summary>
	/// Any other stage leaves both controls as the prefab set them.
	/// </summary>
	private void SetButton ()
	{
		if (_status == VersusResult.eStatus.PlayResult)
		{
			NGUITools.SetActive (returnMenu, true);
			NGUITools.SetActive (okButton.gameObject, false);
		}
		else if (_status == VersusResult.eStatus.ViewResult)
		{
			NGUITools.SetActive (returnMenu, false);
			NGUITools.SetActive (okButton.gameObject, true);
		}
	}
	
	/// <summary>
	/// Only ViewResult closes here, because PlayResult shows returnMenu instead of the Ok button.
	/// </summary>
	private void OnOk ()
	{		
		if (_status == VersusResult.eStatus.ViewResult)
		{
			GameObject.DestroyImmediate (this.gameObject);
			
			// DestroyImmediate does not end this method, so these fields are still cleared.
			CRSystem.instance.versusAccountSeq 	= 0;
			CRSystem.instance.versusMatchNo		= 0;		
		}		
	}
}
