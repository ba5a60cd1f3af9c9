/*
 * Shows one side of a versus match. Init hides the result, score and gold parts and loads a
 * nickname and profile image: My uses the player's own Total rank entry, and Other uses the Total
 * rank entry for accountSeq. Result, VisibleScore and VisibleGold then switch those parts back on.
 */
using UnityEngine;
using System.Collections;

public class VersusUserInfo : MonoBehaviour {
	
	public enum eType
	{
		My,
		Other
	}
	
	private UITexture 	kakaoPic;
	public	UISprite	resultSprite;
	public	SortNumericSprite score;
	public	UILabel		nickNameLabel;
	public	UILabel		goldLabel;
	public	GameObject	goldInfo;

	public	AudioSource	sound_Win;
 	public	AudioSource	sound_Lose;
 	
	void Awake ()
	{
		// Takes the first UITexture on this object or its children; downloaded profile images are
		// applied to it.
		kakaoPic 		 = GetComponentInChildren<UITexture> ();
	}
	
	void Start () {
	
	}
	
	public void UnVisibleAll ()
	{
		NGUITools.SetActive (resultSprite.gameObject, false);
		NGUITools.SetActive (score.gameObject, false);
		NGUITools.SetActive (goldInfo, false);
	}
	
	public void Init (eType type, long accountSeq)
	{
		UnVisibleAll ();
		
		if (type == eType.My)
		{
			// accountSeq is not used for My.
			CRSystem.RankData myInfo = CRSystem.instance.GetMyInfo (CRSystem.eRankType.Total);
			if (myInfo != null)
			{
				LoadProfileImage (myInfo.imageUrl);
				nickNameLabel.text = myInfo.nickname;
			}
		}
		else
		{
			CRSystem.RankData otherInfo = CRSystem.instance.GetRankInfo (CRSystem.eRankType.Total, accountSeq);
			// If no rank entry is found, the nickname and image keep their previous values.
			if (otherInfo != null)
			{
				LoadProfileImage (otherInfo.imageUrl);
				nickNameLabel.text = otherInfo.nickname;
			}
		}
	}
	
	public void Result (bool flag)
	{
		NGUITools.SetActive (resultSprite.gameObject, true);
		if (flag == true)
		{
			resultSprite.spriteName = "VSModeVictory";			
			sound_Win.Play ();
		}
		else
		{
			resultSprite.spriteName = "VSModeDefeat";
			sound_Lose.Play ();
		}
		// Resizes the sprite to the chosen image's native pixel size.
		resultSprite.MakePixelPerfect ();
	}
	
	public void VisibleGold (bool flag, int gold)
	{
		NGUITools.SetActive (goldInfo, flag);
		
		if (flag == true)
		{
			goldLabel.text = gold.ToString ();
		}
	}
	
	public void VisibleScore (bool flag, int point)
	{
		NGUITools.SetActive (score.gameObject, flag);

		if (flag == true)
		{			
			score.SetNumericSprite ( point );
		}
	}

	public void LoadProfileImage (string url)
	{		
		StartCoroutine (LoadingProfileImage (url));
	}
	
	private IEnumerator LoadingProfileImage (string url)
	{		
		// The download runs across frames and nothing changes on error; each successful download
		// creates a new Material with the Unlit/Texture shader.
		WWW www = new WWW (url);
		yield return www;
		
		if (www.error == null)
		{	
			Material mat = new Material (Shader.Find("Unlit/Texture"));
			mat.mainTexture = www.texture;
			kakaoPic.material = mat;
		}
	}
}
