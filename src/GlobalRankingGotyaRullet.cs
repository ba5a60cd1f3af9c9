/*
 * Drives a lever-operated prize roulette, a drum of twelve slots that turns about its local X axis
 * and shows product names, stock counts and images from a product group. Init fills the slots.
 * Each frame, Update runs the lever logic, sets the button colliders and plays out any queued
 * rotation one 30-degree snap at a time. Pulling the lever to the bottom checks the user's points
 * and starts the popup's result coroutine. OnStartRullet then takes the result packet and queues
 * enough snaps to land on the won product, and the last snap opens the prize mini popup. Only
 * slots near the front stay active, and the slot opposite the front is refilled in turn from the
 * product list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GlobalRankingGotyaRullet : MonoBehaviour
{
	public enum eAudioSource
	{
		start = 0,
		unitCount,
		unitChoice,
		getItem,
		MaxCount
	};
	
	public enum eRulletObjs
	{
		leverHead = 0,
		exitBtn,
		myPrizeWebviewBtn,
		realProductWebviewBtn,
		prizeResultPopup,
		MaxCount
	};

	public enum eMoveDir
	{
		Up,
		Down,
		MaxCount
	}

	public AudioClip[] audioSource;
	public GameObject[] rulletObjs;
	public GameObject[] rulletUnit;
	public GameObject leverHead;
	public GameObject LightObj;
	public GameObject exitBtn;
	public GameObject myPrizeWebviewBtn;
	public GameObject realProductWebviewBtn;
	public GameObject getPrizeMiniPopup;

	public UISprite[] remainBGSprite;

	public GlobalRankingGotyaLightAnim gotyaLightAnim;

	public UILabel[] lastPrizeLabel;
	public UILabel[] prizeNameLabel;
	public UILabel minipopDescLabel;
	public UITexture[] prizeTexture;
	public UITexture popupProductTexture;

	public AnimationCurve anim;
	public AnimationCurve animLast;

	public UISprite leverHeadSprite;
	public UISprite leverBodySprite;
	public UIDraggablePanel leverHead_dragPanel;

	/// <summary>
	/// Next product index used to refill a slot; InitRouletteUnit advances it once per slot, and
	/// PushData continues from there and wraps it to unitTotalNum.
	/// </summary>
	private int arrayIndex = 0;
	public float baseVelocity = 10.0f;

	/// <summary>
	/// Latched true the first time the current slot reaches 6; until then PushData refills nothing.
	/// </summary>
	private bool isNewData = false;
	private bool isReleaseLever = false;
	
	private int prev_prizeIndex;
	private int result_RulletIndex;
	/// <summary>
	/// Slot facing the front, kept in 0..11 by the wrap in Update.
	/// </summary>
	private int cur_RulletIndex;
	private int unitTotalNum;
	private int productType = 0;
	/// <summary>
	/// Twelve slots times rotateSnap's 30 degrees make one full turn of the drum.
	/// </summary>
	private readonly int max_rulletIndex = 12;
	private readonly float rotateSnap = 30.0f;

	private eMoveDir m_Dir = eMoveDir.MaxCount;
	/// <summary>
	/// Rotation at the start of the current snap; each frame's angle is applied on top of it.
	/// </summary>
	private Quaternion prevRotateValue = new Quaternion();

	private int targetRotateAmount_max = 0;
	private int targetRotateAmount = 0;

	private float targetRotateDuration_max = 0.0f;
	private float targetRotateDuration = 0.0f;
	private float targetRotateValue = 0.0f;

	/// <summary>
	/// True from a full lever pull until the spin ends or the no-points popup is closed; while it
	/// is true the buttons stay disabled and another pull is ignored.
	/// </summary>
	private bool isLeverOn = false;
	
	private GlobalRankingGotyaData.ProductGroup m_productGroupData;


	// 미니팝업
	public UILabel miniPop_Name;
	public UITexture miniPop_ProductTexture;

	Dictionary<string,Texture> imageList = new Dictionary<string, Texture>();

	void Start()
	{
		// hiddenUnit can run before Init because, with cur_RulletIndex at 0, PushData reads no
		// product.
		prevRotateValue = transform.localRotation;
		hiddenUnit();
	}

	
	public void Init (GlobalRankingGotyaData.ProductGroup productGroupData)
	{
		if (productGroupData == null)
			return;

		m_productGroupData = productGroupData;

		unitTotalNum = m_productGroupData.GetProductCount();

		InitRouletteUnit();
	}

	/// <summary>
	/// Uses the sequence stored by the last type 1 result in OnStartRullet.
	/// </summary>
	private void _OnRealProductBtn()
	{
		CreateRealProductWebview(m_rouletteResultSeq);
		OnMiniPopupExit();
	}

	private void _LoadProductImageList(GlobalRankingGotyaData.ProductGroup productGroupData)
	{
		imageList.Clear();

		for(int i = 0 ; i < productGroupData.GetProductCount() ; ++i)
		{
			GlobalRankingGotyaData.Product product = productGroupData.GetProductByIndex(i);

			string url = product.m_productImageUrl;
			if(imageList.ContainsKey(url))
				continue;
			
			WWW www = new WWW(url);
		}
	}

	/// <summary>
	/// Writes product i into slot i for every slot, so the group is read at indices 0 to
	/// rulletUnit.Length - 1.
	/// </summary>
	private void InitRouletteUnit()
	{
		for(int i = 0 ; i < rulletUnit.Length ; ++i)
		{
			arrayIndex++;

			GlobalRankingGotyaData.Product product = m_productGroupData.GetProductByIndex(i);
			
			_SetItems(i, product.m_productCount, product.m_productName, product.m_productImageUrl , product.m_productType);
		}
	}

	private void _SetItems(int rulletIndex , int productCount , string productName , string productImageURL, int productType)
	{
		// Example: 12345 becomes "12,345", while 0 becomes an empty string under this custom
		// format.
		string stringProductCount = string.Format("{0:##,##}", productCount);

		lastPrizeLabel[rulletIndex].text = string.Format(Localization.instance.Get("GlobalRanking_Gotya_Prize_Stock"), stringProductCount);
		
		prizeNameLabel[rulletIndex].text = productName;
		StartCoroutine(SetRouletteTexture(productImageURL, rulletIndex));

		Vector3 nameLabelPos = prizeNameLabel[rulletIndex].transform.localPosition;

		// Type 1 shows the stock background and label and raises the name to y 20; other types
		// hide the stock and set the name at y 0.
		if(productType == 1)
		{
			remainBGSprite[rulletIndex].alpha = 1.0f;
			lastPrizeLabel[rulletIndex].alpha = 1.0f;
			prizeNameLabel[rulletIndex].alpha = 1.0f;

			prizeNameLabel[rulletIndex].transform.localPosition = new Vector3(nameLabelPos.x , 20.0f , nameLabelPos.z);
		}
		else
		{
			remainBGSprite[rulletIndex].alpha = 0.0f;
			lastPrizeLabel[rulletIndex].alpha = 0.0f;
			prizeNameLabel[rulletIndex].alpha = 1.0f;

			prizeNameLabel[rulletIndex].transform.localPosition = new Vector3(nameLabelPos.x , 0.0f , nameLabelPos.z);
		}
	}

	IEnumerator SetRouletteTexture(string productImageURL , int rulletIndex)
	{
		WWW www = new WWW(productImageURL);
		
		yield return www;
		// The material is cleared first, so a failed download leaves the slot blank instead of
		// showing the previous product's image.
		prizeTexture[rulletIndex].material = null;
		
		if (www.error == null)
		{
			Material mat = new Material(Shader.Find("Unlit/Transparent Colored (AlphaClip)")); 
			
			mat.mainTexture = www.texture;
		
			prizeTexture[rulletIndex].material = mat ;
		}
	}

	IEnumerator SetResultProductTexture(string productImageURL)
	{
		WWW www = new WWW(productImageURL);
		
		yield return www;

		// Unlike the slot version, a failed download keeps the popup's previous material.
		if (www.error == null)
		{
			Material mat = new Material(Shader.Find("Unlit/Texture")); 
			
			mat.mainTexture = www.texture;
		
			popupProductTexture.material = mat ;
		}
	}

	private void _PushLever()
	{
		// Runs every frame from Update. A released lever moves back up at 500 units per second and
		// is clamped between -135 and 0.
		if (isReleaseLever)
		{
			leverHead.transform.localPosition += new Vector3(0.0f , 500.0f * Time.deltaTime , 0.0f);
		}

		// 레버가 다시 돌아왔을 시 위치조정 및 버튼활성화
		if (leverHead.transform.localPosition.y < -135.0f)
		{
			leverHead_dragPanel.enabled = false;

			Vector3 originalPos = leverHead.transform.localPosition;

			leverHead.transform.localPosition = new Vector3 (originalPos.x ,-135.0f , originalPos.z);
		}
		else if (leverHead.transform.localPosition.y > 0.0f)
		{
			Vector3 originalPos = leverHead.transform.localPosition;
			leverHead.transform.localPosition = new Vector3 (originalPos.x ,0.0f , originalPos.z);
			isReleaseLever = false;
			leverHeadSprite.collider.enabled = true;
		}
		else if (leverHead.transform.localPosition.y == 0.0f)
		{
			leverHead_dragPanel.enabled = true;
		}


		//만약 다 잡아당겨졌을시 -> 스프라이트 비활성화 & 이미지 애니메이션 활성화( 리소스 추가되면 배치만 하면 됨) -> 통신
		if (!isLeverOn && targetRotateAmount == 0)
		{
			// The clamp above sets y to exactly -135, so this test holds on the same frame the
			// lever bottoms out.
			if (leverHead.transform.localPosition.y <= -135.0f)
			{
				AudioSource.PlayClipAtPoint(audioSource[(int)eAudioSource.start], Vector3.zero);
				
				Vector3 originalPos = leverHead.transform.localPosition;
				
				leverHeadSprite.collider.enabled = false;
				
				GlobalRankingDataBase localUserData = GlobalRankingDataBase.instance;
				GlobalRankingCommonData userData = localUserData.GetCommonData();
				
				// A result of exactly 0 still allows the spin.
				int remainPoint = userData.m_MyCurrentPoint - m_productGroupData.m_deductPoint;
				
				if (remainPoint >= 0)
				{
					isLeverOn = true;
					// 적용
					StartCoroutine(UIGlobalRankingGotyaPopup.ms_Instance.InitGotyaResultCoroutine());
				}
				else
				{
					PopUp.Create( new Vector3( 0.0f,  0.0f , -500.0f) ,
					             PopUp.eStyle.Done ,
					             gameObject ,
					             "_DontHavePoint" ,
					             string.Empty ,
					             "GlobalRanking_Gotya_NoPoints" );
					
					
					// Set here too, so the pull does not fire again every frame while the lever
					// rests at the bottom; the popup's _DontHavePoint callback clears it.
					isLeverOn = true;
				}
			}
		}

		LeverHeadControl();
	}

	// 팝업 콜백
	private void _DontHavePoint()
	{
		isLeverOn = false;
	}

	private void LeverHeadControl()
	{
		// Tilt is proportional to the pull: y -65 gives -60 degrees, y -130 gives -120, and the
		// -135 bottom gives about -124.6.
		float calcRange = Mathf.Abs((leverHead.transform.localPosition.y) / -130.0f);
		leverBodySprite.transform.localRotation = Quaternion.Euler(calcRange * -120.0f , 0.0f , 0.0f);
	}

	private void _TouchDrag()
	{
		eMoveDir eDir = eMoveDir.MaxCount;
		_SetRullet(1 , eDir);
	}

	private void _SetRullet(int moveAmount , eMoveDir eDir)
	{
		// MaxCount means no direction, so nothing starts. Down counts result_RulletIndex up and Up
		// counts it down.
		if (eMoveDir.MaxCount == eDir)
			return;

		m_Dir = eDir;
		result_RulletIndex +=  moveAmount * (m_Dir == eMoveDir.Down ? 1 : -1);

		_StartRotateRollet(moveAmount , eDir);
	}

	// 각종 계산 -> 목표값 추출 후 회전시키는 함수 실행
	private void _StartRotateRollet(int amount , eMoveDir eDir)
	{
		// Queues amount snaps of rotateSnap degrees, each over a normalised duration of 1, for
		// Update to play out.
		m_Dir = eDir;
		targetRotateAmount = amount;
		targetRotateAmount_max = amount;
		targetRotateValue = rotateSnap;
		targetRotateDuration = 1.0f;
		targetRotateDuration_max = 1.0f;
	}

	// 레버 손을 땠을 시
	private void OnReleaseLever()
	{
		isReleaseLever = true;
	}


	// 최초 가동시 제일 먼저 판정계산을 하고나서, 판정값에 도달할때까지 계속 목표값으로 이동
	// 목표값은 rotate 기준으로함
	// 목표값에 도달하면 계산을 또 하고 나서 다시 목표 값으로 이동
	// 유닛갯수값도 어짜피 계산해서 나와야 돼니까 같은 지점에서 계산함 ㅇㅇ
	void Update() 
	{
		_PushLever();

		_InspectionButtonState();

		Vector3 thisLeverPos = leverHead.transform.localPosition;
		Vector3 thisLeverBodyScale = leverBodySprite.transform.localScale;

		if (targetRotateAmount > 0)
		{
			if (targetRotateDuration > 0.0f)
			{
				// Speed scales with the snaps left: the factor is 1 at 10 or more, 0.3 at 3 and
				// 0.1 on the last. With baseVelocity 10, an early snap takes 0.1 s and the last
				// one 1 s, so the drum slows to a stop.
				targetRotateDuration -= Time.deltaTime * baseVelocity * Mathf.Clamp((float)targetRotateAmount * 0.1f , 0.1f , 1.0f);
				targetRotateDuration = Mathf.Clamp(targetRotateDuration , 0.0f , targetRotateDuration_max);

				// Progress through the snap, from 0 to 1, is shaped by animLast on the final snap
				// and by anim otherwise, then scaled to the 30-degree snap.
				float rotateAngle = (targetRotateAmount == 1) ? animLast.Evaluate(Mathf.Clamp((1.0f - (targetRotateDuration /targetRotateDuration_max)), 0.0f , 1.0f)) : anim.Evaluate(Mathf.Clamp((1.0f - (targetRotateDuration /targetRotateDuration_max)), 0.0f , 1.0f));
				rotateAngle = targetRotateValue * rotateAngle;
				transform.localRotation = prevRotateValue * Quaternion.Euler(new Vector3(-rotateAngle , 0.0f , 0.0f));
			}
			else
			{
				// Reached on the frame after the duration hits 0, which completes one snap.
				_OnFinishUnitCount();

				// 다 돌았으면 다음 작업
				cur_RulletIndex += (m_Dir == eMoveDir.Down ? 1 : -1);
				
				// Example: 11 + 1 wraps to 0, and 0 - 1 wraps to 11.
				if (cur_RulletIndex >= max_rulletIndex)
				{
					cur_RulletIndex -= max_rulletIndex;
				}
				else if (cur_RulletIndex < 0)
				{
					cur_RulletIndex += max_rulletIndex;
				}
				
				Debug.Log("현재인덱스 : " + cur_RulletIndex.ToString());
				targetRotateValue = rotateSnap;
				targetRotateDuration = 1.0f;
				targetRotateDuration_max = 1.0f;
				// The end rotation becomes the base for the next snap.
				prevRotateValue = transform.localRotation;
				targetRotateAmount -= 1;

				hiddenUnit();
			}

			// Checked after the decrement, so the frame that completes the last snap also ends the
			// spin.
			if (targetRotateAmount == 0)
			{
				_EndedRotateRollet();
			}
		}
		
	}

	// 레버 연출중엔 각 버튼들의 콜라이더를 비활성화
	private void _InspectionButtonState()
	{
		// Runs every frame, so isLeverOn overrides any collider state set elsewhere for these
		// three objects on the next frame.
		if (isLeverOn)
		{
			_ChangeColliderState(false);
		}
		else if (!isLeverOn)
		{
			_ChangeColliderState(true);
		}
	}

	private void _ChangeColliderState(bool bFlag)
	{
		leverHeadSprite.collider.enabled = bFlag;
		exitBtn.collider.enabled = bFlag;
		myPrizeWebviewBtn.collider.enabled = bFlag;

	}

	private void _EndedRotateRollet()
	{
		// Zeroing the targets stops Update's rotation and lets _PushLever accept a new pull.
		m_Dir = eMoveDir.MaxCount;
		targetRotateAmount = 0;
		targetRotateAmount_max = 0;
		targetRotateValue = 0;
		targetRotateDuration = 0;
		targetRotateDuration_max = 0;

		Debug.Log("최종인덱스 : " + result_RulletIndex.ToString());
		
		_OnFinish();
	}
	
	private void hiddenUnit()
	{
		int areaIndexLower = 0;
		int areaIndexUpper = 0;

		if (cur_RulletIndex <= 0)
		{
			areaIndexLower = cur_RulletIndex + 1;
			areaIndexUpper = rulletUnit.Length -1;
		}
		else if (cur_RulletIndex >= rulletUnit.Length -1)
		{
			areaIndexLower = 0;
			areaIndexUpper = cur_RulletIndex - 1;
		}
		else
		{
			areaIndexLower = cur_RulletIndex + 1;
			areaIndexUpper = cur_RulletIndex - 1;
		}

		PushData();

		for (int i = 0 ; i < rulletUnit.Length ; ++i)
		{
			// Only slots within two steps of the front stay active.
			NGUITools.SetActive(rulletUnit[i] , _IsInAreaIndex(i));
		}
	}

	private bool _IsInAreaIndex(int checkIdx)
	{
		int visibleRange = 2;
		
		// Distance is measured around the 12-slot ring. With cur 0, slot 11 is 11 away, then 11 -
		// 12 gives 1, so it is shown. With cur 5, slot 9 gives 4, then 8, so it is hidden.
		int distance = Mathf.Abs(cur_RulletIndex - checkIdx);
		
		if (distance > visibleRange)
		{
			distance -= max_rulletIndex;
			distance = Mathf.Abs(distance);
		}

		return distance <= visibleRange;
	}

	private void PushData()
	{
		// This local slot index shadows the field, which holds the product index.
		int arrayIndex = 0;
		if (cur_RulletIndex >= 6)
		{
			isNewData = true;
		}

		if (isNewData)
		{
			if (cur_RulletIndex >= 6)
			{
				// The slot six away is opposite the front and outside the visible range; cur 7
				// refills slot 1, and cur 2 refills slot 8.
				arrayIndex = cur_RulletIndex - 6;
			}
			else if (cur_RulletIndex < 6)
			{
				arrayIndex = cur_RulletIndex + 6;
			}
			
			Debug.Log (this.arrayIndex);

			// Wrapping keeps the product index in 0..unitTotalNum - 1; after a 12-slot fill of an
			// 8-product group it restarts at product 0.
			if (this.arrayIndex >= unitTotalNum)
			{ 
				this.arrayIndex = 0;
			}

			GlobalRankingGotyaData.Product product = m_productGroupData.GetProductByIndex(this.arrayIndex);
			_SetItems(arrayIndex, product.m_productCount, product.m_productName, product.m_productImageUrl , product.m_productType);
			
			this.arrayIndex++;

			if (this.arrayIndex >= unitTotalNum)
			{ 
				this.arrayIndex = 0;
			}
		}
	}

	// 모든걸 돌렸을시 -> 보상지급 나오는팝업
	private void _OnFinish()
	{
		AudioSource.PlayClipAtPoint(audioSource[(int)eAudioSource.unitChoice], Vector3.zero);
		
		NGUITools.SetActive(getPrizeMiniPopup , true);
		// Reset before Play replays the scale tween from its start on every win.
		getPrizeMiniPopup.GetComponent<TweenScale>().Reset();
		getPrizeMiniPopup.GetComponent<TweenScale>().Play(true);

		// productType was stored from the result packet in OnStartRullet.
		if (productType == 1)
		{
			minipopDescLabel.text =  Localization.instance.Get("GlobalRanking_Gotya_PrizeWon");
		}
		else
		{
			minipopDescLabel.text =  Localization.instance.Get("GlobalRanking_Gotya_ItemWon_Notice");
		}

		// Cleared here so the buttons are re-enabled on the next frame.
		isLeverOn = false;
	}

	public void GiftListCompleteServer()
	{
		GameObject mainmenu = GameObject.Find("MainMenu");
		// Nothing happens if no MainMenu object exists.
		if(mainmenu)
			mainmenu.SendMessage("GiftIconVisible");
	}

	// 루렛이 스냅을 했을 때 호출
	private void _OnFinishUnitCount()
	{
		AudioSource.PlayClipAtPoint(audioSource[(int)eAudioSource.unitCount], Vector3.zero);
	}

	// 배경 가리기
	private void OnMiniPopupExit()
	{
		NGUITools.SetActive(getPrizeMiniPopup , false);
	}

	private long m_rouletteResultSeq;
	public void CreateRealProductWebview(long rouletteResultSeq)
	{
		GameObject o = Instantiate(Resources.Load("UI/Prefabs/WebView")) as GameObject;
		NoticeUrl noticeUrl = o.GetComponent<NoticeUrl>();
        // The registration address is built from the logged-in user's server id and the given
        // result sequence.
        string registAddress = Generic_HTTP.GlobalRankRouletteRegist(SocialPlatformDataBase.instance.userData.gameServerUserID , rouletteResultSeq);
		
        noticeUrl.Show(registAddress, true);

        noticeUrl.transform.localPosition = new Vector3(0.0f , 0.0f , -410.0f);
	}

	private GlobalRankingGotyaData.Product m_CurrentProductData;
	private NetRecive.GlobalRankingRouletteResult m_RouletteResultPacket;
	public void OnStartRullet(NetRecive.GlobalRankingRouletteResult packet)
	{
		Debug.Log("GlobalRankingRouletteResult productNo : " + packet.productNo);
		m_RouletteResultPacket = packet;
		m_CurrentProductData = m_productGroupData.GetProductByID(packet.productNo);
		Debug.Log("GlobalRankingRouletteResult productName : " + m_CurrentProductData.m_productName);

		// Drives the spin from a server result and prepares the mini popup that _OnFinish shows.
		int targetIndex = m_productGroupData.GetProductIndexByID(packet.productNo);

		// Step count is two passes over the product count, minus the last win's index, plus the
		// new one. With 8 products, previous 3 and target 5, the drum moves 16 - 3 + 5 = 18 snaps
		// down.
		_SetRullet(m_productGroupData.GetProductCount() * 2 - prev_prizeIndex + targetIndex, eMoveDir.Down);
		
		NGUITools.SetActive(LightObj,true);
		gotyaLightAnim.AnimationStart();

		prev_prizeIndex = targetIndex;

		// 미니팝업
		miniPop_Name.text = m_CurrentProductData.m_productName;

		productType = packet.productType;
		
		StartCoroutine(SetResultProductTexture(m_CurrentProductData.m_productImageUrl));

		// Only type 1 prizes get the real-product button and store the sequence that
		// _OnRealProductBtn sends.
		if (packet.productType == 1)
		{
			NGUITools.SetActive(realProductWebviewBtn , true);
			m_rouletteResultSeq = packet.rouletteResultSeq;
		}
		else
		{
			NGUITools.SetActive(realProductWebviewBtn , false);
		}
	}
}
