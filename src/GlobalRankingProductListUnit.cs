/*
 * Shows one entry of the won-prize list with its name, the date part of the receive time, the
 * prize image and a claim button. The button is live only for an unclaimed type 1 prize. Pressing
 * it closes the parent popup and opens the registration web view for the stored result sequence.
 */
using UnityEngine;
using System.Collections;

public class GlobalRankingProductListUnit : MonoBehaviour 
{
	public enum eLabel
	{
		productName = 0,
		buttonStateLabel,
		productGainDate,
		MaxCount
	};

	public enum eObjs
	{
		getProductBtn = 0,
		MaxCount
	};

	public enum eSprites
	{
		buttonSprite = 0,
		MaxCount
	};

	public UIGlobalRankingProDuctListPopup parentObj;
	public UILabel[] unitLabel;
	public UITexture giftTexture;
	public GameObject[] unitsObjs;
	public UISprite[] unitSprite;


	// 서버에서 조회후 호출
	private long m_productSeq;
	public void SetUnitItem(int productType , bool isGet , string name, string textureURL , long productSeq , string getDate)
	{
	
		Debug.Log("//////////---------------------------------------------- " + productType.ToString() +  " , " + isGet.ToString());
		// 아이템 네임
		unitLabel[(int)eLabel.productName].text = name;

		// 수령일
		string gainDate = getDate.Substring(0 , 10);
		Debug.Log(gainDate);
		unitLabel[(int)eLabel.productGainDate].text = gainDate;
		
		// 이미 수령한 것인지 공유받은지를 체크
		SetGetBtn(productType , isGet);

		StartCoroutine(LoadProductImage(textureURL));

		// Stored for CreateRealProductWebview, which builds the registration address from it.
		m_productSeq = productSeq;
	}

	private IEnumerator LoadProductImage(string url)
	{
		WWW www = new WWW(url);
		yield return www;

		// should be done as a material
		Material mat = new Material(Shader.Find("Unlit/Transparent Colored (AlphaClip)"));
		mat.mainTexture = www.texture;
		
		giftTexture.material = mat;
	}


	// 버튼 처리
	public void SetGetBtn (int productType , bool isGet)
	{
		string str = string.Empty;

		// Every other case, whether already received or not type 1, gets the grey button with its
		// collider off.
		if (productType == 1 && !isGet)
		{
			str = Localization.instance.Get("GlobalRanking_Gotya_ProductReceive");
			unitSprite[(int)eSprites.buttonSprite].spriteName = "BTMyCar0_blue";

			unitsObjs[(int)eObjs.getProductBtn].collider.enabled = true;
		}
		else
		{
			str = Localization.instance.Get("GlobalRanking_Gotya_ReceivedProduct");
			unitSprite[(int)eSprites.buttonSprite].spriteName = "BTMyCar0_grey";

			unitsObjs[(int)eObjs.getProductBtn].collider.enabled = false;
		}

		unitLabel[(int)eLabel.buttonStateLabel].text = str;
	}

	private void _OnGetProductBtn()
	{
		parentObj.OnExitResult();
		CreateRealProductWebview();
	}

	public void CreateRealProductWebview()
	{
		GameObject o = Instantiate(Resources.Load("UI/Prefabs/WebView")) as GameObject;
		NoticeUrl noticeUrl = o.GetComponent<NoticeUrl>();
		// The setup matches the roulette's web view, but it is keyed by this row's result
		// sequence.
		string registAddress = Generic_HTTP.GlobalRankRouletteRegist(SocialPlatformDataBase.instance.userData.gameServerUserID , m_productSeq);
		
		noticeUrl.Show(registAddress, true);
		
		noticeUrl.transform.localPosition = new Vector3(0.0f , 0.0f , -410.0f);
	}
}
