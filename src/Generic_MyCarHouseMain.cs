/*
 * Runs the garage screen of a racing game: it shows the player's owned and not-owned cars in two
 * tabs, scrolls between them, and offers tuning, class upgrades, buying, unlocking, a chance
 * purchase and game start. Visible(true) builds the tab lists through CarTabProcessManager and
 * _RebuildCarListAndVisibleHaveCar, which funnels into ChagneCurrentTab. Tab changes and the end
 * of a scroll both finish in UpdateCarinfoUI, which refreshes labels, action buttons, sale mark
 * and gauge targets. Server actions follow one pattern: a handler checks the price and fills
 * m_ServerSyncTempData, a coroutine sends the request between Loading.Create and
 * Loading.ReleaseObject, and a matching *CompleteServer method applies the reply, stores the new
 * balance and rebuilds the UI. Update eases the gauge sliders toward their targets, plays the
 * class-up fireworks and turns horizontal touch drags into car scrolling unless loading, a popup
 * or the scroll lock blocks it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Awake expects a LocalizePool on this GameObject and a MyCarHouseSaleMark on saleMark. Several
/// confirmations are wired by passing this GameObject and the name of a method of this class, such
/// as "UnlockBuyOk" or "BuyGold", to PopUp.Create, so renaming those methods changes what the
/// popups reach.
/// </summary>
public class Generic_MyCarHouseMain : MonoBehaviour
{
	#region Defines

	/// <summary>
	/// Actions of the two multipurpose buttons. funcButton holds Tuning, CarClassUp or Skill for
	/// the upgrade button, and buyCarOrUnLock holds Unlock or BuyCar for the buy button.
	/// </summary>
	public enum eButtonFunc
	{
		Tuning = 0,
		CarClassUp,
		Skill,
		Unlock,
		BuyCar,
	}

	/// <summary>
	/// SetVoiceSound appends ToString() of these members to the clip paths, so renaming CHOICE or
	/// EQUIP changes which resource is loaded.
	/// </summary>
	private enum eVoice
	{
		CHOICE = 0,
		EQUIP,
		Count,
	}
	
	/// <summary>
	/// Indexes into the sprite array, so the inspector order of sprite must follow these values.
	/// Only ClassType, Class, ClassUpThrophy and CostMark are indexed in this class.
	/// </summary>
	public enum eSprite
	{
		ClassType = 0,
		Class,
		ClassUpThrophy,
		CostMark,
		GameStart,
	}
	
	/// <summary>
	/// Indexes into audioChoiceClip and audioEquipClip. The order matches carVoice, so each member
	/// picks the clip loaded from the folder of the same name.
	/// </summary>
	private enum eVoiceType
	{
		POLY = 0,
		AMBER,
		ROI,
		HELLY,
	}	

	/// <summary>
	/// Drag threshold. Update divides the frame's horizontal touch delta by 20 and scrolls only
	/// when the result passes this value, so with 1.0 a drag must cover more than 20 pixels in a
	/// single frame.
	/// </summary>
	public float m_TouchStdValue = 1.0f;
	
	
	/// <summary>
	/// Indexes slider, nextSlider, tuneGaugeBar and nextGaugeBar. MaxCount sizes the two target
	/// arrays, so both slider arrays need at least four entries because Update and the reset
	/// methods index them up to that length.
	/// </summary>
	public enum eGaugeType
	{
		Accel = 0,
		Speed,
		Oil,
		Weight,
		MaxCount,
	}
	
	/// <summary>
	/// Keeps the car, tune type and price chosen when a purchase or tune is confirmed. The
	/// completion method that runs after the network reply can then update and log that same car.
	/// Clear resets it once a buy, unlock or tune has completed.
	/// </summary>
	class ServerSyncTempData
	{
		public CarDynamicData			sendCarInfo = null;
		/// <summary>
		/// MaxCount marks that no tune is pending.
		/// </summary>
		public CRSystem.eTurningType	sendTuneType = CRSystem.eTurningType.MaxCount;
		public long						paymentGold = 0;	//기어업
		public long						paymentTrophy = 0;	//잠금해제, 구매
		
		/// <summary>
		/// Called by OnBuyOrUnLock before a new selection, and by the buy, unlock and tune
		/// completion methods after they have logged.
		/// </summary>
		public void		Clear()
		{
			sendCarInfo = null;
			sendTuneType = CRSystem.eTurningType.MaxCount;
			paymentGold = 0;
			paymentTrophy = 0;
		}
	};
	#endregion

	#region Variables
	/// <summary>
	/// Assigned by other code rather than the inspector. Visible dereferences each of these, so
	/// they must be set before the screen is shown.
	/// </summary>
	[HideInInspector] public ViewPortCar viewPortCar = null;
	[HideInInspector] public ViewPortRank viewPortRank = null;
	[HideInInspector] public TitleMenu titleMenu = null;
	[HideInInspector] public MoneyInfo moneyInfo = null;
	[HideInInspector] public TireBoard tireBoard = null;
	[HideInInspector] public MainMenu mainMenu = null;
	/// <summary>
	/// Both clip arrays are replaced by SetVoiceSound during Awake, so any values set in the
	/// inspector are overwritten.
	/// </summary>
	public AudioClip[]		audioEquipClip;
	public AudioClip[]		audioChoiceClip;
	/// <summary>
	/// Update places the class-up fireworks at the first four entries, one every half second.
	/// </summary>
	public GameObject[]		particlePos;
	public GameObject upgradeBoard = null;
	public GameObject nameBoard = null;
	public GameObject carBoard = null;
	public GameObject pageBoard = null;
	public GameObject pageMarkPrefab;
	public GameObject versusObject;
	public GameObject FreeChargeBtn;
	public UIButton upgradeButton;
	public UIButton buyButton;
	public UIButton gameStartButton;
	public UIButton leftArrowButton;
	public UIButton tuneExitButton;
	public UIButton m_GotYaButton;
	public UIButton tuneAccelButton;
	public UIButton tuneSpeedButton;
	public UIButton tuneOilButton;
	public UIButton inviteButton;
	/// <summary>
	/// slider shows the current abilities and nextSlider shows the values after the next tune.
	/// Update moves a next gauge only after its current gauge has reached its target.
	/// </summary>
	public UISlider[] slider;
	public UISlider[] nextSlider;
	public UISprite[] sprite;
	public UISprite newMark;
	public UITexture versusPic;
	public GameObject saleMark;
	
	protected MyCarHouseSaleMark  m_SaleMarkController = null;

	/// <summary>
	/// Folder and file-name stems of the voice clips. Their order must match eVoiceType.
	/// </summary>
	private string[]	carVoice = new string[] {"POLY", "AMBER", "ROI", "HELLY"};
	/// <summary>
	/// One marker sprite for each car in the current tab, rebuilt by _UpdatePageMark. SetPageMark
	/// indexes it in the order of the tab's car list, so the two must stay rebuilt together.
	/// </summary>
	private List<UISprite> pageMark = new List<UISprite>();
	public TweenAlpha tweenAlpha;
	
	/// <summary>
	/// Corner markers whose screen positions bound the area where touch drags scroll cars. See
	/// CheckPositionInSliderRect.
	/// </summary>
	public GameObject m_SliderLT = null;
	public GameObject m_SliderRB = null;
	
	public UILabel		m_lbAveoEventRate;
	
	/// <summary>
	/// m_IsPossibleCarScrolling is true when the current tab has more than one car.
	/// m_IsLockCarScrolling blocks scrolling while a scroll animation runs or while the skill,
	/// event sale or chance-result popups are open.
	/// </summary>
	private bool		m_IsPossibleCarScrolling = false;
	private bool		m_IsLockCarScrolling = false;

	public GrandPrixRateView grandPrixRateView;

	public bool isPossibleCarScrolling
	{
		get { return m_IsPossibleCarScrolling; }
		set { m_IsPossibleCarScrolling = value; }
	}
	
	public bool			isLockCarScrolling
	{
		get { return m_IsLockCarScrolling; }
		set { m_IsLockCarScrolling = value; }
	}

	/// <summary>
	/// Owns the per-tab car lists and the current tab type. Init rebuilds the lists, after which
	/// ChagneCurrentTab must be called to show them.
	/// </summary>
	CarTabProcessManager	m_CarTabProcessor = new CarTabProcessManager();
	public readonly int maxTuneLevel = CRSystem.MaxTurningLevel;
	public ClassUpGuide classUpGuide;
	public TuningAlert m_TuningAlert;
	
	/// <summary>
	/// Target fill values, each at least 0.1, that Update eases the sliders toward. tuneGaugeBar
	/// holds the current abilities and nextGaugeBar the abilities after the next tune.
	/// </summary>
	private float[] nextGaugeBar = new float[(int)eGaugeType.MaxCount];
	private float[] tuneGaugeBar = new float[(int)eGaugeType.MaxCount];

	/// <summary>
	/// Set by UpdateCarUpgradeNotifyUI and _UpdateFunctionUIDontHaveCar. Read by OnUpgrade and
	/// OnBuyOrUnLock when the buttons are pressed.
	/// </summary>
	public eButtonFunc funcButton;
	public eButtonFunc buyCarOrUnLock;

	/// <summary>
	/// Name-based lookup of labels on this GameObject. It is initialised once in Awake, and every
	/// label helper below goes through it.
	/// </summary>
	LocalizePool local;

	public TuneMax[] tuneMax;
	public GameObject[] arrowMent;
	
	private ServerSyncTempData m_ServerSyncTempData = new ServerSyncTempData();
	/// <summary>
	/// State of the class-up fireworks. UpgradeCompleteServer sets doClassUpEffect, and Update
	/// accumulates time in showParticle and counts spawned effects in showParticleCount.
	/// </summary>
	private bool doClassUpEffect;
	private float showParticle;
	private int showParticleCount;

	public UIImageButton eventCarBtn;
	public UIImageButton tradeCarBtn;
	public GameObject m_premiumMent;
	public GameObject m_LeftTouchMent;

	public GameObject m_GotYaObject;

	/// <summary>
	/// Set by GameStartCompleteServer. While true, Update returns at once, which stops the tire
	/// label, gauge easing, fireworks and touch scrolling.
	/// </summary>
	private bool	isGameStart = false;

	//-----------------------------------------------------------------
	
	private Vector3 baseUpgradeBoardPos = new Vector3(-1020.0f, 100.0f, 0.0f);
	/// <summary>
	/// Together with baseUpgradeBoardPos, these are the rest positions. _OnTuningButtonClick tweens
	/// the pieces away from them, and OnExitTune and Visible return the pieces to them.
	/// </summary>
	private Vector3 baseCarBoardPos = new Vector3(-70.0f, 26.0f, 0.0f);
	private Vector3 baseViewPortTopPos = new Vector3(-640.0f, 230.0f, 0.0f);
	
	//-----------------------------------------------------------------

	public float			m_GotYaDirectingNextTime = 0.5f;
	/// <summary>
	/// Ability values at which a gauge would read zero. GenerateGaugeBarRateByAblity subtracts them
	/// before dividing by each gauge's span.
	/// </summary>
	private static float		ms_GuagebarMinAccel = 3.0f;
	private static float		ms_GuagebarMinOil = 8.0f;
	private static float		ms_GuagebarMinSpeed = 260.0f;
	private static float		ms_GuagebarMinWeight = 1000.0f;


	//-------------------------------------------------------------------
	public UICheckbox[]		m_TabButtons = new UICheckbox[(int)CarTabProcessManager.TabType.Tab_Max];
	public CarDynamicData[] m_TabSelectedCarData =	new CarDynamicData[(int)CarTabProcessManager.TabType.Tab_Max];
	#endregion
	
	#region MonoBehaviour functions
	/// <summary>
	/// Prepares the screen once: labels, hidden Max badges and sale mark, feature-gated trade and
	/// event buttons, voice clips, the owned tab as the starting tab, and the popup result
	/// delegates later passed to the popups.
	/// </summary>
	void Awake()
	{
		if (local == null)
		{
			local = GetComponent<LocalizePool>();
			local.Init();

			// The item name label starts invisible. _UpdateFunctionUIHaveCar shows it only when a
			// held item is found.
			UILabel iteminfo = local.GetLabel("ItemName_Label");
			iteminfo.alpha = 0;
		}

		foreach (TuneMax tune in tuneMax)
		{
			NGUITools.SetActive(tune.gameObject, false);
		}

		NGUITools.SetActive(saleMark, false);

		// TradeCar버튼은 왼쪽에.. 
		if( ContentsEnableController.IsEanble( ContentsEnableController.eContentsType.TradeCar ))
		{
			NGUITools.SetActive(tradeCarBtn.gameObject, true);

		}
		else
		{
			NGUITools.SetActive(tradeCarBtn.gameObject, false);
		}

		if (Glocalization.instance.spec.enableSaleShop)
		{
			NGUITools.SetActive(eventCarBtn.gameObject, true);
		}
		else
		{
			NGUITools.SetActive(eventCarBtn.gameObject, false);
		}

		VisibleHelpArrow();

		newMark.alpha = 1.0f;
		
		// Falls back to a child ClassUpGuide when the inspector field is empty, since the next
		// line needs it.
		if (classUpGuide == null)
			classUpGuide = GetComponentInChildren<ClassUpGuide>();
		classUpGuide.Visible(false);
		SetVoiceSound();
		m_premiumMent.gameObject.SetActive(false);
		m_LeftTouchMent.gameObject.SetActive(false);

		// Sets the tab field directly without ChagneCurrentTab, so no car lists or viewport cars
		// are built yet. Visible(true) builds them.
		m_CarTabProcessor.tabType = CarTabProcessManager.TabType.Tab_Have;

		// The delegates are built once here and passed to the popup Create calls, so each popup
		// reports back to the matching handler of this instance.
		m_EventSalePopupResultHandle = new PopupStd.ResultHandle(OnEventSalePopupResult);
		m_TradeCarPopupResultHandle = new PopupStd.ResultHandle(OnTradeCarPopupResult);
		m_RClassSkillPopupResultHandle = new PopupStd.ResultHandle(OnRClassSkillPopupResult);
		m_TireEmpityPopupResponse = new PopupStd.ResultHandle(OnTireEmpityPopupResult);
		// saleMark must carry MyCarHouseSaleMark, because _UpdateSaleMarkUI calls it for every car
		// shown.
		m_SaleMarkController = saleMark.GetComponent<MyCarHouseSaleMark>();
		isGameStart = false;
	}

	void Start()
	{
	}

	/// <summary>
	/// Seeds the owned tab's remembered car with CRSystem's current car, found by name.
	/// Visible(true) and OnUpdateCarDataList call it before rebuilding the lists.
	/// </summary>
	private void	_GenerateCurrentHaveCarData()
	{
		string currentHaveCarName = CRSystem.instance.carName;
		CarDynamicData carInfo = CarInfoManager.instance.GetCarDataByName( currentHaveCarName );
		m_TabSelectedCarData[ (int)CarTabProcessManager.TabType.Tab_Have ] = carInfo;
	}

	/// <summary>
	/// Reads the slot of the current tab. After a tab change it returns that tab's car, unlike game
	/// start, which always reads the owned tab's slot.
	/// </summary>
	CarDynamicData	GetCurrentSelectedCarData()
	{
		return m_TabSelectedCarData[(int)m_CarTabProcessor.tabType];
	}
	
	CarTabProcessManager.TabType	GetCurrentTabType()
	{
		return m_CarTabProcessor.tabType;
	}
	
	/// <summary>
	/// Changes only the current tab's slot. OnViewPortCarMoveFinish uses it after a scroll.
	/// </summary>
	void	SetCurrentSelectedCarData(CarDynamicData CarData)
	{
		m_TabSelectedCarData[(int)m_CarTabProcessor.tabType] = CarData;
	}
	
	void	SetSelectedCarData(CarTabProcessManager.TabType type, CarDynamicData CarData)
	{
		m_TabSelectedCarData[(int)type] = CarData;
	}
	
	CarDynamicData	GetSelectedCarData(CarTabProcessManager.TabType TabType)
	{
		return m_TabSelectedCarData[(int)TabType];
	}

	/// <summary>
	/// Zeros both slider sets and their targets, so gauges animate up from empty when the next car
	/// is shown.
	/// </summary>
	public void	_ResetGaugeBarUI()
	{
		_ResetCurrentGaugeBarUI();
		_ResetNextGaugeBarUI();
	}

	public void	_ResetCurrentGaugeBarUI()
	{
		for(int k=0; k<tuneGaugeBar.Length; k++)
		{
			slider[k].sliderValue = 0.0f;
			tuneGaugeBar[k] = 0.0f;
		}
	}

	/// <summary>
	/// Used when the tuning panel closes, so the next-level gauges start empty the next time it
	/// opens.
	/// </summary>
	public void	_ResetNextGaugeBarUI()
	{
		for(int k=0; k<nextGaugeBar.Length; k++)
		{
			nextSlider[k].sliderValue = 0.0f;
			nextGaugeBar[k] = 0.0f;
		}
	}
	
	#region Visible
	/// <summary>
	/// Showing counts the visit, resets gauges, sets up title and buttons, rebuilds the car lists
	/// around CRSystem's current car and runs notice popups. Hiding writes the owned tab's selected
	/// car name back to CRSystem as the chosen car.
	/// </summary>
	public void Visible(bool flag)
	{
		NGUITools.SetActive(gameObject, flag);
		NGUITools.SetActive(viewPortCar.gameObject, flag);

		// Called in both branches, so the money display follows the screen's visibility.
		moneyInfo.Init(flag);

		if (flag)
		{
			CRSystem.instance.myCarHouseEnterCount++;
			_ResetGaugeBarUI();
			titleMenu.title = "Garage";
			titleMenu.comment = "EmptyKey";
			titleMenu.clockSprite.enabled = false;
			NGUITools.SetActive(tireBoard.gameObject, false);
			NGUITools.SetActive(viewPortRank.gameObject, false);
			
			EnableControlButtons(true);
			
			NGUITools.SetActive(inviteButton.gameObject, false);
			
			NGUITools.SetActive(buyButton.gameObject, false);
			NGUITools.SetActive(m_GotYaButton.gameObject, false);
			SetTireCountUI(CRSystem.instance.tireCount);
			NGUITools.SetActive(leftArrowButton.gameObject, true);
			NGUITools.SetActive(pageBoard, true);
			NGUITools.SetActive(nameBoard, true);
			mainMenu.VisibleOptionButton(false);
			
			viewPortCar.Init(ViewPortCar.eUseViewPort.MyCarRoom);
			
			//값이 없으니 만들어 줍니다.
			_GenerateCurrentHaveCarData();
			
			CarDynamicData carInfo = GetSelectedCarData(CarTabProcessManager.TabType.Tab_Have);
			_RebuildCarListAndVisibleHaveCar(carInfo);
			
			
			// Runs after the rebuild, so it counts the not-owned list that Init just produced. An
			// empty list unchecks that tab and disables its collider.
			DontHaveCarBtnEnable();
			
			isLockCarScrolling = false;
			SettingVersusMode();
			
			VisibleHelpArrow();
			Debug.Log("MyCar Visible");
			
			// Snapping the panels to their rest positions makes the screen open with the tuning
			// panel closed, even if it was left open or mid-tween.
			upgradeBoard.transform.localPosition = baseUpgradeBoardPos;
			
			carBoard.transform.localPosition = baseCarBoardPos;
			
			viewPortCar.viewPortPos[(int)ViewPortCar.eViewPortPosition.MyCarRoom_TopLeft].localPosition = baseViewPortTopPos;
			
			// 공지팝업 표시 상황설정
			NotifyPopupManager.instance.Execute(NotifyPopupDatabase.eStageType.MyCarHouse);

			grandPrixRateView.UpdateRateLabel();
		}
		else
		{
			// The owned tab's selection is the car sent as chosen. Without one, the name CRSystem
			// already holds is looked up and written back unchanged.
			CarDynamicData carData = m_TabSelectedCarData[ (int)CarTabProcessManager.TabType.Tab_Have ];
			if (carData == null)
			{
				// 이 처리는 언제 사용되는 처리인지 알 수가 없지만..일단 호환 유지용으로 삽입..
				carData = CarInfoManager.instance.GetCarDataByName( CRSystem.instance.carName );
			}
			CRSystem.instance.carName = carData.carName;
			Debug.Log("Send Select Car : " + carData.carName);
		}
	}
	
	/// <summary>
	/// Checks only the checkbox at the tab's index and unchecks the others, so m_TabButtons must be
	/// ordered like TabType.
	/// </summary>
	void	_ChangeTabButtonsUI(CarTabProcessManager.TabType tabType)
	{
		for(int k=0; k<m_TabButtons.Length; k++)
		{
			UICheckbox	uiCheckBox = m_TabButtons[k];
			if( k == (int)tabType)
			{
				uiCheckBox.isChecked = true;
			}
			else
			{
				uiCheckBox.isChecked = false;
			}
		}
	}
	
	/// <summary>
	/// Scrolling needs at least two cars. With 0 or 1 car, CheckPossibleCarMove rejects arrow
	/// presses and drags.
	/// </summary>
	void	_GeneratePosibleCarMove(int CarCount)
	{
		isPossibleCarScrolling = (CarCount <= 1) ? false : true;
	}
	
	/// <summary>
	/// DestroyImmediate removes the old markers within this frame, before _UpdatePageMark adds new
	/// ones under pageBoard.
	/// </summary>
	void	_ReleasePageMark() 
	{
		foreach( UISprite temp in pageMark)
		{
			DestroyImmediate(temp.gameObject);
		}
		pageMark.Clear();		
	}
	
	/// <summary>
	/// Creates one marker per car, spaced 25 units apart and scaled to 18, then centres the row by
	/// moving pageBoard.
	/// </summary>
	void	_UpdatePageMark(List<CarDynamicData> carinfoList)
	{
		_ReleasePageMark();
		
		const float pageMarkPoint = 25;
		const float pageMarkScale = 18;
		for( int j = 0; j < carinfoList.Count; j++)
		{
			GameObject pageMarkObj = (GameObject)Instantiate ( pageMarkPrefab );
			if(pageMarkObj == null)
			{
				continue;
			}
			
			UISprite pageSprite = pageMarkObj.GetComponent<UISprite>();
			pageMarkObj.transform.parent = pageBoard.transform;
			pageMarkObj.name = j+"_PageMark";
			pageMarkObj.transform.localPosition = new Vector3(j*pageMarkPoint, 0f, 0f);
			pageMarkObj.transform.localScale = new Vector3(pageMarkScale, pageMarkScale, 1f);
			pageSprite.depth = 344;
			pageMark.Add(pageSprite);
		}
		
		// Shifts the board left by half the row width. With 4 cars the marks sit at x 0, 25, 50
		// and 75, and the board moves to x = -(4*25)*0.5 = -50.
		float point = -(pageMark.Count * pageMarkPoint) * 0.5f; 
		Vector3 pos = pageBoard.transform.localPosition;
		pageBoard.transform.localPosition = new Vector3(point, pos.y, pos.z);
	}
	
	/// <summary>
	/// Switches the viewport to a tab's car list. Without Force, it returns after fixing the
	/// checkboxes when the tab is already current. Otherwise it rebuilds page marks, scroll
	/// permission and viewport cars, then shows the remembered car for the tab or the first car of
	/// the list.
	/// </summary>
	void	ChagneCurrentTab(CarTabProcessManager.TabType TabType
							 , bool Force)
	{
		if( TabType == CarTabProcessManager.TabType.Tab_Max )
		{
			Debug.LogError("ChagneCurrentTab");
			return ;
		}
		
		// Runs before the early return, so a click on the already-current tab still leaves only
		// that tab's checkbox checked.
		_ChangeTabButtonsUI( TabType );
		
		if( !Force )
		if( m_CarTabProcessor.tabType == TabType )
		{
			return ;
		}
		
		CarTabProcessManager.TabType OldTabType = m_CarTabProcessor.tabType;
		m_CarTabProcessor.tabType = TabType;
		
		List<CarDynamicData> carinfo = m_CarTabProcessor.GetCurrentTabTypeCarList();
		_UpdatePageMark( carinfo );
		
		_GeneratePosibleCarMove( carinfo.Count );
		
		viewPortCar.ClearCarList();
		
		DontHaveCarBtnEnable();
		
		// An empty tab switches back to the owned tab through OnHaveCarList. If the owned tab
		// itself is empty, that nested call returns early because tabType is already Tab_Have.
		if( carinfo.Count == 0 )
		{
			OnHaveCarList();
			Debug.Log("Tabcar count is zero");
			return ;
		}

		for (int i = 0; i < carinfo.Count; ++i)
		{
			CarDynamicData info = carinfo[i];
			viewPortCar.CreateCar(info);
		}
		
		// The remembered car must be in this list for VisibleCar to find it by name, which is why
		// the rebuild helpers reset the not-owned slot to null.
		CarDynamicData showCarData = m_TabSelectedCarData[ (int)TabType ];
		if(showCarData == null)
		{
			showCarData = carinfo[0];
			m_TabSelectedCarData[ (int)TabType ] = showCarData;
		}
		viewPortCar.VisibleCar(showCarData.carName, true, true);
		UpdateCarinfoUI(showCarData);
	}
	
	/// <summary>
	/// When the not-owned list is empty, unchecks and disables its tab checkbox. It does nothing
	/// while that tab is current. SetEnableTabButtonUI(true) re-enables all tab colliders,
	/// including this one.
	/// </summary>
	public void	DontHaveCarBtnEnable()
	{
		if(m_CarTabProcessor.tabType == CarTabProcessManager.TabType.Tab_DontHave)
		{
			return ;
		}
		
		int DontHaveCarCount = m_CarTabProcessor.GetCarListCountByTabType( CarTabProcessManager.TabType.Tab_DontHave );
		if(DontHaveCarCount == 0)
		{
			UICheckbox uiCheckBox = m_TabButtons[(int)CarTabProcessManager.TabType.Tab_DontHave];
			uiCheckBox.isChecked = false;
			uiCheckBox.collider.enabled = false;
		}
	}
	
	#endregion

	/// <summary>
	/// Order per frame: the game-start freeze check, tire label, gauge easing and fireworks run
	/// first, then touch scrolling runs only if no loading screen, popup or hidden arrow blocks it.
	/// </summary>
	void Update()
	{
		if (isGameStart)
		{
			return;
		}

		// SetTireCountUI writes the label only when the count changes, so calling it every frame
		// costs little.
		SetTireCountUI(Timer.instance.tireCount);
		
		for (int tuneKind = 0; tuneKind < tuneGaugeBar.Length; ++tuneKind)
		{
			// MoveTowards limits each frame's change to Time.deltaTime, so a gauge moves at most
			// one full unit per second. For example, 0 to 0.6 takes 0.6 s.
			slider[tuneKind].sliderValue = Mathf.MoveTowards(slider[tuneKind].sliderValue, tuneGaugeBar[tuneKind], Time.deltaTime);
			// The next-level gauge starts moving only once the current gauge has caught up, which
			// gives a two-step fill.
			if (Mathf.Approximately (slider [tuneKind].sliderValue, tuneGaugeBar [tuneKind])) {
				nextSlider [tuneKind].sliderValue = Mathf.MoveTowards (nextSlider [tuneKind].sliderValue, nextGaugeBar [tuneKind], Time.deltaTime);
			}	
		}
		
		if (doClassUpEffect == true)
		{
			// A firework spawns every half second. The first four go to particlePos entries with z
			// set to -1, and the fourth spawn ends the effect in the same frame. This gives spawns
			// at about 0.5, 1.0, 1.5 and 2.0 s.
			showParticle += Time.deltaTime;
			if (showParticle > 0.5f)
			{
				showParticle = 0;
				GameObject go = Instantiate (Resources.Load ("Prefabs/fireworks_2d")) as GameObject;
				if (showParticleCount < 4)
				{
					go.transform.position = particlePos[showParticleCount].transform.position;
					Vector3 vec = go.transform.localPosition;
					vec.z = -1.0f;
					go.transform.localPosition = vec;
					showParticleCount++;
				}
			}
			if (showParticleCount >= 4)
			{
				doClassUpEffect = false;
				showParticle = 0;
				showParticleCount = 0;
			}
		}
		
		//if loading or any popup is shown, do not process touch
		if (Loading.currentLoading != null)
			return;
		
		if (PopUp.GetCurrentPopUp() != null)
			return;
		
		// _UpgradeFormWithoutUISwitch(false) hides the left arrow while the tuning panel is open,
		// so this check also blocks scrolling there.
		if (!NGUITools.GetActive(leftArrowButton.gameObject))
			return;
		
		// Car Move !!
		if (CheckPossibleCarMove() == false) return ;

		if (Input.touchCount > 0)
		{
			if ( Input.GetTouch(0).phase == TouchPhase.Moved )
			{
				// Only the touch's current position is tested against the rectangle, so a drag
				// counts while the finger is inside it.
				if( CheckPositionInSliderRect( Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0.0f ) == true )
				{
					Vector2 position = Input.GetTouch(0).deltaPosition;
					float vx = position.x;
					
					vx = vx / 20;
					
					// A leftward drag (negative delta) goes through OnRightArrow, and a rightward
					// drag through OnLeftArrow.
					if( vx < -m_TouchStdValue )
					{
						OnRightArrow();
					}
					else if( m_TouchStdValue < vx )
					{
						OnLeftArrow();
					}
				}
			}
		}
	}

	/// <summary>
	/// Loads "Character VOX/&lt;name&gt;/&lt;name&gt;_VOX_EQUIP" and "..._VOX_CHOICE" from
	/// Resources for each carVoice entry. Resources.Load returns null for a missing path, leaving
	/// that slot empty.
	/// </summary>
	void	SetVoiceSound()
	{
		// 장착 사운드
		audioEquipClip = new AudioClip[carVoice.Length];
		
		for(int k=0; k<carVoice.Length; k++)
		{
			StringBuilder sbuilder = new StringBuilder(); 
			sbuilder.Append("Character VOX/");
			sbuilder.Append(carVoice[k]);
			sbuilder.Append("/");
			sbuilder.Append(carVoice[k]);
			sbuilder.Append("_VOX_");
			sbuilder.Append(eVoice.EQUIP.ToString());
			
			audioEquipClip[k] = (AudioClip) Resources.Load(sbuilder.ToString());
		}
		
		// 선택 사운드
		audioChoiceClip = new AudioClip[carVoice.Length];
		
		for(int k=0; k<carVoice.Length; k++)
		{
			StringBuilder sbuilder = new StringBuilder(); 
			sbuilder.Append("Character VOX/");
			sbuilder.Append(carVoice[k]);
			sbuilder.Append("/");
			sbuilder.Append(carVoice[k]);
			sbuilder.Append("_VOX_");
			sbuilder.Append(eVoice.CHOICE.ToString());
			
			audioChoiceClip[k] = (AudioClip) Resources.Load(sbuilder.ToString());
		}
	}

	void	OntrophyFreeCharge()
	{
		// do not use
		GameObject webObj = Instantiate (Resources.Load("UI/Prefabs/WebView")) as GameObject;
		NoticeUrl noticeUrl = webObj.GetComponent <NoticeUrl>();
		noticeUrl.Show("http://mobilenotice.example/notice/", true);
	}

	/// <summary>
	/// Matches the car name exactly, including case, and plays the clip at the world origin. Any
	/// other name plays nothing.
	/// </summary>
	public void		PlayChoiceVoice( CarDynamicData carInfo )
	{
		switch( carInfo.carName )
		{
		case "Amber":
			AudioSource.PlayClipAtPoint (audioChoiceClip[(int)eVoiceType.AMBER], Vector3.zero);
			break;
		case "Roy":
			AudioSource.PlayClipAtPoint (audioChoiceClip[(int)eVoiceType.ROI], Vector3.zero);
			break;
		case "Poli":
			AudioSource.PlayClipAtPoint (audioChoiceClip[(int)eVoiceType.POLY], Vector3.zero);
			break;
		case "helly":
			AudioSource.PlayClipAtPoint (audioChoiceClip[(int)eVoiceType.HELLY], Vector3.zero);
			break;
		}
	}

	/// <summary>
	/// Uses the same name mapping as PlayChoiceVoice, with the equip clips.
	/// </summary>
	public void		PlayEquipVoice( CarDynamicData carInfo )
	{
		switch( carInfo.carName )
		{
		case "Amber":
			AudioSource.PlayClipAtPoint (audioEquipClip[(int)eVoiceType.AMBER], Vector3.zero);
			break;
		case "Roy":
			AudioSource.PlayClipAtPoint (audioEquipClip[(int)eVoiceType.ROI], Vector3.zero);
			break;
		case "Poli":
			AudioSource.PlayClipAtPoint (audioEquipClip[(int)eVoiceType.POLY], Vector3.zero);
			break;
		case "helly":
			AudioSource.PlayClipAtPoint (audioEquipClip[(int)eVoiceType.HELLY], Vector3.zero);
			break;
		}
	}

	/// <summary>
	/// The start button must carry MyCarhouseStartButton, which switches its look between versus
	/// and normal play.
	/// </summary>
	void	_UpdateStartButtonUI(bool isVersusPlayMode)
	{
		MyCarhouseStartButton buttonObject = gameStartButton.GetComponent<MyCarhouseStartButton>();
		buttonObject.UpdateUI( isVersusPlayMode );
	}
	
	/// <summary>
	/// In versus play, shows the opponent panel and the versus start button, and fills in the
	/// opponent's nickname and picture from the rank data for the current level and opponent
	/// account. Any other mode hides the panel.
	/// </summary>
	void	SettingVersusMode()
	{
		switch (CRSystem.instance.playMode)
		{
		case CRSystem.ePlayMode.VersusPlay:
			{
				NGUITools.SetActive(versusObject, true);
				_UpdateStartButtonUI(true);
				
				CRSystem.RankData rankInfo = CRSystem.instance.GetRankInfo(CRSystem.instance.playLevel, CRSystem.instance.versusAccountSeq);
				if( rankInfo != null )
				{
					UILabel nameLabel = local.GetLabel("VersusName_Label");
					nameLabel.text = rankInfo.nickname;
					LoadProfileImage(rankInfo.imageUrl);
				}
				break;
			}
			
		case CRSystem.ePlayMode.NormalPlay:
		default:
			NGUITools.SetActive(versusObject, false);
			_UpdateStartButtonUI(false);
			break;
		}
	}

	public void LoadProfileImage(string url)
	{
		StartCoroutine(LoadingProfileImage(url));
	}

	private IEnumerator LoadingProfileImage(string url)
	{
		WWW www = new WWW(url);
		
		yield return www;
		
		if( www.error == null)
		{
			Material mat = new Material(Shader.Find("Unlit/Texture"));
			mat.mainTexture = www.texture;
			
			versusPic.material = mat;
		}
	}
	
	/// <summary>
	/// Hides the help arrows once CRSystem.isFirstArrow is 1. Any other value leaves them as they
	/// are.
	/// </summary>
	private void		VisibleHelpArrow()
	{
		if( CRSystem.instance.isFirstArrow == 1)
		{
			foreach(GameObject arrow in arrowMent)
			{
				NGUITools.SetActive(arrow, false);
			}
		}
	}
	
	void	_VisibleMissionCommentUI(bool Flag)
	{
		local.SetLabelActive( "Mission_Label", Flag );
	}
	
	/// <summary>
	/// Robot cars show a "RobocarMessage" naming the car until their mission is complete. Other
	/// cars show their mission type's localized text only when not owned, a mission car and not yet
	/// complete. In every other case the label is hidden.
	/// </summary>
	void	UpdateMissionCommentUI(CarDynamicData info)
	{
		if (info.isRobot == true)
		{
			if (info.IsComplateMission == false)
			{
				_VisibleMissionCommentUI( true );

				// The key "CarName_" plus the car name gives the localized display name that fills
				// the message's {0}.
				string key1 = "CarName_" + info.carName;
				string carName = Localization.instance.Get(key1);
				UILabel missionComment = local.GetLabel("Mission_Label");
				if (missionComment != null)
				{
					string comment = Localization.instance.Get("RobocarMessage");
					comment = string.Format(comment, carName);
					missionComment.text = comment;
				}
				
			}
			else
			{
				_VisibleMissionCommentUI( false );
			}
			return;
		}
		
		if ((info.isHaveCar == true) || (info.isMission == false))
		{
			_VisibleMissionCommentUI( false );
			return;
		}
		
		if (info.IsComplateMission == true)
		{
			_VisibleMissionCommentUI( false );
		}
		else
		{
			_VisibleMissionCommentUI( true );
			UILabel missionComment = local.GetLabel("Mission_Label");
			missionComment.text = Localization.instance.Get(info.missionType.ToString());
		}
	}
	
	void	CarListRecvFailServer()
	{
		Debug.Log("[CarListRecvFailServer]");
		Loading.ReleaseObject();
	}

	/// <summary>
	/// Last count written to the tire label. It starts at 0, so a count of 0 leaves the label as
	/// authored until the count changes.
	/// </summary>
	long	_tireCount;
	
	void	SetTireCountUI(long tireCount)
	{
		if(_tireCount != tireCount)
		{
			UILabel tireLabel = local.GetLabel("TireCount_Label");
			if (tireLabel != null)
			{
				tireLabel.text = tireCount.ToString();
			}
			
			_tireCount = tireCount;
		}
	}
	
	#region Upgrade
	/// <summary>
	/// Gold price of the class after the car's current one. While a class-up event is active and
	/// has data for that class, the event price replaces it.
	/// </summary>
	int		_GetNextClassUpgradeCost( CarDynamicData info )
	{
		CarData.UpgradeCostDB upgradeCostDB = CarData.CarDataBase.instance.upgradeCostDB;
		CRSystem.eCarClassType NextLevelClassType = info.GetUserNextLevelClassType();
		int cost = upgradeCostDB.GetUpgradeCost( NextLevelClassType );
		
		if(EventDataBase.instance.carClassUpDataBase.isEventActive)
		{
			EventCarClassUpData eventData = EventDataBase.instance.carClassUpDataBase.GetData( NextLevelClassType );
			if(eventData != null)
			{
				cost = eventData.cost;
			}
		}
		
		return cost;
	}
	
	/// <summary>
	/// Chooses the upgrade button's action for an owned car. R class opens the skill popup. Full
	/// tuning at max class shows a completed label. Full tuning below max class offers a class
	/// upgrade with its price and guide. Anything else offers tuning, with the tuning alert.
	/// </summary>
	void	UpdateCarUpgradeNotifyUI( CarDynamicData info )
	{
		if (info == null)
			return ;
		
		classUpGuide.Visible(false);
		
		UILabel itemCount;
		// The R check comes first, so an R car never reaches the tuning or class-up branches.
		if (info.userCarClassType == CRSystem.eCarClassType.R )
		{
			
			m_TuningAlert.Visible(false);
			upgradeButton.isEnabled = true;
			sprite[(int)eSprite.ClassUpThrophy].alpha = 0;
			
			itemCount = local.GetLabel("ClassUpgradeCount_Label");
			itemCount.alpha = 0;
			local.SetLocalize("Upgrade_Label", "SetSkill");
			funcButton = eButtonFunc.Skill;
			tweenAlpha.enabled = false;
		}
		else if (info.IsMaxTuneup())
		{
			m_TuningAlert.Visible(false);
			
			if( info.IsMaxClassType() )
			{
				tweenAlpha.alpha = 0;
				upgradeButton.isEnabled = true;
				sprite[(int)eSprite.ClassUpThrophy].alpha = 0;
				
				
				itemCount = local.GetLabel("ClassUpgradeCount_Label");
				itemCount.alpha = 0;
				local.SetLocalize("Upgrade_Label", "TuningComplete");
				tweenAlpha.enabled = false;
				funcButton = eButtonFunc.Tuning;
			}
			else
			{
				tweenAlpha.enabled = true;
				upgradeButton.isEnabled = true;
				sprite[(int)eSprite.ClassUpThrophy].alpha = 1;
				
				
				itemCount = local.GetLabel("ClassUpgradeCount_Label");
				
				itemCount.alpha = 1.0f;	
				
				int cost = _GetNextClassUpgradeCost(info);
				itemCount.text = cost.ToString();
				
				Debug.Log("Cost : " + cost + "ClassType : " + info.userCarClassType);
				
				local.SetLocalize("Upgrade_Label", "UpgradeTitle");
				classUpGuide.Visible(true, info.carName, info.userCarClassType - 1, info.carIconAtlasName);
				funcButton = eButtonFunc.CarClassUp;
			}
		}
		else
		{
			m_TuningAlert.Visible(true);
			
			tweenAlpha.enabled = true;
			
			upgradeButton.isEnabled = true;
			local.SetColor("Upgrade_Label", new Color(1.0f, 1.0f, 1.0f, 1.0f));
			
			sprite[(int)eSprite.ClassUpThrophy].alpha = 0;
			local.SetLocalize("Upgrade_Label", "Tuning");
			
			itemCount = local.GetLabel("ClassUpgradeCount_Label");
			itemCount.alpha = 0;	
			funcButton = eButtonFunc.Tuning;
		}
	}
	#endregion

	#region Button callback
	/// <summary>
	/// Turns the colliders of the event, trade and tab buttons on or off together. Scrolling and
	/// the tuning panel use it to block those inputs.
	/// </summary>
	void	SetEnableTabButtonUI(bool bEnable)
	{
		eventCarBtn.collider.enabled = bEnable;
		tradeCarBtn.collider.enabled = bEnable;
		for(int k=0; k<m_TabButtons.Length; k++)
		{
			m_TabButtons[k].collider.enabled = bEnable;
		}
	}
	
	/// <summary>
	/// Stores the owned tab's car as CRSystem's car. With tires left, it starts at once for a
	/// versus match with a match number, asks drive or hurdle mode in a popup when hurdle mode is
	/// enabled, or starts drive mode. With no tires, it opens the empty-tire popup.
	/// </summary>
	public void OnGameStart()
	{
		CarDynamicData carInfo = GetSelectedCarData( CarTabProcessManager.TabType.Tab_Have );
		CRSystem.instance.carName = carInfo.carName;
		
		if( CRSystem.instance.tireCount > 0 )
		{
			if ((CRSystem.instance.playMode == CRSystem.ePlayMode.VersusPlay) &&
				(CRSystem.instance.versusMatchNo != 0))
			{
				RquestGameStart();
			}
			else if ( ContentsEnableController.IsEanble( ContentsEnableController.eContentsType.HurdleMode ) )
			{
				// hurdle contents enable check 
				GameObject popup = Instantiate(Resources.Load("UI/Prefabs/DriveModeInfo")) as GameObject;
				if(popup == null)
				{
					Debug.Log("UI/Prefabs/DriveModeInfo is Not Exist");
					Debug.Break();
				}
				
				DriveModeInfo driveMode = popup.GetComponent<DriveModeInfo>();
				driveMode.m_delDriveMode += new DriveModeInfo.DEL_DriveModeSelect(GameStart_DriveMode);
				driveMode.m_delHurdleMode += new DriveModeInfo.DEL_DriveModeSelect(GameStart_HurdleMode);
				
				// The mode popup goes under the object tagged Popup when one exists, at z -10 with
				// identity rotation and unit scale.
				GameObject popupRoot = GameObject.FindGameObjectWithTag("Popup");
				if (popupRoot != null)
				{
					popup.transform.parent = popupRoot.transform;
					popup.transform.localPosition = new Vector3(0.0f, 0.0f, -10.0f);
					popup.transform.localRotation = Quaternion.identity;
					popup.transform.localScale = Vector3.one;
					
				}
			}
			else
			{
				GameStart_DriveMode();
			}
			
			// Disabled on every path with tires left, including the mode popup, so further taps
			// cannot send another request. RequestGameStart re-enables it on failure.
			gameStartButton.collider.enabled = false;
		}
		else
		{
			TireEmpityPopup tireEmpityPopup = TireEmpityPopup.Create( m_TireEmpityPopupResponse );
		}
	}
	
	/// <summary>
	/// Invite opens the invite menu, and tire charge opens the tire shop through BuyTireOk. Other
	/// states do nothing.
	/// </summary>
	private void OnTireEmpityPopupResult(PopupResult Result)
	{
		TireEmpityPopup.ResultData result = Result.resultParam as TireEmpityPopup.ResultData;
		if( result.state == TireEmpityPopup.ResultData.eState.ClickInvite )
		{
			// go to invite page
			mainMenu.OnInvite();
		}
		else if( result.state == TireEmpityPopup.ResultData.eState.ClickTireCharge )
		{
			// 1. click get item
			// 2. reget tire info
			BuyTireOk();
		}
	}
	
	/// <summary>
	/// Drive mode plays at the Normal level and hurdle mode at Hard. Both then send the same start
	/// request.
	/// </summary>
	void	GameStart_DriveMode()
	{
		CRSystem.instance.playLevel = CRSystem.ePlayLevel.Normal;
		RquestGameStart();
	}
	
	void	GameStart_HurdleMode()
	{
		CRSystem.instance.playLevel = CRSystem.ePlayLevel.Hard;
		RquestGameStart();
	}
	
	/// <summary>
	/// Always uses the owned tab's car, whatever tab is on screen.
	/// </summary>
	void	RquestGameStart()
	{
		CarDynamicData info = GetSelectedCarData( CarTabProcessManager.TabType.Tab_Have );
		StartCoroutine(RequestGameStart(info.index, info.carSeq));
	}

	/// <summary>
	/// The command is destroyed and loading released before the result is read, so the error popup
	/// or completion runs with the loading screen gone.
	/// </summary>
	IEnumerator RequestGameStart(int carIndex, long carSeq)
	{
		Loading.Create (string.Empty);
		ODGameStartCommand command = OANetCommand.MakeInstance<ODGameStartCommand> ();
		command.Init (carIndex, carSeq);
		
		yield return StartCoroutine (ODNetCommandDispatcher.instance.DispatchSync (command));
		
		ResponseResult result = command.responseResult;
		
		command.DestroyInstance ();
		Loading.ReleaseObject ();
		
		if (result.isSuccess)
		{
			GameStartCompleteServer ();
		} 
		else
		{
			// Failure re-allows Update processing and re-enables the start button collider
			// disabled in OnGameStart.
			isGameStart = false;
			gameStartButton.collider.enabled = true;
			PopUp.Create (PopUp.eStyle.Done, null, string.Empty, string.Empty, result.errorCode);
		}
	}

	/// <summary>
	/// Applies the stored HTTP_GameStart reply to CRSystem for the owned car, refreshes the tire
	/// count and spawns the number effect on the start button. It then freezes Update through
	/// isGameStart and hands over to viewPortCar.OnStart.
	/// </summary>
	public void GameStartCompleteServer()
	{
		Debug.Log ("[ViewPortCar::GameStartCompleteServer]");
		
		Loading.ReleaseObject ();
		
		CarDynamicData carData = GetSelectedCarData (CarTabProcessManager.TabType.Tab_Have);
		HTTP_GameStart recvData = (HTTP_GameStart)HTTP_Recv.instance.GetRecvData ("HTTP_GameStart");
		CRSystem.instance.UpdateServerData (recvData, carData);
		SetTireCountUI (CRSystem.instance.tireCount);
		
		GameObject eff_startNumber = (GameObject)Resources.Load ("UI/Prefabs/EffectNumber");
		GameObject clone = Instantiate (eff_startNumber) as GameObject;
		GOStatic.SetParent (clone, gameStartButton.gameObject);
		
		isGameStart = true;

		viewPortCar.OnStart();
	}
	
	/// <summary>
	/// Dispatches by funcButton as set in UpdateCarUpgradeNotifyUI. The skill path locks scrolling
	/// until OnRClassSkillPopupResult unlocks it.
	/// </summary>
	void	OnUpgrade()
	{
		// OnExitTune disables this collider, so it is re-enabled before any panel can open.
		tuneExitButton.collider.enabled = true;
		if( funcButton == eButtonFunc.Tuning )
		{
			_OnTuningButtonClick();
		}
		else if( funcButton == eButtonFunc.CarClassUp )
		{
			_OnCarClassUpgradeButtonClick();
		}
		else if( funcButton == eButtonFunc.Skill )
		{
			// r 클래스
			isLockCarScrolling = true;
			
			CarDynamicData originCarData = GetCurrentSelectedCarData();
			XClassPop.Create( originCarData, m_RClassSkillPopupResultHandle );
		}
	}
	
	void	OnRClassSkillPopupResult(PopupResult Result)
	{
		isLockCarScrolling = false;
	}
	
	void	OnFinishMoveUpgradeForm()
	{
		Debug.Log("OnFinishMoveUpgradeForm");
	}
	
	/// <summary>
	/// Shows or hides the browsing controls: tabs, page marks, name board, left arrow and control
	/// buttons. Showing restores the mission comment; hiding also clears the class guide, tuning
	/// alert and mission text.
	/// </summary>
	void	_UpgradeFormWithoutUISwitch(bool Flag)
	{
		SetEnableTabButtonUI(Flag);
		
		NGUITools.SetActive(pageBoard,Flag);
		NGUITools.SetActive(nameBoard, Flag);
		NGUITools.SetActive(leftArrowButton.gameObject, Flag);
		
		EnableControlButtons(Flag);
		
		if( Flag == true )
		{
			UpdateMissionCommentUI(GetCurrentSelectedCarData());
		}
		else
		{
			classUpGuide.Visible(false);
			m_TuningAlert.Visible(false);
			_VisibleMissionCommentUI(false);
		}
	}
	
	/// <summary>
	/// Hides the browsing controls, fills the tuning panel for the current car and tweens three
	/// pieces over 0.5 s. The panel moves from x -1020 to -245, the car board from -70 to 240, and
	/// the viewport corner from -640 to -40.
	/// </summary>
	void	_OnTuningButtonClick()
	{
		_UpgradeFormWithoutUISwitch(false);
		
		NGUITools.SetActive(upgradeBoard, true);
		
		CarDynamicData originCarData = GetCurrentSelectedCarData();
		UpdateUpgradeFormUI(originCarData);
		
		upgradeBoard.transform.localPosition = baseUpgradeBoardPos;
		TweenPosition tween 
		= TweenPosition.Begin(upgradeBoard, 0.5f, new Vector3(-245.0f, 100.0f, 0.0f));	//245
		tween.method = UITweener.Method.EaseInOut;
		tween.eventReceiver = this.gameObject;
		tween.callWhenFinished = "OnFinishMoveUpgradeForm";
		
		carBoard.transform.localPosition = baseCarBoardPos;
		TweenPosition carBoardTween =
			TweenPosition.Begin(carBoard, 0.5f, new Vector3(240.0f, 26.0f, 0.0f));	//240
		carBoardTween.method = UITweener.Method.EaseInOut;
		
		//ViewPortCar level2
		GameObject viewPortTopLeft = viewPortCar.viewPortPos[(int)ViewPortCar.eViewPortPosition.MyCarRoom_TopLeft].gameObject;
		TweenPosition viewPortTween =
			TweenPosition.Begin(viewPortTopLeft, 0.5f, new Vector3(-40f, 230f, 0.0f));
		viewPortTween.method = UITweener.Method.EaseInOut;
	}
	
	/// <summary>
	/// Works only for an owned car below max class. If gold covers the next class's price, a yes/no
	/// popup calls OnUpgradeClassOk; otherwise a popup offers BuyGold.
	/// </summary>
	void	_OnCarClassUpgradeButtonClick()
	{
		if( GetCurrentTabType() != CarTabProcessManager.TabType.Tab_Have )
		{
			Debug.LogWarning("Fail : call error");
			return ;
		}
		CarDynamicData originCarData = GetCurrentSelectedCarData();
		if( originCarData.IsMaxClassType() )
		{
			Debug.LogWarning("Fail : class already Max");
			return ;
		}
		
		int cost = _GetNextClassUpgradeCost( originCarData );
		if (CRSystem.instance.myMoney >= cost)
		{
			CRSystem.eCarClassType NextLevelType = originCarData.GetUserNextLevelClassType();
			PopUp.Create(PopUp.eStyle.YesNo, gameObject, "OnUpgradeClassOk", string.Empty, "GoldUnlock", new object[] { cost, NextLevelType.ToString() });
			m_ServerSyncTempData.paymentGold = cost;
		}
		else
		{
			PopUp.Create (PopUp.eStyle.YesNo, gameObject, "BuyGold", string.Empty, "GoldEmpty");
		}
	}
	
	/// <summary>
	/// Tweens the three pieces back to their rest positions. Only the viewport tween reports
	/// completion, to OnLeaveFinishMoveUpgradeForm, which restores the browsing UI.
	/// </summary>
	void	OnExitTune()
	{
		TweenPosition tween = TweenPosition.Begin(upgradeBoard, 0.5f, baseUpgradeBoardPos );
		tween.method = UITweener.Method.EaseInOut;
		
		TweenPosition carBoardTween = TweenPosition.Begin(carBoard, 0.5f, baseCarBoardPos );
		carBoardTween.method = UITweener.Method.EaseInOut;
		
		GameObject viewPortTopLeft = viewPortCar.viewPortPos[(int)ViewPortCar.eViewPortPosition.MyCarRoom_TopLeft].gameObject;
		TweenPosition viewPortTween =
			TweenPosition.Begin(viewPortTopLeft, 0.5f, baseViewPortTopPos);
		viewPortTween.method = UITweener.Method.EaseInOut;
		viewPortTween.eventReceiver = this.gameObject;
		viewPortTween.callWhenFinished = "OnLeaveFinishMoveUpgradeForm";
		
		// Stays disabled until OnUpgrade opens a panel again, so exit cannot be triggered twice
		// during the tween.
		tuneExitButton.collider.enabled = false;
	}
	
	/// <summary>
	/// Runs after the exit tween. It clears the next-level gauges, restores the browsing controls
	/// and refreshes the car info, since tuning may have changed the car.
	/// </summary>
	void	OnLeaveFinishMoveUpgradeForm()
	{
		_ResetNextGaugeBarUI();
		
		_UpgradeFormWithoutUISwitch(true);
		
		CarDynamicData originCarData = GetCurrentSelectedCarData();
		UpdateCarinfoUI(originCarData);
	}
	
	void BuyTireOk()
	{
		ShopTire.Create(gameObject);
	}
	
	void	OnInviteMenu()
	{
		mainMenu.VisibleMenu(mainMenu.currentMenu, CRSystem.eSelectMenu.InviteFriend);
	}
	#endregion
		
		/// <summary>
		/// Yes-callback of the class upgrade popup. It upgrades the current tab's car, which
		/// _OnCarClassUpgradeButtonClick has checked is an owned car.
		/// </summary>
		void	OnUpgradeClassOk()
	{
		CarDynamicData curCarData = GetCurrentSelectedCarData();
		StartCoroutine(_NetSyncClassUp(curCarData));
	}

	/// <summary>
	/// Uses NetDispatcher with a result object instead of the command dispatcher used elsewhere. On
	/// a network error nothing more happens here; a server refusal shows the error code popup, and
	/// success goes to UpgradeCompleteServer.
	/// </summary>
	protected IEnumerator	_NetSyncClassUp(CarDynamicData curCarData)
	{
		Loading.Create (string.Empty);

		NetQuery.CarUpgrade carUpgradeQuery = new NetQuery.CarUpgrade ();
		
		carUpgradeQuery.Build(curCarData.carSeq);
		
		NetDispatcherResult netResult = new NetDispatcherResult();
		
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(carUpgradeQuery, netResult, true));
		
		Loading.ReleaseObject();
		
		if(!netResult.isNetError)
		{
			if(!netResult.isSuccess)	
			{
				PopUp.Create (PopUp.eStyle.Done, null, string.Empty, string.Empty, netResult.errorCode);
			}
			else
			{
				UpgradeCompleteServer ( netResult, curCarData );
			}
		}
	}

	/// <summary>
	/// Applies the reply to the car, announces the new class, rebuilds the car's model and logs the
	/// gold spent. It then stores the remaining gold, refreshes the UI and starts the fireworks.
	/// </summary>
	void	UpgradeCompleteServer( NetDispatcherResult netResult, CarDynamicData curCarData )
	{
		NetRecive.CarUpgrade recvData = netResult.GetReciveData<NetRecive.CarUpgrade>();
		CarInfoManager.UpdateServerData(recvData, curCarData);
		PopUp.Create (PopUp.eStyle.Done, gameObject, string.Empty, string.Empty, "UpgradeComplete",
		              new object[] { curCarData.userCarClassType.ToString() });
		
		ViewPortcarSub.CarObject carObject = viewPortCar.GetCar(curCarData.carName);
		carObject.RebuildModel();
		
		// Spent gold is CRSystem's gold minus the reply's remainder, read before SetUserMoney
		// stores the new value. For example, 5000 before and 3000 remaining logs 2000.
		long paySiver = (CRSystem.instance.myMoney - recvData.remainGoldAmt);
		Generic_HTTP_Log.UpgradeCar(curCarData.index, curCarData.userCarClassType.ToString(), paySiver, recvData.remainGoldAmt);
		
		SetUserMoney(recvData.remainGoldAmt);
		
		UpdateCarinfoUI (curCarData);
		
		CompleteBuyMent.Create(new Vector3(0.0f, 0.0f, -10.0f), new Color(0f, 0f, 0f, 0.5f), "ClassUpgradeComplete");
		
		doClassUpEffect = true; 

	}
	
	/// <summary>
	/// Yes-callback of the unlock popup. OnBuyOrUnLock has already stored the car and its trophy
	/// price.
	/// </summary>
	void UnlockBuyOk()
	{
		StartCoroutine (RequestUnlockBuyCar ());
	}

	IEnumerator RequestUnlockBuyCar()
	{
		Loading.Create (string.Empty);

		ODUnlockBuyCarCommand command = OANetCommand.MakeInstance<ODUnlockBuyCarCommand> ();
		command.Init (m_ServerSyncTempData.sendCarInfo.index);

		yield return StartCoroutine (ODNetCommandDispatcher.instance.DispatchSync (command));

		ResponseResult result = command.responseResult;

		command.DestroyInstance ();
		Loading.ReleaseObject ();

		if (result.isSuccess)
		{
			UnlockBuyCompleteServer ();
		} 
		else 
		{
			PopUp.Create (PopUp.eStyle.Done, null, string.Empty, string.Empty, result.errorCode);
		}
	}

	/// <summary>
	/// Applies the reply to the stored car, rebuilds the lists with that car shown in the owned
	/// tab, stores the remaining trophies and logs the mission type, index, paid trophies and
	/// remainder.
	/// </summary>
	void	UnlockBuyCompleteServer()
	{
		Debug.Log("[MycarHouseMain::UnlockBuyCompleteServer]");
		
		Loading.ReleaseObject();
		
		
		HTTP_UnlockBuy recvData = (HTTP_UnlockBuy)HTTP_Recv.instance.GetRecvData("HTTP_UnlockBuy");
		CarInfoManager.UpdateServerData( recvData, m_ServerSyncTempData.sendCarInfo );
		_RebuildCarListAndVisibleHaveCar( m_ServerSyncTempData.sendCarInfo );
		
		SetUserTrophy( recvData.remainTrophyCnt );
		
		Generic_HTTP_Log.UnlockBuyCar((int)m_ServerSyncTempData.sendCarInfo.missionType, m_ServerSyncTempData.sendCarInfo.index,
		                              m_ServerSyncTempData.paymentTrophy, recvData.remainTrophyCnt);

		// Clear comes after the log, because the log reads sendCarInfo and paymentTrophy.
		m_ServerSyncTempData.Clear();
		
		CompleteBuyMent.Create(new Vector3(0.0f, 0.0f, -10.0f), new Color(0f, 0f, 0f, 0.5f), "BuyComplete");
	}
	
	void BuyCarOk()
	{
		StartCoroutine( ReqeustBuyCar() );
	}

	/// <summary>
	/// Yes-callback path of the gold purchase. The car index comes from m_ServerSyncTempData, which
	/// OnBuyOrUnLock filled.
	/// </summary>
	IEnumerator	ReqeustBuyCar()
	{
		Loading.Create (string.Empty);

		ODBuyCarCommand command = OANetCommand.MakeInstance<ODBuyCarCommand> ();

		command.Init (m_ServerSyncTempData.sendCarInfo.index);

		yield return StartCoroutine (ODNetCommandDispatcher.instance.DispatchSync (command));

		ResponseResult result = command.responseResult;

		command.DestroyInstance ();
		Loading.ReleaseObject ();
		
		if (result.isSuccess)
		{
			BuyCarCompleteServer ();
		} 
		else 
		{
			PopUp.Create (PopUp.eStyle.Done, null, string.Empty, string.Empty, result.errorCode);
		}
	}

	void	BuyCarCompleteServer()
	{
		Debug.Log("[MyCarHouseMain::BuyCarCompleteServer]");
		
		HTTP_BuyCar recvData = (HTTP_BuyCar)HTTP_Recv.instance.GetRecvData("HTTP_BuyCar");
		CarInfoManager.UpdateServerData( recvData, m_ServerSyncTempData.sendCarInfo );
		_RebuildCarListAndVisibleHaveCar( m_ServerSyncTempData.sendCarInfo );
		
		SetUserMoney(recvData.remainGoldAmt);
		
		Generic_HTTP_Log.BuyCar( m_ServerSyncTempData.sendCarInfo.index,m_ServerSyncTempData.paymentGold, CRSystem.instance.myMoney );

		// Cleared only after the log has read the stored car and paymentGold.
		m_ServerSyncTempData.Clear();
		CompleteBuyMent.Create(new Vector3(0.0f, 0.0f, -10.0f), new Color(0f, 0f, 0f, 0.5f), "BuyComplete");
	}
	
	/// <summary>
	/// Stores the current car, then acts on buyCarOrUnLock. Unlock checks trophies against the
	/// trophy price, using the event sale price when one exists; BuyCar checks gold against
	/// costGold. Missing funds lead to a popup offering BuyTrophy or BuyGold.
	/// </summary>
	void	OnBuyOrUnLock()
	{
		m_ServerSyncTempData.Clear();
		
		CarDynamicData info = GetCurrentSelectedCarData();
		m_ServerSyncTempData.sendCarInfo = info;
		
		if( buyCarOrUnLock == eButtonFunc.Unlock )
		{
			int buyCost     = _GetPremiumCarBuyTrophyCost( info );
			// Set before the balance check, so it holds the price even when the unlock is not
			// offered. It is read only after a successful unlock.
			m_ServerSyncTempData.paymentTrophy = buyCost;
			
			if (CRSystem.instance.myTrophy >= buyCost)
			{
				string carName = Localization.instance.Get("CarName_"+info.carName.ToString());
				
				PopUp.Create(PopUp.eStyle.OkCancel, gameObject, "UnlockBuyOk", string.Empty, "BuyCarMent", new object[] { carName });
			}
			else
			{
				PopUp.Create (PopUp.eStyle.YesNo, gameObject, "BuyTrophy", string.Empty, "TrophyEmpty");
			}
			
			return ;
		}
		
		if( buyCarOrUnLock == eButtonFunc.BuyCar )
		{
			
			if (CRSystem.instance.myMoney >= info.costGold)
			{
				m_ServerSyncTempData.paymentGold = info.costGold;
				
				string carName = Localization.instance.Get("CarName_"+info.carName.ToString());
				PopUp.Create(PopUp.eStyle.OkCancel, gameObject, "BuyCarOk", string.Empty, "BuyCarMent", new object[] { carName });
			}
			else
			{
				PopUp.Create (PopUp.eStyle.YesNo, gameObject, "BuyGold", string.Empty, "GoldEmpty");
			}
			
			return ;
		}
	}
	
	/// <summary>
	/// Every m_GotYaDirectingNextTime seconds, for a not-owned chance car, steps the displayed
	/// class one enum value lower and resets it to C at R or below. It then rebuilds the model,
	/// class mark and gauge targets. It ends when no car is selected; otherwise StopCoroutine by
	/// name stops it.
	/// </summary>
	IEnumerator	UpdateGotYaCarClassChangeDisplay()
	{
		while(true)
		{
			yield return new WaitForSeconds(m_GotYaDirectingNextTime);
			
			CarDynamicData carInfo = GetCurrentSelectedCarData();
			if(carInfo == null)
			{
				break;
			}
			
			if(carInfo.isHaveCar == false && carInfo.isGotyaEvent == true)
			{
				// This edits the car data object itself, so anything that reads this car's class
				// later sees the cycled value.
				carInfo.userCarClassType = carInfo.userCarClassType - 1;
				if(carInfo.userCarClassType <= CRSystem.eCarClassType.R)
				{
					carInfo.userCarClassType = CRSystem.eCarClassType.C;
				}
				viewPortCar.RebuildCarModel(carInfo);
				
				SetClassMark(carInfo.userCarClassType);
				
				UpdateGaugeBarUITarget(carInfo, false);
			}
		}
	}
	
	/// <summary>
	/// Re-inits the tab lists, forgets the not-owned selection and remembers carData in the owned
	/// tab. The forced switch then rebuilds the viewport even when the owned tab is already
	/// current.
	/// </summary>
	void	_RebuildCarListAndVisibleHaveCar(CarDynamicData carData)
	{
		m_CarTabProcessor.Init();
		
		SetSelectedCarData(CarTabProcessManager.TabType.Tab_DontHave, null);
		SetSelectedCarData(CarTabProcessManager.TabType.Tab_Have, carData);
		
		ChagneCurrentTab(CarTabProcessManager.TabType.Tab_Have, true);
	}
	
	void	SetActiveSelf(bool Flag)
	{
		NGUITools.SetActive(gameObject, Flag);
	}
	
	void	OnStartGotYaEventCar()
	{
		CarDynamicData carInfo = GetCurrentSelectedCarData();
		StartGotYaEventCar(carInfo);
	}
	
	/// <summary>
	/// Checks trophies against the chance price and sends the first try with isRetry false. Later
	/// tries go through OnRetryGotYaResult.
	/// </summary>
	public void	StartGotYaEventCar(CarDynamicData carInfo)
	{
		if( carInfo == null )
		{
			Debug.Log("MyCarHouseMain::StartGotYaEventCar CarInfo is null");
			Debug.Break();
		}
		
		int buyCost     = _GetPremiumGotyaCarBuyTrophyCost( carInfo );
		if(PlayerDataBase.instance.trophy >= buyCost)
		{
			m_ServerSyncTempData.sendCarInfo = carInfo;
			StartCoroutine( RequestBuyCarGotya(carInfo.index, false) );
			
		}
		else
		{
			PopUp.Create (PopUp.eStyle.YesNo, gameObject, "BuyTrophy", string.Empty, "TrophyEmpty");
		}
	}

	/// <summary>
	/// isRetry tells the server whether this is a first try or a repeat on the same car.
	/// </summary>
	IEnumerator	RequestBuyCarGotya(int carIndex, bool isRetry)
	{
		Loading.Create (string.Empty);

		ODBuyCarGotyaCommand command = OANetCommand.MakeInstance<ODBuyCarGotyaCommand> ();
		command.Init (carIndex, isRetry);
		
		yield return StartCoroutine (ODNetCommandDispatcher.instance.DispatchSync (command));
		
		ResponseResult result = command.responseResult;
		
		command.DestroyInstance ();
		Loading.ReleaseObject ();
		
		if (result.isSuccess)
		{
			GotYa_EventCarCompleteServer ();
		} 
		else 
		{
			PopUp.Create (PopUp.eStyle.Done, null, string.Empty, string.Empty, result.errorCode);
		}

	}

	/// <summary>
	/// Applies the result to the stored car, shows or reuses the result popup and logs the chance
	/// buy. sendCarInfo stays set so that retry and close can use it.
	/// </summary>
	public void GotYa_EventCarCompleteServer()
	{
		Debug.Log("[MyCarHouseMain::GotYa_EventCarCompleteServer]");
		HTTP_GotYa recvData = (HTTP_GotYa)HTTP_Recv.instance.GetRecvData("HTTP_GotYa");
		
		if(recvData == null)
		{
			Debug.Log("GotYa_EventCarCompleteServer Failed");
			return ;
		}
		
		// Trophies spent are taken before SetUserTrophy stores the remainder. For example, 300
		// held and 200 remaining gives 100.
		long paySiver = (PlayerDataBase.instance.trophy - recvData.remainTrophyCnt);
		SetUserTrophy(recvData.remainTrophyCnt);
		
		CarInfoManager.UpdateServerData( recvData, m_ServerSyncTempData.sendCarInfo );
		
		GotYaResult resultPopup = _GetGatYaResultPopup();
		resultPopup.UpdateCarInfoUI(recvData, m_ServerSyncTempData.sendCarInfo);
		
		Generic_HTTP_Log.CarChanceBuy(m_ServerSyncTempData.sendCarInfo.index,
		                              m_ServerSyncTempData.sendCarInfo.userCarClassType.ToString(),
		                              paySiver, PlayerDataBase.instance.trophy);
	}
	
	/// <summary>
	/// A car already at S class cannot retry and gets the SVC_5008 popup. Otherwise, the retry
	/// price is checked against trophies, and either a retry is sent or the trophy shop is offered
	/// through GotYaEventBuyTrophy.
	/// </summary>
	public void OnRetryGotYaResult()
	{
		CarDynamicData carInfo = m_ServerSyncTempData.sendCarInfo;

		if( carInfo.userCarClassType == CRSystem.eCarClassType.S )
		{
			// error view ..
			PopUp.Create (PopUp.eStyle.Done, gameObject, string.Empty, string.Empty, "SVC_5008");
			return ;
		}
		
		int buyCost     = _GetPremiumGotyaCarBuyRetryTrophyCost( carInfo );
		if(buyCost <= PlayerDataBase.instance.trophy)
		{
			// 한번더 Try!
			StartCoroutine(RequestBuyCarGotya(carInfo.index, true));
		}
		else
		{
			// move "buy trophy" shop
			PopUp.Create (PopUp.eStyle.YesNo, gameObject, "GotYaEventBuyTrophy", string.Empty, "TrophyEmpty");
		}
	}
	
	/// <summary>
	/// Dropping the popup reference makes the next chance purchase create a fresh popup. The lists
	/// are then rebuilt around the car of this purchase, and the stored car is cleared.
	/// </summary>
	public void OnCloseGotYaResult()
	{
		m_GotYaObject = null;
		isLockCarScrolling = false;
		
		OnCompleteBuyCar(m_ServerSyncTempData.sendCarInfo);
		m_ServerSyncTempData.sendCarInfo = null;
	}
	
	/// <summary>
	/// Lazily creates the result popup under the Popup-tagged root and reuses it while
	/// m_GotYaObject is set.
	/// </summary>
	GotYaResult	_GetGatYaResultPopup()
	{
		if(m_GotYaObject == null)
		{
			m_GotYaObject = (GameObject)Instantiate (Resources.Load("UI/Prefabs/GotYaResult"));
			
			GameObject popupRoot = GameObject.FindGameObjectWithTag("Popup");
			if (popupRoot != null)
			{
				m_GotYaObject.transform.parent = popupRoot.transform;
				m_GotYaObject.transform.localPosition = new Vector3(0.0f, 0.0f, -10.0f);
				m_GotYaObject.transform.localRotation = Quaternion.identity;
				m_GotYaObject.transform.localScale = Vector3.one;
			}
		}
		
		GotYaResult resultPopup = m_GotYaObject.GetComponent<GotYaResult>();
		// The as cast gives null when this instance is not a MyCarHouseMain.
		resultPopup.myCarHouseMain = this as MyCarHouseMain;
		return resultPopup;
	}
	
	/// <summary>
	/// Opens the trophy shop at a z 200 lower than the result popup. Without an open result popup,
	/// it does nothing.
	/// </summary>
	void GotYaEventBuyTrophy()
	{
		if(m_GotYaObject == null)
		{
			return;
		}
		
		GotYaResult resultPopup = _GetGatYaResultPopup();
		
		Vector3 popupPos = resultPopup.transform.position;
		popupPos.z -= 200f;
		
		ShopTrophy.Create(popupPos);
	}
	
	/// <summary>
	/// While the chance sale event is active, the event's single price replaces each car's own
	/// price. The retry price below follows the same rule.
	/// </summary>
	int		_GetPremiumGotyaCarBuyTrophyCost( CarDynamicData info )
	{
		int buyCost     = info.gotyaCost;
		if(EventDataBase.instance.carGotyaSaleDataBase.isEventActive)
		{
			buyCost = EventDataBase.instance.carGotyaSaleDataBase.trophyCost;
		}
		
		return buyCost;
	}
	
	int		_GetPremiumGotyaCarBuyRetryTrophyCost( CarDynamicData info )
	{
		int buyCost         = info.gotyaRetryCost;
		if(EventDataBase.instance.carGotyaSaleDataBase.isEventActive)
		{
			buyCost = EventDataBase.instance.carGotyaSaleDataBase.retryTrophyCost;
		}
		
		return buyCost;
	}
	
	void	SetCheckMission(int[] missions){
		CRSystem.instance.SetMission(missions, false);
	}
	
	/// <summary>
	/// Fills the tuning panel. Level titles are 1-based. Each tune button is disabled with a Max
	/// badge at max level, or else shows the next level's price for the car's class. Value labels
	/// show current and next abilities, and both gauge sets jump to their targets.
	/// </summary>
	void	UpdateUpgradeFormUI(CarDynamicData info)
	{
		// Set Rank
		
		UILabel accelRankLabel = local.GetLabel("AccelTitle_Label");
		string sLocalize = Localization.instance.Get("AccelerationLevel");
		accelRankLabel.text = string.Format (sLocalize, info.accelLevel + 1);	// 0 base + 1 = 1
		
		
		UILabel MaxSpeedRankLabel = local.GetLabel("MaxSpeedTitle_Label");
		sLocalize = Localization.instance.Get("MaxSpeedLevel");
		MaxSpeedRankLabel.text = string.Format (sLocalize, info.speedLevel + 1);
		
		UILabel OilRankLabel = local.GetLabel("OilTitle_Label");
		sLocalize = Localization.instance.Get("OilLevel");
		OilRankLabel.text = string.Format (sLocalize, info.oilLevel + 1);
		
		// Set Cost
		CarData.TurningCostDB turningCostDB = CarData.CarDataBase.instance.turningCostDB;
		
		Debug.Log("AccelLevel : " + info.accelLevel);
		Debug.Log("SpeedLevel : " + info.speedLevel);
		Debug.Log("OilLevel : " + info.oilLevel);
		
		int accelCost, speedCost, oilCost;
		if (info.IsAccelMaxTuneup())
		{
			tuneAccelButton.isEnabled = false;
			tuneMax[(int)CRSystem.eTurningType.Accel].Visible(true);
			
		} else {
			
			tuneAccelButton.isEnabled = true;
			
			accelCost = turningCostDB.GetTurningCost( info.userCarClassType, CRSystem.eTurningType.Accel, info.accelLevel );
			local.SetLabel( "AccelTuneCost_Label", accelCost.ToString() );
			
			tuneMax[(int)CRSystem.eTurningType.Accel].Visible(false);
		}
		
		if (info.IsSpeedMaxTuneup())
		{
			tuneSpeedButton.isEnabled = false;
			tuneMax[(int)CRSystem.eTurningType.Speed].Visible(true);
		}
		else
		{
			tuneSpeedButton.isEnabled = true;
			
			speedCost = turningCostDB.GetTurningCost( info.userCarClassType, CRSystem.eTurningType.Speed, info.speedLevel );
			local.SetLabel("SpeedTuneCost_Label", speedCost.ToString());
			
			tuneMax[(int)CRSystem.eTurningType.Speed].Visible(false);
		}
		
		if (info.IsOilMaxTuneup())
		{
			tuneOilButton.isEnabled =false;
			tuneMax[(int)CRSystem.eTurningType.Oil].Visible(true);
		}
		else
		{
			tuneOilButton.isEnabled = true;
			
			oilCost = turningCostDB.GetTurningCost( info.userCarClassType, CRSystem.eTurningType.Oil, info.oilLevel );
			local.SetLabel( "OilTuneCost_Label", oilCost.ToString() );
			
			tuneMax[(int)CRSystem.eTurningType.Oil].Visible(false);
		}
		
		// Set Value...
		
		float curLateAccel = info.GetCurrentLateAccelAbility();
		float curMaxSpeed = info.GetCurrentMaxSpeedAbility();
		float curOilMileage = info.GetCurrentOilMileageAbility();
		
		float nextLateAccel = info.GetNextLateAccelAbility();
		float nextMaxSpeed = info.GetNextMaxSpeedAbility();
		float nextOilMileage = info.GetNextOilMileageAbility();
		
		// Acceleration and mileage show one decimal, so 4.26 becomes "4.3". Max speed uses plain
		// ToString.
		string accel = string.Format("{0:F1}",  curLateAccel);
		string oil = string.Format("{0:F1}",  curOilMileage);
		
		string nextAccel = string.Format("{0:F1}",  nextLateAccel);
		string nextOil = string.Format("{0:F1}",  nextOilMileage);
		
		local.SetLabel("AccelCurValue_Label", accel);
		local.SetLabel("AccelNextValue_Label", nextAccel);
		
		local.SetLabel("MaxSpeedCurValue_Label", curMaxSpeed.ToString());
		local.SetLabel("MaxSpeedNextValue_Label", nextMaxSpeed.ToString());
		
		local.SetLabel("OilCurValue_Label", oil);
		local.SetLabel("OilNextValue_Label", nextOil);
		
		// force true sets the sliders directly instead of easing, so the panel opens with its
		// values already in place.
		UpdateGaugeBarUITarget( info, true );
		UpdateNextGaugeBarUITarget( info, true );
	}
	
	/// <summary>
	/// Enables or disables the menu buttons, the return button and each action button. Only buttons
	/// whose GameObject is active are changed, so hidden buttons keep their previous state.
	/// </summary>
	void	EnableControlButtons(bool flag)
	{
		mainMenu.EnableMenuButtons(flag);
		mainMenu.returnButton.isEnabled = flag;
		
		if (NGUITools.GetActive(upgradeButton.gameObject))
			upgradeButton.isEnabled = flag;
		if (NGUITools.GetActive(buyButton.gameObject))
			buyButton.isEnabled = flag;
		if (NGUITools.GetActive(m_GotYaButton.gameObject))
			m_GotYaButton.isEnabled = flag;
		if (NGUITools.GetActive(gameStartButton.gameObject))
			gameStartButton.isEnabled = flag;
		if (NGUITools.GetActive(tuneAccelButton.gameObject))
			tuneAccelButton.isEnabled = flag;
		if (NGUITools.GetActive(tuneSpeedButton.gameObject))
			tuneSpeedButton.isEnabled = flag;
		if (NGUITools.GetActive(tuneOilButton.gameObject))
			tuneOilButton.isEnabled = flag;
		if (NGUITools.GetActive(inviteButton.gameObject))
			inviteButton.isEnabled = flag;
	}
	
	/// <summary>
	/// Shows the swipe hint at most four times across sessions, counted in the TouchHelpCount pref.
	/// Counts 0 to 3 show the hint and add one; 4 or more hide it.
	/// </summary>
	void	TouchHelpMentVisible(bool bVisible)
	{
		int playTouchHelp = PlayerPrefs.GetInt("TouchHelpCount",0);

		if( bVisible == true )
		{
			if(playTouchHelp < 4)
			{
				PlayerPrefs.SetInt("TouchHelpCount", PlayerPrefs.GetInt("TouchHelpCount",0)+1);
				m_LeftTouchMent.gameObject.SetActive(true);
				
			}
			else
			{
				m_LeftTouchMent.gameObject.SetActive(false);
			}
		}
		else
		{
			m_LeftTouchMent.gameObject.SetActive(false);
		}
	}
	
	void	OnRightArrow()
	{
		RightArrowDo(false);
	}
	
	void OnLeftArrow()
	{
		LeftArrowDo(false);
	}

	/// <summary>
	/// Moving left sends the current car out to the right, and RightArrowDo does the reverse.
	/// Scrolling and buttons lock first and stay locked until OnViewPortCarMoveFinish, and the
	/// chance class cycling stops.
	/// </summary>
	void LeftArrowDo(bool bTouch)
	{
		if(CheckPossibleCarMove() == false)return ;
		
		UpdateCarScrollingDependencyUI(true);
		
		CarDynamicData originCarData = GetCurrentSelectedCarData();
		viewPortCar.MoveOutRightCar(originCarData.carName, this.gameObject);
		StopCoroutine("UpdateGotYaCarClassChangeDisplay");
	}

	void RightArrowDo(bool bTouch)
	{
		if(CheckPossibleCarMove() == false)return ;
		
		UpdateCarScrollingDependencyUI(true);
		
		CarDynamicData originCarData = GetCurrentSelectedCarData();
		viewPortCar.MoveOutLeftCar(originCarData.carName, this.gameObject);
		StopCoroutine("UpdateGotYaCarClassChangeDisplay");
	}

	
	/// <summary>
	/// Both the lock and the two-car minimum must allow a move.
	/// </summary>
	bool	CheckPossibleCarMove()
	{
		// isLockCarScrolling
		if( isLockCarScrolling == true ) return false;
		
		// blockCarSrolling
		if( isPossibleCarScrolling == false ) return false;
		
		return true;
	}
	
	/// <summary>
	/// Unlocking does not bring back the class guide or tuning alert; UpdateCarinfoUI, which runs
	/// right after in OnViewPortCarMoveFinish, sets them again.
	/// </summary>
	void	UpdateCarScrollingDependencyUI(bool Scrolling)
	{
		if(Scrolling == true)
		{
			isLockCarScrolling = true;
			
			SetEnableTabButtonUI(false);
			EnableControlButtons(false);
			
			classUpGuide.Visible(false);
			m_TuningAlert.Visible(false);
		}
		else
		{
			isLockCarScrolling = false;
			
			SetEnableTabButtonUI(true);
			EnableControlButtons(true);
		}
	}
	
	// buy gold
	// buy trophy
	public void BuyGold()
	{
		// Opens the gold shop. It is named as the yes-callback of the gold-shortage popups.
		GoldMain.Create ();
	}
	/// <summary>
	/// Closes any open gold shop first, then opens the trophy shop for this account.
	/// </summary>
	public void BuyTrophy()
	{
		GoldMain.ReleaseObject ();
		
		ShopTrophy.Create( HTTP.instance.accountSeq );
		
	}

	
	/// <summary>
	/// Each tune button passes the current tab's car and its own stat to _DoTuneUp.
	/// </summary>
	void OnTuneAccelButton()
	{
		CarDynamicData info = GetCurrentSelectedCarData();
		_DoTuneUp(info, CRSystem.eTurningType.Accel);
	}
	
	void OnTuneSpeedButton()
	{
		CarDynamicData info = GetCurrentSelectedCarData();
		_DoTuneUp(info, CRSystem.eTurningType.Speed);
	}
	
	void OnTuneOilButton()
	{
		CarDynamicData info = GetCurrentSelectedCarData();
		_DoTuneUp(info, CRSystem.eTurningType.Oil);
	}
	
	/// <summary>
	/// Prices the next level of the chosen stat for the car's class and refuses at max level. If
	/// gold suffices, it stores the car, stat and price before sending; otherwise it offers the
	/// gold shop.
	/// </summary>
	void	_DoTuneUp(CarDynamicData CarInfoData, CRSystem.eTurningType eTuneType)
	{
		int tuneLevel = CarInfoData.GetTuneLevel( eTuneType );
		
		CarData.TurningCostDB turningCostDB = CarData.CarDataBase.instance.turningCostDB;
		int cost = turningCostDB.GetTurningCost(
			CarInfoData.userCarClassType,
			eTuneType,
			tuneLevel
			);
		// check tune max!
		if( CarInfoData.IsMaxTuneup(eTuneType) )
		{
			Debug.LogWarning("faild : tune level max");
			return ;
		}
		
		// enough money?
		if (CRSystem.instance.myMoney >= cost)
		{
			// These must be stored before the request, because TuneCompleteServer reads them to
			// know which car and stat changed.
			m_ServerSyncTempData.sendCarInfo = CarInfoData;
			m_ServerSyncTempData.sendTuneType = eTuneType;
			m_ServerSyncTempData.paymentGold = cost;
			
			// send to server for update tune level of car!
			StartCoroutine(RequestTuneUp(CarInfoData.carSeq, eTuneType));
			
		}
		else
		{
			PopUp.Create (PopUp.eStyle.YesNo, gameObject, "BuyGold", string.Empty, "GoldEmpty");
		}
	}

	IEnumerator	RequestTuneUp(long carSeq, CRSystem.eTurningType eTurningType)
	{
		Loading.Create (string.Empty);

		ODCarTuneUpCommand command = OANetCommand.MakeInstance<ODCarTuneUpCommand> ();
		
		command.Init (carSeq, eTurningType);
		
		yield return StartCoroutine (ODNetCommandDispatcher.instance.DispatchSync (command));
		
		ResponseResult result = command.responseResult;

		command.DestroyInstance ();
		Loading.ReleaseObject ();
		
		if (result.isSuccess)
		{
			TuneCompleteServer ();
		} 
		else 
		{
			PopUp.Create (PopUp.eStyle.Done, null, string.Empty, string.Empty, result.errorCode);
		}
	}
	
	/// <summary>
	/// Applies the reply, stores the remaining gold, then raises the tuned level locally by one,
	/// capped at maxTuneLevel. It builds the notice from the previous level and the level after the
	/// new one, both shown 1-based.
	/// </summary>
	void	TuneCompleteServer()
	{
		
		Debug.Log("[MyCarHouseMain::TuneCompleteServer]");
		
		CarDynamicData carData = m_ServerSyncTempData.sendCarInfo;
		HTTP_TuneCar recvData = (HTTP_TuneCar)HTTP_Recv.instance.GetRecvData("HTTP_TuneCar");
		CarInfoManager.UpdateServerData(recvData, carData);
		
		SetUserMoney(recvData.remainGoldAmt);
		
		
		// update alert base string
		string tuneType;
		string nextLevelMent;
		
		string notiComment = Localization.instance.Get("TuneComplete");
		
		switch( m_ServerSyncTempData.sendTuneType )
		{
		case CRSystem.eTurningType.Accel:
			{
				tuneType = Localization.instance.Get("Acceleration");
				// For example, accelLevel 2 becomes 3. The notice shows 3, and the next part shows
				// 4, or "Max" when 3 equals maxTuneLevel.
				int accelLevel = Mathf.Clamp (carData.accelLevel + 1, 0, maxTuneLevel);
				nextLevelMent = accelLevel == maxTuneLevel ? "Max" : (accelLevel + 1).ToString ();
				
				notiComment = string.Format(notiComment, tuneType, (carData.accelLevel+1).ToString(), nextLevelMent);
				
				carData.accelLevel = accelLevel;
			}
			break;
		case CRSystem.eTurningType.Speed:
			{
				tuneType = Localization.instance.Get("MaxSpeed");
				int speedLevel = Mathf.Clamp (carData.speedLevel + 1, 0, maxTuneLevel);
				nextLevelMent = speedLevel == maxTuneLevel ? "Max" : (speedLevel + 1).ToString ();
				
				notiComment = string.Format(notiComment, tuneType, (carData.speedLevel+1).ToString(), nextLevelMent);
				
				carData.speedLevel = speedLevel;
			}
			break;
		case CRSystem.eTurningType.Oil:
			{
				tuneType = Localization.instance.Get("Mileage");
				int oilLevel = Mathf.Clamp (carData.oilLevel + 1, 0, maxTuneLevel);
				nextLevelMent = oilLevel == maxTuneLevel ? "Max" : (oilLevel + 1).ToString ();
				
				notiComment = string.Format(notiComment, tuneType, (carData.oilLevel+1).ToString(), nextLevelMent);
				
				carData.oilLevel = oilLevel;
			}
			break;
		}
		
		CompleteBuyMent.Create(new Vector3(0.0f, 0.0f, -10.0f), new Color(0f, 0f, 0f, 0.5f), notiComment);
		
		UpdateUpgradeFormUI(m_ServerSyncTempData.sendCarInfo);
		
		Generic_HTTP_Log.TuneCar( carData.index,
		                         carData.accelLevel+1, 
		                         carData.speedLevel+1, 
		                         carData.oilLevel+1, 
		                         m_ServerSyncTempData.paymentGold, recvData.remainGoldAmt, carData.userCarClassType.ToString(),
		                         (int)m_ServerSyncTempData.sendTuneType+1 );
		
		// A car with every stat at max closes the tuning panel. Clear runs last, because the UI
		// refresh and the log read the stored car.
		if( carData.IsMaxTuneup() )
		{
			OnExitTune();
		}
		m_ServerSyncTempData.Clear();	
	}
	#endregion
	
	#region callback for CrossOver
	/// <summary>
	/// Receives the name of the car that scrolled into view. It unlocks scrolling and buttons,
	/// makes that car the current tab's selection, refreshes the info UI and plays its choice
	/// voice.
	/// </summary>
	void	OnViewPortCarMoveFinish(string CarName)
	{
		UpdateCarScrollingDependencyUI(false);
		
		CarDynamicData info = CarInfoManager.instance.GetCarDataByName(CarName);
		
		SetCurrentSelectedCarData(info);
		
		UpdateCarinfoUI (info);
		
		PlayChoiceVoice(info);
	}
	
	/// <summary>
	/// Highlights the marker whose car matches info by arrayIndex with PTType2 and sets the rest to
	/// PTType. pageMark must match the tab list in count and order.
	/// </summary>
	void	SetPageMark(CarDynamicData info)
	{
		List<CarDynamicData> carList = m_CarTabProcessor.GetCurrentTabTypeCarList();
		for( int j = 0; j < carList.Count; j++)
		{
			CarDynamicData temp = carList[j];
			if( temp.arrayIndex == info.arrayIndex)
			{
				pageMark[j].spriteName = "PTType2";
				pageMark[j].MakePixelPerfect();
			}
			else
			{
				pageMark[j].spriteName = "PTType";
				pageMark[j].MakePixelPerfect();
			}
		}
	}
	
	/// <summary>
	/// Sets the class letter sprite and tints both class sprites for R, S, A, B and C. Any other
	/// class keeps its previous look.
	/// </summary>
	void	SetClassMark(CRSystem.eCarClassType classType)
	{
		switch (classType) 
		{
		case CRSystem.eCarClassType.R:
			sprite[(int)eSprite.Class].spriteName = "PTMyCarClassR";
			sprite[(int)eSprite.ClassType].color = new Color(1.0f, 0.1f, 0.1f);
			sprite[(int)eSprite.Class].color = new Color(1.0f, 0.1f, 0.1f);
			break;

		case CRSystem.eCarClassType.S:
			sprite[(int)eSprite.Class].spriteName = "PTMyCarClassS";
			sprite[(int)eSprite.ClassType].color = new Color(255.0f, 0.0f, 209.0f);
			sprite[(int)eSprite.Class].color = new Color(255.0f, 0.0f, 209.0f);
			break;
		
		case CRSystem.eCarClassType.A:
			sprite[(int)eSprite.Class].spriteName = "PTMyCarClassA";
			sprite[(int)eSprite.ClassType].color = new Color(255.0f, 0.0f, 209.0f);
			sprite[(int)eSprite.Class].color = new Color(255.0f, 0.0f, 209.0f);
			break;
			
		case CRSystem.eCarClassType.B:
			sprite[(int)eSprite.Class].spriteName = "PTMyCarClassB";
			sprite[(int)eSprite.ClassType].color = new Color(0, 234.0f, 255.0f);
			sprite[(int)eSprite.Class].color = new Color(0, 234.0f, 255.0f);
			break;
			
		case CRSystem.eCarClassType.C:
			sprite[(int)eSprite.Class].spriteName = "PTMyCarClassC";
			sprite[(int)eSprite.ClassType].color = new Color(34.0f, 255.0f, 0);
			sprite[(int)eSprite.Class].color = new Color(34.0f, 255.0f, 0);
			break;
		}
	}
	
	/// <summary>
	/// Shows the upgrade and start buttons and configures the upgrade action. If a ToolBox is held,
	/// it shows the name of the first held item from TB_BestOil upward.
	/// </summary>
	void	_UpdateFunctionUIHaveCar(CarDynamicData info)
	{
		NGUITools.SetActive(upgradeButton.gameObject, true);
		NGUITools.SetActive(gameStartButton.gameObject, true);
		
		upgradeButton.isEnabled = true;
		
		UpdateCarUpgradeNotifyUI( info );
		
		UILabel iteminfo = local.GetLabel("ItemName_Label");
		iteminfo.alpha = 0;
		
		// item info
		
		int itemCount = CRSystem.instance.itemInfo.GetItemCount( CRSystem.eItemCode.ToolBox );
		// Without a ToolBox, the item label stays hidden and no other item is checked.
		if( itemCount == 0 ) return ;
		
		for(int k = (int)CRSystem.eItemCode.TB_BestOil; k < (int)CRSystem.eItemCode.MAX_COUNT_ITEM_CODE; k++)
		{
			itemCount = CRSystem.instance.itemInfo.GetItemCount( (CRSystem.eItemCode)k );
			if( itemCount != 0 )
			{
				string c = Localization.instance.Get(((CRSystem.eItemCode)k).ToString());
				iteminfo.text = c;
				iteminfo.alpha = 1.0f;
				break;	
			}
		}
	}
	
	bool	_IsSaleEventCar(CarDynamicData info)
	{
		if(EventDataBase.instance.carSaleDataBase.isEventActive == false)return false;
		
		EventCarSaleData data = EventDataBase.instance.carSaleDataBase.GetData(info.index);
		if( data == null ) return false;
		
		return true;
	}
	
	/// <summary>
	/// Uses the car's unlock trophy price, replaced by the event trophy price while the car sale
	/// event is active and lists this car.
	/// </summary>
	int		_GetPremiumCarBuyTrophyCost( CarDynamicData info )
	{
		int buyCost     = info.unlockTrophy;
		if(EventDataBase.instance.carSaleDataBase.isEventActive)
		{
			EventCarSaleData eventData = EventDataBase.instance.carSaleDataBase.GetData( info.index );
			if(eventData != null)
			{
				buyCost = eventData.trophyCost;
			}
		}
		
		return buyCost;
	}
	
	/// <summary>
	/// Premium chance cars show the chance button with its price. Other premium cars show the
	/// trophy price, or "Free" at 0, with the buy button. Non-premium cars are unlocked with
	/// trophies when they are event cars or have an unfinished mission, and bought with gold
	/// otherwise.
	/// </summary>
	void	_UpdateFunctionUIDontHaveCar(CarDynamicData info)
	{
		if(info.isPremium)
		{
			// Every premium car, chance car or not, uses the Unlock action paid in trophies.
			buyCarOrUnLock = eButtonFunc.Unlock;
			if (info.isGotyaEvent == true)
			{
				sprite[(int)eSprite.CostMark].spriteName = "PTTrophy";
				
				int buyCost     = _GetPremiumGotyaCarBuyTrophyCost( info );
				
				string sMent = string.Format(Localization.instance.Get("GotYaChallenge"), buyCost);
				local.SetLabel("GotYaStart_Label", sMent);
				
				NGUITools.SetActive(m_GotYaButton.gameObject, true);
			}
			else
			{
				sprite[(int)eSprite.CostMark].spriteName = "PTTrophy";
				int buyCost     = _GetPremiumCarBuyTrophyCost(info);
				if(buyCost == 0)
				{
					string sMent = Localization.instance.Get("Free");
					local.SetLabel("BuyCost_Label", sMent);
				}
				else
				{
					local.SetLabel("BuyCost_Label", buyCost.ToString());
					
					string buyButtonMent = Localization.instance.Get("BuyCar");
					UILabel buyButtonLabel = local.GetLabel("UnlockBuy_Label");
					buyButtonLabel.text = buyButtonMent;
				}
				NGUITools.SetActive(buyButton.gameObject, true);
			}
		}
		else
		{
			NGUITools.SetActive(buyButton.gameObject, true);
			
			bool bIsMissionCar = false;
			
			if( info.isEventCar == true )
			{
				bIsMissionCar = true;
			}
			
			if( info.isMission == true && info.IsComplateMission == false )
			{
				bIsMissionCar = true;
			}
			// An event car or an unfinished mission car both take the trophy unlock path.
			if( bIsMissionCar == true )
			{
				sprite[(int)eSprite.CostMark].spriteName = "PTTrophy";
				local.SetLabel("BuyCost_Label", info.unlockTrophy.ToString());
				UILabel buyButtonLabel = local.GetLabel("UnlockBuy_Label");
				
				string buyButtonMent = Localization.instance.Get("UnlockBuy");
				buyButtonLabel.text = buyButtonMent;
				buyCarOrUnLock = eButtonFunc.Unlock;
			} else {
				sprite[(int)eSprite.CostMark].spriteName = "PTMoneyIcon";
				local.SetLabel("BuyCost_Label", info.costGold.ToString());
				
				string buyButtonMent = Localization.instance.Get("BuyCar");
				buyCarOrUnLock = eButtonFunc.BuyCar;
			}
			
			// When both prices are 0, the cost label shows the gold price, 0.
			if( info.costGold == 0 && info.unlockTrophy == 0 )
			{
				local.SetLabel("BuyCost_Label", info.costGold.ToString());
			}
		}
	}
	
	/// <summary>
	/// Hides all four action buttons and both hints first, so each branch turns on only what
	/// applies to owned or not-owned cars.
	/// </summary>
	void	_UpdateFunctionUI(CarDynamicData info)
	{
		NGUITools.SetActive(upgradeButton.gameObject, false);
		NGUITools.SetActive(gameStartButton.gameObject, false);
		NGUITools.SetActive(m_GotYaButton.gameObject, false);
		NGUITools.SetActive(buyButton.gameObject, false);
		
		m_TuningAlert.Visible(false);
		classUpGuide.Visible(false);
		
		if( info.isHaveCar == true )
		{
			_UpdateFunctionUIHaveCar(info);
		}
		else
		{
			_UpdateFunctionUIDontHaveCar(info);
		}
	}
	
	/// <summary>
	/// Main refresh for a newly shown car: class mark, name, page mark, lock sprite (never for
	/// owned cars), action buttons, sale mark, eased gauge targets and mission text.
	/// </summary>
	void	UpdateCarinfoUI(CarDynamicData info)
	{
		SetClassMark(info.userCarClassType);
		string key = "CarName_" + info.carName.ToString();
		local.SetLocalize("CarName_Label", key);
		
		SetPageMark(info);
		
		NGUITools.SetActive(inviteButton.gameObject, false);
		
		if( info.isHaveCar == true )
		{
			viewPortCar.VisibleLockSprite( false );
		}
		else
		{
			viewPortCar.VisibleLockSprite( info.isLockState );
		}
		
		_UpdateFunctionUI( info );
		
		_UpdateSaleMarkUI( info );
		
		UpdateGaugeBarUITarget( info, false);
		UpdateMissionCommentUI(info);		
		
		// Started and stopped by name so this string-based StopCoroutine can end it. It restarts
		// only for a not-owned chance car.
		StopCoroutine("UpdateGotYaCarClassChangeDisplay");
		
		if(info.isHaveCar == false && info.isGotyaEvent == true)
		{
			StartCoroutine("UpdateGotYaCarClassChangeDisplay");
		}
	}
	#endregion
	
	#region Event notify popup
	/// <summary>
	/// Hides the mark, then shows at most one applicable event. Owned cars below max class get the
	/// class-up discount; premium chance cars get the chance discount; other premium cars get the
	/// car sale. Non-premium not-owned cars show none.
	/// </summary>
	public void		_UpdateSaleMarkUI(CarDynamicData info)
	{
		m_SaleMarkController.SetVisible(false);
		
		if( info.isHaveCar == true )
		{
			// Car Upgrade Event
			if(info.IsMaxClassType() == true)
			{
				return ;
			}
			
			_UpdateSaleMarkUI_ClassUp(info);
		}
		else
		{
			if(info.isPremium == false) return;
			
			if( info.isGotyaEvent )
			{
				_UpdateSaleMarkUI_GotyaDiscount(info);
			}
			else
			{
				// Car Sale Event
				_UpdateSaleMarkUI_CarDiscount(info);
			}
		}
	}
	
	/// <summary>
	/// Shows the original price from the upgrade cost table, the event price and the event's
	/// percentage. It does nothing unless the event is active and has data for the next class.
	/// </summary>
	public void		_UpdateSaleMarkUI_ClassUp(CarDynamicData info)
	{
		//CarClassUp Event
		EventCarClassUpDataBase carClassUpeventDataBase = EventDataBase.instance.carClassUpDataBase;
		if( false == carClassUpeventDataBase.isEventActive )
		{
			return ;
		}
		
		CRSystem.eCarClassType NextLevelType = info.GetUserNextLevelClassType();
		EventCarClassUpData eventData = carClassUpeventDataBase.GetData( NextLevelType );
		if( eventData == null )
		{
			return ;
		}
		
		// 여기 도달하면 할인 상품으로 인식
		int nEventCost = eventData.cost; 	// 이벤트 가격
		int nEventRate = eventData.salePercentage;		// 이벤트 비율
		
		// 원래 가격은 DB로 가져와야 함
		CarData.UpgradeCostDB upgradeCostDB = CarData.CarDataBase.instance.upgradeCostDB;
		int nOriginalCost = upgradeCostDB.GetUpgradeCost( NextLevelType );
		
		m_SaleMarkController.SetVisible(true);
		m_SaleMarkController.Set(
			MyCarHouseSaleMark.eEventState.event_ClassUp,
			nOriginalCost,
			nEventCost,
			nEventRate );
	}
	
	public void		_UpdateSaleMarkUI_CarDiscount(CarDynamicData info)
	{
		EventCarSaleDataBase carSaleeventDataBase = EventDataBase.instance.carSaleDataBase;
		
		if( false == carSaleeventDataBase.isEventActive )
		{
			return ;
		}
		
		EventCarSaleData eventData = carSaleeventDataBase.GetData( info.index );
		if( eventData == null )
		{
			return ;
		}
		
		// 원래 가격
		int	nOriginalSilver	= info.unlockTrophy;
		int nEventSiver = eventData.trophyCost;
		
		m_SaleMarkController.SetVisible(true);
		m_SaleMarkController.Set(
			MyCarHouseSaleMark.eEventState.event_DiscountCar,
			nOriginalSilver,
			nEventSiver,
			eventData.salePercentage );
	}
	
	/// <summary>
	/// Skips when the event price equals the car's own chance price. Otherwise the percentage off
	/// is 1 minus event over own, times 100, floored.
	/// </summary>
	public void		_UpdateSaleMarkUI_GotyaDiscount(CarDynamicData info)
	{
		EventCarGotyaSaleDataBase gotyaEventDataBase = EventDataBase.instance.carGotyaSaleDataBase;
		if( false == gotyaEventDataBase.isEventActive )
		{
			return ;
		}
		
		if( info.gotyaCost == gotyaEventDataBase.trophyCost )
		{
			return ;
		}
		
		m_SaleMarkController.SetVisible(true);
		// For example, event 150 against an own price of 200 gives 1 - 0.75 = 0.25, so 25.
		float percentage = 1f - ((float)gotyaEventDataBase.trophyCost / (float)info.gotyaCost);
		Debug.Log(percentage.ToString());
		percentage = percentage * 100f;
		Debug.Log(percentage.ToString());
		int per = Mathf.FloorToInt(percentage);
		Debug.Log(per.ToString());
		m_SaleMarkController.Set(
			MyCarHouseSaleMark.eEventState.event_GotyaDiscount,
			info.gotyaCost,
			gotyaEventDataBase.trophyCost,
			per);
	}
	#endregion
	
	/// <summary>
	/// Subtracts the gauge's minimum, divides by a per-gauge span of 7, 180, 11 or 2000, and keeps
	/// the result at 0.1 or more; it is not capped above here. Speed 350 gives (350-260)/180 = 0.5,
	/// and speed 270 gives 0.056, raised to 0.1.
	/// </summary>
	public static float	GenerateGaugeBarRateByAblity(eGaugeType gaugeType, float Ability)
	{
		float rate = 0.0f;
		switch(gaugeType)
		{
		case eGaugeType.Accel:
			Ability -= ms_GuagebarMinAccel;
			rate = Mathf.Max( Ability/ 7f, 0.1f);
			break;
		case eGaugeType.Speed:
			Ability -= ms_GuagebarMinSpeed;
			rate = Mathf.Max( Ability/ 180.0f, 0.1f);
			break;
		case eGaugeType.Oil:
			Ability -= ms_GuagebarMinOil;
			rate = Mathf.Max( Ability/ 11.0f, 0.1f);
			break;
		case eGaugeType.Weight:
			Ability -= ms_GuagebarMinWeight;
			rate = Mathf.Max( Ability/ 2000.0f, 0.1f);
			break;
		}
		return rate;
	}
	
	/// <summary>
	/// Computes current-ability targets for the four gauges, with weight taken from carWeight. With
	/// force, the sliders jump there; otherwise Update eases them.
	/// </summary>
	void	UpdateGaugeBarUITarget(CarDynamicData info, bool force)
	{
		if(info == null) return ;
		
		float accelAbility = info.GetCurrentLateAccelAbility();
		float speedAbility = info.GetCurrentMaxSpeedAbility();
		float oilAbility = info.GetCurrentOilMileageAbility();
		float WeightAbility = info.carWeight;
		
		tuneGaugeBar[(int)eGaugeType.Accel] = GenerateGaugeBarRateByAblity(eGaugeType.Accel, accelAbility);
		tuneGaugeBar[(int)eGaugeType.Speed] = GenerateGaugeBarRateByAblity(eGaugeType.Speed, speedAbility);
		tuneGaugeBar[(int)eGaugeType.Oil] = GenerateGaugeBarRateByAblity(eGaugeType.Oil, oilAbility);
		tuneGaugeBar[(int)eGaugeType.Weight] = GenerateGaugeBarRateByAblity(eGaugeType.Weight, WeightAbility);
		
		if( force == false ) return ;
		
		for(int k=0; k<slider.Length; k++)
		{
			slider[k].sliderValue = tuneGaugeBar[k];
		}
	}
	
	/// <summary>
	/// Does the same as UpdateGaugeBarUITarget using next-tune abilities and nextSlider. Weight
	/// uses the same carWeight in both.
	/// </summary>
	void	UpdateNextGaugeBarUITarget(CarDynamicData info, bool force)
	{
		if(info == null) return ;
		
		float accelAbility = info.GetNextLateAccelAbility();
		float speedAbility = info.GetNextMaxSpeedAbility();
		float oilAbility = info.GetNextOilMileageAbility();
		float WeightAbility = info.carWeight;
		
		nextGaugeBar[(int)eGaugeType.Accel] = GenerateGaugeBarRateByAblity(eGaugeType.Accel, accelAbility);
		nextGaugeBar[(int)eGaugeType.Speed] = GenerateGaugeBarRateByAblity(eGaugeType.Speed, speedAbility);
		nextGaugeBar[(int)eGaugeType.Oil] = GenerateGaugeBarRateByAblity(eGaugeType.Oil, oilAbility);
		nextGaugeBar[(int)eGaugeType.Weight] = GenerateGaugeBarRateByAblity(eGaugeType.Weight, WeightAbility);
		
		if( force == false ) return ;
		
		for(int k=0; k<slider.Length; k++)
		{
			nextSlider[k].sliderValue = nextGaugeBar[k];
		}
	}
	
	
	#region Callback for CrossOver
	/// <summary>
	/// Tab checkbox callbacks. They are not forced, so clicking the current tab does not rebuild
	/// its list.
	/// </summary>
	void OnHaveCarList()
	{
		ChagneCurrentTab(CarTabProcessManager.TabType.Tab_Have
						 , false );
	}
	
	void	OnDontHaveCarList()
	{
		ChagneCurrentTab(CarTabProcessManager.TabType.Tab_DontHave
						 , false );
	}
	
	/// <summary>
	/// Scrolling stays locked until OnEventSalePopupResult receives the popup's result.
	/// </summary>
	public void OnEventCarList()
	{
		isLockCarScrolling = true;
		
		EventSale.Create( m_EventSalePopupResultHandle );
	}
	
	protected PopupStd.ResultHandle m_EventSalePopupResultHandle = null;
	
	void	OnEventSalePopupResult(PopupResult Result)
	{
		isLockCarScrolling = false;
	}
	#endregion
	
	/// <summary>
	/// Projects the two corner markers to screen space and tests whether the point lies strictly
	/// between them. Screen y grows upward, so the top-left marker gives the upper y bound and the
	/// bottom-right marker the lower one.
	/// </summary>
	bool	CheckPositionInSliderRect(float fx, float fy, float fz)
	{
		Transform leftTop = m_SliderLT.transform;
		Transform rightBottom = m_SliderRB.transform;
		
		Camera camera = GOStatic.GetCamera(transform);
		// The camera that renders this transform, so the markers and the touch share one screen
		// space.
		Vector3 leftTopScreenPos = camera.WorldToScreenPoint(leftTop.position);
		Vector3 rightBottomScreenPos = camera.WorldToScreenPoint(rightBottom.position);
		// camera화면에서 마우스 좌표의 정보를 얻는다..
		if( leftTopScreenPos.x < fx && fx < rightBottomScreenPos.x )
		if( rightBottomScreenPos.y < fy && fy < leftTopScreenPos.y )
		{
			return true;
		}
		
		return false;
	}
	
	// CrossOver //
	public void		SetUserTrophy(long value)
	{
		// Completion methods call this after reading the old balance to work out what was spent.
		PlayerDataBase.instance.trophy = value;
	}
	
	public void		SetUserMoney(long value)
	{
		PlayerDataBase.instance.gold = value;
	}
	
	/// <summary>
	/// The popup reports through m_TradeCarPopupResultHandle to OnTradeCarPopupResult.
	/// </summary>
	public void		OnTradeCar()
	{
		TradeCarPop.Create( m_TradeCarPopupResultHandle );
	}
	
	
	protected PopupStd.ResultHandle m_TradeCarPopupResultHandle = null;
	protected PopupStd.ResultHandle m_RClassSkillPopupResultHandle = null;
	protected PopupStd.ResultHandle m_TireEmpityPopupResponse = null;
	
	/// <summary>
	/// Any result other than Ok leaves the car lists as they are.
	/// </summary>
	void	OnTradeCarPopupResult(PopupResult Result)
	{
		if( Result.resultType == PopupResult.eResultType.Ok )
		{
			// Only an Ok result that carries the traded car rebuilds the lists around it.
			CarDynamicData carInfo = Result.resultParam as CarDynamicData;
			if(carInfo == null)
			{
				return ;
			}
			
			_RebuildCarListAndVisibleHaveCar(carInfo);
		}
	}
	
	/// <summary>
	/// Makes this screen's GameObject active again once the trade popup closes.
	/// </summary>
	public void		OnCloseTradeCarPopup()
	{
		SetActiveSelf(true);
	}
	
	// CrossOver
	public void OnCompleteBuyCar(CarDynamicData BuyCarData)
	{
		// The rebuild shows the bought car as the owned tab's selection.
		_RebuildCarListAndVisibleHaveCar(BuyCarData);
	}
	
	//CrossOver
	public void OnUpdateCarDataList()
	{
		// check select data
		CarDynamicData SelectHaveCarData = GetSelectedCarData(CarTabProcessManager.TabType.Tab_Have);
		// When no owned car is remembered yet, it is seeded from CRSystem's current car before the
		// rebuild.
		if( SelectHaveCarData == null )
		{
			_GenerateCurrentHaveCarData();
			SelectHaveCarData = GetSelectedCarData(CarTabProcessManager.TabType.Tab_Have);
		}
		OnUpdateCarDataList( SelectHaveCarData );
	}
	
	/// <summary>
	/// Rebuilds the lists and shows the given car in the owned tab, forcing the switch.
	/// </summary>
	public void OnUpdateCarDataList(CarDynamicData SelectHaveCarData)
	{
		_RebuildCarListAndVisibleHaveCar( SelectHaveCarData );
	}
}
