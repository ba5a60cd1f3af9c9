/*
 * Shows cars inside an NGUI viewport panel, set up per screen by Init, and starts the game from
 * the ready button. Cars are kept in m_CarList keyed by car name, and each CarObject owns its
 * scene nodes, so removals go through Release. The move methods slide one car off one side while
 * its neighbour in the dictionary's enumeration order, wrapping at either end, slides in from the
 * other. When the incoming car arrives, they send OnViewPortCarMoveFinish with its name to the
 * caller. OnStart leads to a fade whose callback sets isStart, and Update then loads the Game
 * scene once audio, tire board and voice delay allow.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using ViewPortcarSub;

public class ViewPortCar : MonoBehaviour
{
	public enum eLabel{
		TireCount = 0,
		XMark,
		ItemName,
		VersusName,
		VersusMessage,
	}

	public enum eUseViewPort{
		Lobby		= 0,
		MyCarRoom	= 1,
		Shop		= 2,
		Driver		= 3,
		Gift		= 4,
		Invite      = 5,
		Option      = 6,
	}
	
	public enum eViewPortPosition{
		Lobby_TopLeft 			= 0,
		Lobby_BottomRight		= 1,
		MyCarRoom_TopLeft		= 2,
		MyCarRoom_BottomRight	= 3,
	}
	
	public UIViewport viewPort;
	public Transform[] viewPortPos;
	
	public UIButton gameStartButton;
	
	public GameObject lockSprite;
	public GameObject viewPortCamera;
	public TireBoard tireBoard;
	public MainMenu mainMenu;
	
	public UIPanel panel;
	public UILabel classText;			// 세미 클래스 카 클래스 표시
	public UILabel classText_biggerTxt;	// 팬텀 클래스 카 클래스 표시	We_03_18.jpg
	public UISprite startButtonSprite;
	
	protected ViewPortCarGameReadyButton m_ReadyButtonCtrl = null;

	Dictionary<string, CarObject> m_CarList = new Dictionary<string, CarObject>();

	private GameObject moveSender;
	private string prevCarName;
	private string nextCarName;
	/// <summary>
	/// Horizontal distance at which cars leave and enter: outgoing cars tween to plus or minus this
	/// value and incoming ones start from the opposite sign.
	/// </summary>
	private float targetPos = 680;
	/// <summary>
	/// Seconds still to wait after isStart before the scene may load; OnStart sets 1.8 for robot
	/// cars and 0 otherwise.
	/// </summary>
	private float soundTime = 0f;
	/// <summary>
	/// Set only by the fade callback and cleared by OnStart and by the scene load, so the load runs
	/// at most once per start.
	/// </summary>
	private bool isStart = false;

	private long _tireCount;

	public UILabel[] label;

	/// <summary>
	/// True while the list holds only the current ride car; MyCarRoom sets it false, and the next
	/// single-car build then clears the list first.
	/// </summary>
	protected bool m_IsSingleCarMode = false;

	protected Vector3 m_InitPosition = new Vector3(0f,0f,0.5f);

	/// <summary>
	/// Returns the key's position in the dictionary's enumeration order, counting from 0, or -1
	/// when no car has that name.
	/// </summary>
	int GetCarIndex(string carName)
	{
		IDictionaryEnumerator iter = m_CarList.GetEnumerator();
		
		int idx = 0;
		while(iter.MoveNext())
		{
			string key = (string)iter.Key;
			if(key == carName)
			{
				return idx;
			}	
			
			++idx;
		}
		return -1;
	}
	
	// 다음 차량을 가져온다.
	string GetNextCarName(string eCurCarName)
	{
		// Walks the keys until the match, then returns the following key, or the first key via
		// Reset when the match is last; with keys A, B, C the next of C is A. Returns an empty
		// string for an absent name.
		IDictionaryEnumerator iter = m_CarList.GetEnumerator();
		for(;iter.MoveNext();)
		{
			string key = (string)iter.Key;
			if(key == eCurCarName)
			{
				if(iter.MoveNext())
				{
					return (string)iter.Key;
				}
				else
				{
					iter.Reset();
					iter.MoveNext();
					return (string)iter.Key;
				}
			}
		}
		return string.Empty;
	}
	
	// 이전 차량을 가져온다.
	string GetPrevCarName(string curCarName)
	{
		// Remembers each key passed and returns it on a match; for the first key the list is
		// re-walked to its last key. With keys A, B, C the previous of B is A and of A is C.
		IDictionaryEnumerator iter = m_CarList.GetEnumerator();
		
		string preEnumValue = string.Empty;
		for(;iter.MoveNext();)
		{
			string key = (string)iter.Key;
			if(key == curCarName)
			{
				if(preEnumValue == string.Empty)
				{
					iter.Reset();
					while(iter.MoveNext())
					{
						preEnumValue = (string)iter.Key;
					}
				}
				
				return preEnumValue;
			}
			else
			{
				preEnumValue = key;
			}
		}

		return string.Empty;
	}

	/// <summary>
	/// Releases every car's scene objects before emptying the dictionary so none are left in the
	/// panel.
	/// </summary>
	public void ClearCarList()
	{
		foreach (KeyValuePair<string, CarObject> kv in m_CarList) 
		{
			kv.Value.Release();
		}

		m_CarList.Clear();
	}
	
	public CarObject GetCar(string name)
	{
		if(m_CarList.ContainsKey(name) == false) return null;
		return m_CarList[name];
	}
	
	public bool HasCar(string name)
	{
		return m_CarList.ContainsKey(name);
	}

	public string currentCarName { get; set; }

	/// <summary>
	/// Set-only; refreshes the ready button only when the value changes, and the button then reads
	/// CRSystem.instance.tireCount rather than this field.
	/// </summary>
	public long tireCount
	{
		set
		{
			if(_tireCount != value)
			{
				_tireCount = value;
				m_ReadyButtonCtrl.UpdateTireCount();
			}
		}
	}

	protected bool isSingleCarMode { get{ return m_IsSingleCarMode; } set{ m_IsSingleCarMode = value; } }
	
	public void RebuildCarModel(CarDynamicData carDynamicData)
	{
		CarObject __car = GetCar(carDynamicData.carName);
		if( __car == null ) return;
		__car.RebuildModel();
	}
	
	/// <summary>
	/// Starts hidden and caches the ready button control, which the tireCount setter and
	/// UpdateReadyButtonUI use without a null check.
	/// </summary>
	void Awake()
	{
		NGUITools.SetActive(gameObject, false);
		m_ReadyButtonCtrl = gameStartButton.GetComponent<ViewPortCarGameReadyButton>();
	}
	
	void Start()
	{
	}
	
	void Update()
	{
	 	// Loads the game once a start is confirmed, this object's audio has stopped, the tire
	 	// board is not in gameStart and the voice delay has run out.
	 	if(audio.isPlaying == false && isStart == true && tireBoard.gameStart == false && soundTime <= 0f)
		{
			soundTime = 0f;
            isStart=false;   
			Loading.Create(string.Empty);

			CRSystem.instance.mode = CRSystem.eMode.Game;
			Application.LoadLevelAsync("Game");
		}
		
		if(isStart == true && soundTime > 0f)
		{
			soundTime -= Time.deltaTime;
		}
		
		// Copied every frame; the setter ignores unchanged values, so the button label updates
		// only on change.
		tireCount = Timer.instance.tireCount;
	}

	// 초기화
	public void Init(eUseViewPort use)
	{
		// Lobby, Shop, Driver, Gift and Invite show only the current ride car, and Driver, Gift
		// and Invite reuse the Shop position. MyCarRoom switches to multi-car mode without
		// building a car. Option has no case and only turns the camera on.
		Debug.Log("@@@@@@@@@@@@ViewPortCar Init : " + use.ToString());
		NGUITools.SetActiveSelf(viewPortCamera, true);
		
		switch(use)
		{
		case eUseViewPort.Lobby:
			classText_biggerTxt.alpha = 1;
			SetViewPortPosition(eUseViewPort.Lobby);
			VisibleLockSprite(false);
			VisibleGameReadyButton(true);
			_BuildSingleModeCurrentRideCar();
			break;
			
		case eUseViewPort.MyCarRoom:
			classText.alpha = 0;
			classText_biggerTxt.alpha = 0;
			
			SetViewPortPosition(eUseViewPort.MyCarRoom);
			VisibleGameReadyButton(false);
			VisibleLockSprite(false);
			
			isSingleCarMode = false;
			break;
			
		case eUseViewPort.Shop:
			classText.alpha = 0;
			classText_biggerTxt.alpha = 0;

			SetViewPortPosition(eUseViewPort.Shop);
			NGUITools.SetActive(gameObject, true);
			VisibleLockSprite(false);
			VisibleGameReadyButton(true);
			_BuildSingleModeCurrentRideCar();
			break;
			
		case eUseViewPort.Driver:
		case eUseViewPort.Gift:
        case eUseViewPort.Invite:
			classText.alpha = 1;
			classText_biggerTxt.alpha = 1;
			SetViewPortPosition(eUseViewPort.Shop);
			NGUITools.SetActive(gameObject, true);
			VisibleLockSprite(false);
			VisibleGameReadyButton(true);
			_BuildSingleModeCurrentRideCar();
			break;
		}
	}
	
	public void UpdateReadyButtonUI()
	{
		if( CRSystem.instance.playMode == CRSystem.ePlayMode.VersusPlay )
		{
			m_ReadyButtonCtrl.SetVersusMode();
		}
		else
		{
			m_ReadyButtonCtrl.SetNormalMode();
		}
	}
	
	/// <summary>
	/// Lobby, Shop and Driver share the lobby corners and MyCarRoom has its own; Gift, Invite and
	/// Option leave the viewport unchanged. Each enum value indexes viewPortPos.
	/// </summary>
	public void SetViewPortPosition(eUseViewPort use)
	{
		switch(use)
		{
		case eUseViewPort.Lobby:
		case eUseViewPort.Shop:
		case eUseViewPort.Driver:
			viewPort.topLeft = viewPortPos[(int)eViewPortPosition.Lobby_TopLeft];
			viewPort.bottomRight = viewPortPos[(int)eViewPortPosition.Lobby_BottomRight];
			break;

		case eUseViewPort.MyCarRoom:
			viewPort.topLeft = viewPortPos[(int)eViewPortPosition.MyCarRoom_TopLeft];
			viewPort.bottomRight = viewPortPos[(int)eViewPortPosition.MyCarRoom_BottomRight];
			break;
		}
	}

	public void OnReady()
	{
		mainMenu.VisibleMenu(mainMenu.currentMenu, CRSystem.eSelectMenu.MyCarHouseMain);
	}

	// 준비 버튼 누르기
	public void OnStart()
	{
		// Clears isStart, and when the ride car has data starts the fade, or in versus play the
		// intro that leads to the same fade. Robot cars then play an equip voice and hold the load
		// 1.8 s; other cars play this object's audio, which Update waits on.
		isStart = false;

		CarDynamicData __info = CarInfoManager.instance.GetCarDataByName(CRSystem.instance.carName);

		if (__info != null)
		{
			GameObject popupRoot = GameObject.FindGameObjectWithTag("Popup");

			if (CRSystem.instance.playMode == CRSystem.ePlayMode.NormalPlay)
			{
				FadeEffect.ShotLoading(popupRoot, gameObject, "OnFinishFadeEffect", Color.black, 0.0f, 1.0f, 0.5f,false);
			}
			else
			{
				GameObject  __versusObj = Instantiate(Resources.Load("UI/Prefabs/VersusMode")) as GameObject;	
				GOStatic.SetParent(__versusObj, popupRoot);
				__versusObj.transform.localPosition = new Vector3( 0f, 0f, -110f );
				VersusResult __vsCalObj = __versusObj.GetComponent<VersusResult>();	
				__vsCalObj.Init(VersusResult.eStatus.Intro, gameObject, "OnFinishVersusIntro", true);
			}
		}

		if (__info == null) return;

		if(__info.isRobot)
		{
			mainMenu.myCarRoom.PlayEquipVoice(__info);
			soundTime = 1.8f;
		}
		else
		{
			audio.Play();
			soundTime = 0;
		}
	}

	// 페이드 인/아웃 종료
	void OnFinishFadeEffect()
	{
		isStart = true;
	}

	// versus intro가 끝났을때 호출 되는 함수
	void OnFinishVersusIntro()
	{
		// Chains into the same fade as normal play, so both paths end in OnFinishFadeEffect.
		GameObject popupRoot = GameObject.FindGameObjectWithTag("Popup");
		FadeEffect.ShotLoading(popupRoot, gameObject, "OnFinishFadeEffect", Color.black, 0.0f, 1.0f, 0.5f,false);
	}

	// 타이어 구매
	public void BuyTire()
	{
		ShopTire.Create(gameObject);
	}

	// 자물통 스프라이트 표시 여부
	public void VisibleLockSprite(bool flag)
	{
		NGUITools.SetActiveSelf(lockSprite, flag);
	}

	// 차량 생성
	public CarObject CreateCar(CarDynamicData info)
	{
		// 초기화시 null 체크
		if (info == null) return null;

		// 이미 생성된 차량이면 생성하지 않는다.
		CarObject carObject = GetCar(info.carName);
		// Returns null for null data and also for a name already in the list, leaving the existing
		// car as it is.
		if(carObject != null) return null;
		
		return _CreateCar(info);
	}

	// 차량 제거
	public void DestroyCar(string carName)
	{
		// An entry whose value is null stays in the dictionary.
		if(m_CarList.ContainsKey(carName))
		{
			CarObject carObject = m_CarList[carName];
			if(carObject != null)
			{
				carObject.Release();
				m_CarList.Remove(carName);
			}
		}
	}
	
	CarObject _CreateCar(CarDynamicData info)
	{
		CarObject carObject = new CarObject();
		carObject.Create(panel.gameObject.transform, info);
		m_CarList[carObject.carName] = carObject;
		return carObject;
	}

	public void InvisibleCarAll()
	{
		foreach (KeyValuePair<string, CarObject> kv in m_CarList) 
		{	
			CarObject carObj = kv.Value;
			carObj.Visible(false);
		}
	}
	
	// 차량 보이게 하기
	public void VisibleCar(string car, bool flag, bool InitPos)
	{
		CarObject carObject = GetCar(car);
		if(carObject == null) return;
	
		VisibleCar(carObject, flag, InitPos);
	}
	
	public void VisibleCar(CarObject carObject, bool flag, bool InitPos)
	{
		VisibleCar(carObject, flag);
		if ( InitPos == true )
		{
			carObject.InitPosition();
		}
	}
	

	// 차량 보이게 하기
	public void VisibleCar(string car, bool flag)
	{
		CarObject carObject = GetCar(car);
		if(carObject == null) return;

		VisibleCar(carObject, flag);
	}
	
	/// <summary>
	/// Showing a car makes it currentCarName; hiding one leaves the name unchanged.
	/// </summary>
	public void VisibleCar(CarObject carObject, bool flag)
	{
		carObject.Visible(flag);
		
		if( flag ) currentCarName = carObject.carName;
	}
	
	// 현재 선택한 차량에 따라서 UI를 다시 그린다.
	
	private void ReFresh()
	{
		tireBoard.tireCount = CRSystem.instance.tireCount;
		tireCount = CRSystem.instance.tireCount;

		
		Debug.Log("ViewPortCar");
	}

	/// <summary>
	/// Coming from multi-car mode clears the list; if the ride car is still missing, the list is
	/// cleared again so it ends up holding that one car, shown at the centre.
	/// </summary>
	protected void _BuildSingleModeCurrentRideCar()
	{
		if (m_IsSingleCarMode == false)
			ClearCarList();

		m_IsSingleCarMode = true;

		CarDynamicData __carInfo = CarInfoManager.instance.GetCarDataByName(CRSystem.instance.carName);
		Debug.Log("CarName : " + CRSystem.instance.carName);
		
		CarObject __car = GetCar( __carInfo.carName );
		if (__car == null)
		{
			ClearCarList();
			__car = CreateCar(__carInfo);
		}
		
		VisibleCar(__car, true, true);
	}
	
	public void VisibleGameReadyButton(bool flag)
	{
		NGUITools.SetActive(gameStartButton.gameObject, flag);
		UpdateReadyButtonUI();
	}
	
	// 왼쪽 차량 이동
	// 모든 차량이 이동할 수 있게하여 처리 필요.
	public void MoveOutLeftCar(string car, GameObject sender)
	{
		// The outgoing car eases to -targetPos while the next car is shown at +targetPos and
		// tweens to the centre, both over 0.5 s; with 680 the moves run 0 to -680 and 680 to 0.
		CarObject carObject = GetCar(car);
		if(carObject == null) return;

		TweenPosition tween = TweenPosition.Begin(carObject.rootNode, 0.5f, new Vector3(-targetPos, 0f, 0.5f));
		tween.method = UITweener.Method.EaseInOut;
		tween.eventReceiver = gameObject;
		tween.callWhenFinished = "OnFinishMoveOutLeftCar";
		prevCarName = car;

		nextCarName = GetNextCarName(car);
		moveSender = sender;

		MoveIntoLeftCar(nextCarName);
	}

	/// <summary>
	/// Hides the car by the stored name, so a move started before this fires changes which car gets
	/// hidden.
	/// </summary>
	public void OnFinishMoveOutLeftCar()
	{
		VisibleCar(prevCarName, false);
	}

	public void MoveIntoLeftCar(string car)
	{
		CarObject carObject = GetCar(car);
		if(carObject == null) return;
		
		VisibleCar(carObject, true);

		carObject.rootNode.transform.localPosition = new Vector3(targetPos, 0f, 0.5f);

		TweenPosition tween = TweenPosition.Begin(carObject.rootNode, 0.5f, new Vector3(0f, 0f, 0.5f));
		tween.eventReceiver = gameObject;
		tween.callWhenFinished = "OnFinishMoveIntoLeftCar";
	}

	public void OnFinishMoveIntoLeftCar()
	{
		// Cleared after one notice so the sender hears only once per move.
		if(moveSender != null)
		{
			moveSender.SendMessage("OnViewPortCarMoveFinish", nextCarName);
			moveSender = null;
		}
	}
	
	/// <summary>
	/// Mirror of MoveOutLeftCar: the outgoing car is snapped to the centre and tweens to
	/// +targetPos, and the previous car enters from -targetPos.
	/// </summary>
	public void MoveOutRightCar(string car, GameObject sender)
	{
		CarObject carObject = GetCar(car);
		if(carObject == null) return;

		carObject.rootNode.transform.localPosition = m_InitPosition;

		TweenPosition tween = TweenPosition.Begin(carObject.rootNode, 0.5f, new Vector3(targetPos, 0f, 0.5f));
		tween.method = UITweener.Method.EaseInOut;
		tween.eventReceiver = gameObject;
		tween.callWhenFinished = "OnFinishMoveOutRightCar";
		prevCarName = car;

		nextCarName = GetPrevCarName(car);
		moveSender = sender;

		MoveIntoRightCar(nextCarName);
	}

	public void OnFinishMoveOutRightCar()
	{
		VisibleCar(prevCarName, false);
	}

	public void MoveIntoRightCar(string car)
	{
		CarObject carObject = GetCar(car);
		if(carObject == null) return;
		
		VisibleCar(carObject, true);

		carObject.rootNode.transform.localPosition = new Vector3(-targetPos, 0f, 0.5f);

		TweenPosition tween = TweenPosition.Begin(carObject.rootNode, 0.5f, new Vector3(0f, 0f, 0.5f));
		tween.method = UITweener.Method.EaseInOut;
		tween.eventReceiver = gameObject;
		tween.callWhenFinished = "OnFinishMoveIntoRightCar";
	}

	public void OnFinishMoveIntoRightCar()
	{
		if(moveSender != null)
		{
			moveSender.SendMessage("OnViewPortCarMoveFinish", nextCarName);
			moveSender = null;
		}
	}
}
