/*
 * Drives one row of a ranking list: a Set overload copies rank data (and, for challenge rows,
 * versus data) into the row, and property setters push each value into NGUI sprites and labels.
 * unitType decides which buttons the row shows and how they look. Button handlers open popups and
 * hand them this object plus a method name of this class. Those methods start coroutines that send
 * server commands or social messages, then change fields of the shared rankData object and redraw
 * the row. rankData must be assigned before any setter runs, because the setters read and write
 * it, and Awake must run before Set so the default picture material is cached.
 */
using UnityEngine;
using System.Collections;

public class RankUnit : MonoBehaviour
{
	/// <summary>
	/// Indexes into the sprite array: every access is sprite[(int)eSprite.X], so the Inspector
	/// order of that array must match these values and hold at least five entries.
	/// </summary>
	public enum eSprite {
		Background,
		Trophy,
		Gift,
		CarIcon,
		VersusIcon,
	}

	/** 공통 UI Sprite.*/
	public UISprite[] sprite;
	public UISprite matchResultButtonSprite;

	/** grade Sprite*/
	public UISprite grandPrixRank = null;
	public UISprite grandPrixPercent = null;

	/** 매치결과 진행중 Sprite */
	public UISprite versusINGSprite;

	/// <summary>
	/// Chooses which buttons Set(data, idx, rank, type) turns on; Versus is also forced by the
	/// three-argument Set overload.
	/// </summary>
	public enum eUnitType {
		Rank,
		Present,
		PleasePresent,
		Versus,
		Boast,
		LastWeekRank,
	}
	public eUnitType unitType = eUnitType.Rank;
	
	/** Linear List에서 몇번째 인덱스 인가, 0 ~ N */
	private int _index;
	
	/** 랭킹 데이타 */
	[HideInInspector]
	public CRSystem.RankData rankData;


	/** 유저사진 */
	public UITexture userPicture;

	/** 유저 이름 */
	public UILabel nameLabel;

	/** 점수가 없다는 메세지 출력을 위한 레이블 */
	public UILabel noScoreLebel;

	public UILabel matchResultLabel;


	/** 대결모드 데이터 */
	[HideInInspector]
	public CRSystem.VersusData versusData;

	/** 점수 */
	public SortNumericSprite scoreSprite;

	public SortNumericSprite rankSprite;

	/** 일반 모드 아이콘 */
	public UISprite m_NormalMode;

	/** 하드 모드 아이콘 */
	public UISprite m_HardMode;

	/** 프레젠트 모드 인가? */
	private bool _presentMode;

	/** 자기자신인가? */
	private bool _isMe;

	/** account Seq */
	private long _accountSeq;

	/** 랭킹열에서 자신에 해당하는 랭킹 번호 */
	private int _rankNum;
	
	/** 사용자 이름 */
	private string _userName;

	/** 메인메뉴 맵 참조 */
	private MainMenu _mainMenu;

	/** 랭킹 관리자 */
	[HideInInspector]
	public RankManager rankManager;

	/** 서버에서 이미지 받아오는 과정을 거쳤는가? */
	[HideInInspector]
	public bool isLoadedUserPicture;

	/** Present 관련 컨테이너 */
	/** 선물하기 버튼 */
	public UIButton giftButton;

	/** 대결모드 버튼 */
	public UIButton versusButton;

	/** 매치결과 버튼 */
	public UIButton versusMatchButton;

	/** 응원해 주세요 버튼 */
	public UIButton pleaseButton;
	
	/** 매치결과 Result Button  */
	public GameObject versusResultBtn;

	/// <summary>
	/// Cached in Awake and put back on every Set, so a recycled row does not keep the picture
	/// material of the user it showed before.
	/// </summary>
	Material defMaterial;
	
	public int index{
		get { return _index;}
		set { _index = value;}
	}
	
	public MainMenu mainMenu {
		get { return _mainMenu; }
		set { _mainMenu = value; }
	}
	
	public bool presentMode {
		get { return _presentMode; }
		set { _presentMode = value; }
	}
	
	public bool isMe {
		get { return _isMe; }
		set { _isMe = value; }
	}

	/// <summary>
	/// The setter stores into rankData and then redraws the car icon, so rankData must already
	/// point at the row's data.
	/// </summary>
	public int carNo 
	{
		get { return rankData.carNo; }
		set 
		{
			rankData.carNo = value;
			SetCarIcon();
		}
	}

	/// <summary>
	/// Present and Versus rows are left as they are. A carNo of -1, or one with no car data, hides
	/// the icon through alpha 0. Otherwise the sprite name is carName + "_" + carClass, e.g. class
	/// 2 gives "&lt;carName&gt;_2".
	/// </summary>
	public void SetCarIcon( )
	{
		if( unitType == eUnitType.Present || unitType == eUnitType.Versus )
		{	return;	}
		
		if( rankData.carNo == -1 )
		{
			sprite[(int)eSprite.CarIcon].alpha = 0.0f;
			return;
		}
		
		CarDynamicData dynamicData =  CarInfoManager.instance.GetCarDataByIndex( rankData.carNo );
		if( dynamicData == null )
		{
			sprite[(int)eSprite.CarIcon].alpha = 0.0f;
			return;
		}
		
		sprite[(int)eSprite.CarIcon].alpha = 1.0f;	
		
		System.Text.StringBuilder spriteName = new System.Text.StringBuilder();
		spriteName.Append( dynamicData.carName );
		spriteName.Append( "_" );
		spriteName.Append( rankData.carClass.ToString() );
		
		//attach Atlas
		if( dynamicData.carIconAtlasName != sprite[(int)eSprite.CarIcon].atlas.name ) 
		{
			UIAtlas atlas = Resources.Load( "UI/"+dynamicData.carIconAtlasName, typeof(UIAtlas) ) as UIAtlas;
			sprite[(int)eSprite.CarIcon].atlas = atlas;
		}
		sprite[(int)eSprite.CarIcon].spriteName = spriteName.ToString( );
	}


	public bool canPresent {
		get { return rankData.canPresent; }
		set { rankData.canPresent = value; }
	}
	
	
	/// <summary>
	/// Own row: the button is always enabled and the sprite only shows whether receiving gifts is
	/// on; pressing it leads to the toggle in OnCanPresent. Other rows: the button is enabled only
	/// when the user accepts gifts, has no message block and has not been sent one yet.
	/// </summary>
	public void SetGift()
	{
		NGUITools.SetActive( giftButton.gameObject, true );
		if( isMe )
		{
			giftButton.isEnabled = true;
			if( rankData.canPresent && !rankData.messagageBlock ) 
			{
				sprite[(int)eSprite.Gift].spriteName = "BTTire6";//준비됨 
			} 
			else 
			{
				sprite[(int)eSprite.Gift].spriteName = "BTTire2";//준비안됨	
			}
		} 
		else 
		{
			//메시지 블록이라면 가망은 없다. 
			if( rankData.canPresent && !rankData.messagageBlock ) 
			{
				if( rankData.sentPresent ) {
					sprite[(int)eSprite.Gift].spriteName = "BTTire1";//이미주었음
					giftButton.isEnabled = false;
				} else {
					sprite[(int)eSprite.Gift].spriteName = "BTTire0";//줄수 있음
					giftButton.isEnabled = true;
				}
			} 
			else 
			{
				sprite[(int)eSprite.Gift].spriteName = "BTTire2";//줄수 없음
				giftButton.isEnabled = false;
			}
		}
	}

	
	// GrandPrix Logo 관련 스프라이트 옵션
	public void SetGrade()
	{
		// Each known grade code shows both grand prix sprites with its own pair of names; "000"
		// hides both. A code outside these four leaves the sprites as they were. With grand prix
		// off, both are hidden.
		if(Glocalization.instance.spec.m_IsEnableGrandPrix)
		{
			if(grandPrixRank != null && grandPrixPercent != null)
			{
				// default
				if(rankData.grade == "000")
				{
					NGUITools.SetActive(grandPrixRank.gameObject, false);
					NGUITools.SetActive(grandPrixPercent.gameObject, false);
				}// rank0
				else if(rankData.grade == "001")
				{
					NGUITools.SetActive(grandPrixRank.gameObject, true);
					NGUITools.SetActive(grandPrixPercent.gameObject, true);
					
					grandPrixRank.spriteName = "PTgrandprix0";
					grandPrixPercent.spriteName = "PTgrandprix00";
				}// rank33
				else if(rankData.grade == "002")
				{
					NGUITools.SetActive(grandPrixRank.gameObject, true);
					NGUITools.SetActive(grandPrixPercent.gameObject, true);
					
					grandPrixRank.spriteName = "PTgrandprix1";
					grandPrixPercent.spriteName = "PTgrandprix11";
				}// rank77
				else if(rankData.grade == "003")
				{
					NGUITools.SetActive(grandPrixRank.gameObject, true);
					NGUITools.SetActive(grandPrixPercent.gameObject, true);
					
					grandPrixRank.spriteName = "PTgrandprix2";
					grandPrixPercent.spriteName = "PTgrandprix22";
				}
			}
		}
		else if(grandPrixRank != null && grandPrixPercent != null)
		{
			NGUITools.SetActive(grandPrixRank.gameObject, false);
			NGUITools.SetActive(grandPrixPercent.gameObject, false);
		}
	}
	
	public void SetPresent()
	{
		// Other users' rows get an always-enabled event-box button, while the own row falls back
		// to the normal gift states.
		NGUITools.SetActive( giftButton.gameObject, true );
		
		if( isMe )
		{
			SetGift();	
		}
		else
		{
			giftButton.isEnabled = true;
			sprite[(int)eSprite.Gift].spriteName = "BTEventBox";
		}
	}

	public void SetPleaseButton( bool flag )
	{
		// The own row is never changed here. For other rows the please and gift buttons are
		// mutually exclusive, and the please button is enabled only when flag is true and a day
		// has passed since the last request to that user.
		if( isMe == false )
		{
			NGUITools.SetActive( pleaseButton.gameObject, flag );
			NGUITools.SetActive( giftButton.gameObject, !flag );

			if ( flag == true && CheckPleasePresentDate() == true ) 
			{
				pleaseButton.isEnabled = true;
			}
			else
			{
				pleaseButton.isEnabled = false;
			}
		}
	}

	public void SetVersusButton( bool flag )
	{
	}

	public void SetGiftButton( bool flag )
	{
		NGUITools.SetActive( giftButton.gameObject, false );
	}

	/// <summary>
	/// Without global ranking, any rank of 3 or less (including 0) shows the trophy "PT" + rank,
	/// e.g. rank 2 gives "PT2", and rank 4 or more hides it. With global ranking, the trophy shows
	/// unless the class is Unknown, and it is named from the class enum name.
	/// </summary>
	public int rankNum {
		get { return _rankNum; }
		set { 
			_rankNum = value; 
			rankSprite.SetNumericSprite( rankNum );	

			if( !Glocalization.instance.spec.enableGlobalRanking )
			{
				if( _rankNum > 3 )
				{	sprite[(int)eSprite.Trophy].enabled = false;}
				else
				{
					string sprite_name = "PT" + _rankNum;
					sprite[(int)eSprite.Trophy].enabled = true;
					sprite[(int)eSprite.Trophy].spriteName = sprite_name;
				}
			}
			else
			{
				sprite[(int)eSprite.Trophy].enabled = (rankData.eGlobalRankClass != GlobalRankingDefine.eClassType.Unknown) ? true : false;

				string sprite_name = "GlobalRanking_Grade_" + rankData.eGlobalRankClass;
				sprite[(int)eSprite.Trophy].spriteName = sprite_name;
				sprite[(int)eSprite.Trophy].MakePixelPerfect( );
				sprite[(int)eSprite.Trophy].transform.localScale *= 1.5f;
			}
		}
	}

	/// <summary>
	/// A zero score hides the car icon and the score sprite and shows a text label instead:
	/// "SleepCar" for dormant users, otherwise "ReadyForDrive". Set calls carNo before score, so a
	/// zero score hides an icon that SetCarIcon had just shown.
	/// </summary>
	public int score {
		get { return rankData.score; }
		set { 
			rankData.score = value;
			//영점이라면
			if( rankData.score == 0 )
			{
				// A zero score also hides the car icon.
				if( sprite[(int)eSprite.CarIcon] ) 
				{
					sprite[(int)eSprite.CarIcon].alpha = 0.0f;	
				}
				noScoreLebel.enabled = true;
				if( rankData.isDormancy ) {
					noScoreLebel.text = Localization.instance.Get( "SleepCar" );
				} else {
					noScoreLebel.text = Localization.instance.Get( "ReadyForDrive" );
				}
				NGUITools.SetActive(scoreSprite.gameObject, false);
			}
			else //일반 점수라면
			{
				NGUITools.SetActive(scoreSprite.gameObject, true);
				scoreSprite.SetNumericSprite( rankData.score );
				noScoreLebel.enabled = false;	
			}
		}
	}

	/** 대결모드 점수 세팅 */
	public int versusScore {
		// The setter does not store the assigned value. It chooses the display from versusData: a
		// zero versusScore shows "No Score", any other value shows versusData.score in the score
		// sprite.
		get { return (int)versusData.versusScore; }
		set {
			//영점이라면
			if(versusData.versusScore == 0)
			{
				noScoreLebel.enabled = true;
				noScoreLebel.text = "No Score";
				NGUITools.SetActive(scoreSprite.gameObject, false);
			}
			else //일반 점수라면
			{
				NGUITools.SetActive(scoreSprite.gameObject, true);

				scoreSprite.SetNumericSprite((int)versusData.score);

				noScoreLebel.enabled = false;	
			}
		}
	}

	public string userName {
		get { return rankData.nickname; }
		set { rankData.nickname = value; nameLabel.text = rankData.nickname.ToString();}
	}
	
	// party 연결
	public string userId {
		get { return rankData.userId; }
		set { rankData.userId = value; }
	}

	// 자랑하기 연결
	public bool boastReject {
		get { return rankData.boastReject; }
		set { rankData.boastReject = value; }
	}
	
	/// <summary>
	/// Only swaps the sprite: a message block shows the impossible image even when boastFlag is
	/// false.
	/// </summary>
	public void SetBoastReject( bool boastFlag )
	{
		if( boastFlag || rankData.messagageBlock ) 
		{
			sprite[(int)eSprite.Gift].spriteName = "boast_impossible";
		} 
		else 
		{
			sprite[(int)eSprite.Gift].spriteName = "boast_possible";
		}
	}
	
	public void EnableCurrentBoast( )
	{
		NGUITools.SetActive( giftButton.gameObject, true );
		// currentBoastReject or a message block disables the button; otherwise it is enabled.
		if( rankData.currentBoastReject || rankData.messagageBlock ) 
		{
			giftButton.isEnabled = false;
		} 
		else 
		{
			giftButton.isEnabled = true;	
		}
	}
	
	void Awake()
	{
		// Runs before any Set, so defMaterial holds the material the picture had in the prefab.
		defMaterial = userPicture.material;
	}
	
	void Start () 
	{
	}
	
	/**
	 * 대결모드 랭킹 리스트 설정
	 * GrandPrixRanking 추가
	 */
	public bool Set( int idx, CRSystem.RankData data, CRSystem.VersusData vData ) {
		// data null이면 오류찍고 리턴
		if(data == null || vData == null)
		{
			UnityEngine.Debug.Log("RankData : "+data+"vData : "+ vData);
			return false;
		}

		// Versus overload: logs and returns false when either argument is null, and leaves the row
		// untouched in that case. It calls the rankNum and userName setters but not carNo or
		// score, so the car icon is hidden directly instead.
		unitType = eUnitType.Versus;
		rankData = data;
		versusData = vData;
		
		_index = idx;
		
		_accountSeq = data.accountSeq;
		
		isMe = data.isMe;
				
		//대결모드
		rankNum = data.rank;
		userName = data.nickname;
		
		userId = data.userId;
		
		//pleaseButton flase
		if (pleaseButton != null)
		{
			NGUITools.SetActive( pleaseButton.gameObject, false );
		}

		if( sprite[(int)eSprite.CarIcon] ) 
		{
			sprite[(int)eSprite.CarIcon].alpha = 0.0f;	
		}
		
		//일반모드
		if(vData.gameMode == "001")
		{
			// Game mode "001" raises the normal-mode icon and any other value raises the hard-mode
			// icon; each icon is only touched when it is assigned.
			if(m_NormalMode)
			{
				m_NormalMode.alpha = 1f;
			}
			
			NGUITools.SetActive(scoreSprite.gameObject, false);
		}
		else //하드모드
		{
			if(m_HardMode)
			{
				m_HardMode.alpha = 1f;
			}
			
			NGUITools.SetActive(scoreSprite.gameObject, false);
		}
		
		NGUITools.SetActive(scoreSprite.gameObject, false);
		
		// Resets the picture for a new user; isLoadedUserPicture false marks that the user's
		// picture still has to be fetched.
		userPicture.enabled = true;
		userPicture.material = defMaterial;
		isLoadedUserPicture = false;

		/** 매치결과에 따른 버튼이미지 */
		UIButtonMessage uiButton;
		// Routes the match button to OnMatchResult through NGUI's UIButtonMessage; the component
		// is used without a null check, so the button must carry it.
		uiButton = versusMatchButton.gameObject.GetComponent<UIButtonMessage>();
		uiButton.functionName = "OnMatchResult";
		
		// "001" blanks the label and shows the in-progress sprite; "002", "003", "004" and "006"
		// set a localized label and a button sprite and hide the in-progress sprite. Any other
		// code leaves the previous label and sprites.
		if(versusData.matchResult == "001") 										
		{//대결준비중 라벨변경 
			matchResultLabel.text = string.Empty;
			versusINGSprite.alpha = 1f;
		}
		else if(versusData.matchResult == "002")
		{
			matchResultLabel.text = Localization.instance.Get("VersusOk");
			matchResultButtonSprite.spriteName = "BTMyCar0";
			versusINGSprite.alpha = 0f;
		}
		else if(versusData.matchResult == "003")
		{
			matchResultLabel.text = Localization.instance.Get("VersusGiveUp");
			matchResultButtonSprite.spriteName = "BTMyCar0_blue";
			versusINGSprite.alpha = 0f;
		}
		else if(versusData.matchResult == "004")
		{
			matchResultLabel.text = Localization.instance.Get("VersusSelfGiveUp");
			matchResultButtonSprite.spriteName = "BTMyCar0_blue";
			versusINGSprite.alpha = 0f;
		}
		else if(versusData.matchResult == "006")
		{
			matchResultLabel.text = Localization.instance.Get("VersusResult");
			matchResultButtonSprite.spriteName = "BTMyCar0_blue";
			versusINGSprite.alpha = 0f;
		}
		
		scoreSprite.SetNumericSprite( rankData.score );
		// 그랑프리관련함수 추가
		SetGrade();
		return true;
	}


	/**
	 * 데이타를 설정하고 이미지를 변경한다.
	 */
	public void Set( CRSystem.RankData data, int idx, int rank, eUnitType type ) {
		// Compares by reference: passing the same object again skips all work, so field changes on
		// that object are not redrawn through Set.
		if( rankData == data ) {
			return;
		}
		
		rankData = data;
		unitType = type;
		
		_index = idx;
		
		_accountSeq = data.accountSeq;
		
		isMe = data.isMe;
				
		rankNum = rank;
		// 년간 랭킹의 경우 rank 갱신 newRank를 계산해서 넣어줌
		rankData.rank = rank;
		userName = data.nickname;
		
		userId = data.userId;
		
		// carNo must come before score: a zero score then hides the icon that the carNo setter
		// just drew.
		carNo = data.carNo;
		score = data.score;
		
		userPicture.enabled = true;
		userPicture.material = defMaterial;
		isLoadedUserPicture = false;
		// The own row takes its receive-gift flag from the global CRSystem value instead of the
		// row data.
		if( isMe )
		{
			canPresent = CRSystem.instance.canPresent;	
		}

		// Both buttons are hidden first; each case below turns on only what its row type needs.
		if( pleaseButton != null ) 
		{
			NGUITools.SetActive( pleaseButton.gameObject, false );
		}

		if( giftButton != null )
		{
			NGUITools.SetActive( giftButton.gameObject, false );
		}

		// Rank and Present rows also draw the challenge button state; PleasePresent shows the
		// please button; Boast reuses the gift button; LastWeekRank ends with both buttons hidden.
		switch( unitType ) 
		{
		case eUnitType.Rank :
			SetGift();
			SetVersusRank ( );
			// 그랑프리관련함수 추가
			SetGrade();
			break;
		case eUnitType.Present:
			SetVersusRank();
			SetPresent();
			SetGrade();
			break;

		case eUnitType.PleasePresent:
			SetPleaseButton( true );
			SetGrade();
			break;

		case eUnitType.Boast:
			EnableCurrentBoast( );
			SetBoastReject( rankData.boastReject );	
			SetGrade();
			break;

		case  eUnitType.Versus:
			SetGrade();
			break;

		case eUnitType.LastWeekRank:
			SetGrade();
			SetPleaseButton ( false );
			SetGiftButton ( false );
			break;
			
		default:
			break;
		}
	}
	
	/** 데이타를 비우고 이미지를 없앤다.*/
	public void SetEmpty() {
		// rankData is kept, so a later Set with the same object returns at its reference check and
		// does not re-enable the picture.
		sprite[(int)eSprite.Gift].enabled = false;
		userPicture.enabled = false;
		isLoadedUserPicture = false;	
	}
	
	private void SendPresentOk() {
		
		// Opens the trophy shop for the row's account.
		ShopTrophy.Create(rankData.accountSeq);
	}

	/// <summary>
	/// Present mode asks to send an event box. Otherwise a message block only informs the user; the
	/// own row asks to toggle receiving, with the text chosen by the current flag; other rows ask
	/// to send a tire only when gifts are accepted and none was sent yet.
	/// </summary>
	private void OnCanPresent() {
		if(presentMode) { //쥬시박스모드
			PopUp.Create(PopUp.eStyle.YesNo, gameObject, "SendPresentOk", string.Empty, "SendPresentMent", rankData.nickname);
		} else {
			// 선물 메시지를 받지 않도록 설정한 유저라면
			if(rankData.messagageBlock == true)
			{
				PopUp.Create(PopUp.eStyle.Done, gameObject, string.Empty, string.Empty, "KakaoMessageBlock");
			}
			else
			{
				if(isMe) {
					if(rankData.canPresent) {
						PopUp.Create(PopUp.eStyle.YesNo, gameObject, "CanNotGiftOk", string.Empty, "Refusal");
					} else {
						PopUp.Create(PopUp.eStyle.YesNo, gameObject, "CanNotGiftOk", string.Empty, "RecvTire");
					}
				} else { //isme 최우선 코딩에서 필터링하기 때문에 비자신만 체크하면 된다.
					if(rankData.canPresent && !rankData.sentPresent) {
						PopUp.Create(PopUp.eStyle.YesNo, gameObject, "SendGiftOk", string.Empty, "SendTire", userName);
					}
				}
			}
		}
	}

	private void OnBoast() 
	{
		// Nothing happens while the social platform instance is null.
		if( Kakao.instance != null ) 
		{
			// 선물 메시지를 거부한 유저 이면
			if( rankData.messagageBlock ) 
			{
				Debug.Log("OnBoast() rankData.messagageBlock is true");
				giftButton.isEnabled = false;
				rankData.currentBoastReject = true;
				return;
			}
			
        	// 자랑하기, 검열로 바꿈
        	Vector3 popupLocalPosition = new Vector3(0.0f, 0.0f, -250.0f);
        	PopUp.Create(popupLocalPosition, PopUp.eStyle.YesNo, gameObject, "OnBoastOk", string.Empty, "SendBoast", rankData.nickname);
		}
	}
	

	// 자랑하기, 검열로 바꿈
	private void OnBoastOk()
	{
		string msg;
		
		// The random boast template is filled with the own nickname as {0} and the own score for
		// the current rank type as {1}.
		msg = ServerNotifyMsgDataBase.instance.GetRandomMessage(ServerNotifyMsgData.eMsgType.Boast);		
		msg = string.Format( msg, SocialPlatformDataBase.instance.userData.nickName, CRSystem.instance.GetMyInfo(CRSystem.instance.currentRankType).score);
		
		SocialPlatformData.SocialPlatformFriendData friendData = SocialPlatformDataBase.instance.friendDataList.GetAppFriendDataForGameServerID(rankData.userId);
		SocialPlatformData.SendMessageData requestData = SocialPlatformFactory.instance.CreateSendMessageData(msg, friendData);
		// The message is sent with a null handle, so no result is awaited; the row is marked
		// rejected right away.
		SocialPlatform.instance.SendMessage(null, requestData);
		
		rankData.currentBoastReject = true;
		giftButton.isEnabled = false;
		SetBoastReject(true);
		CompleteBuyMent.Create(new Vector3(0f, 0f, -50f), new Color(0f, 0f, 0f, 1f), "BoastComplete");
		
	}
	
	
	// 여기서부터 데이터 처리 코딩
	private void SendGiftOk() {
		// Uses the account sequence captured in Set, not rankData.accountSeq.
		StartCoroutine( RequestSendTire(_accountSeq, rankData.isDormancy ) );
	}
	
	IEnumerator RequestSendTire( long accountSeq, bool isDormancy )
	{
		// The loading overlay is released before either branch, so the error popup or the
		// follow-up popups are not covered by it.
		Loading.Create( string.Empty );
		
		ODSendTireCommand command = OANetCommand.MakeInstance<ODSendTireCommand>();
		command.Init( accountSeq, isDormancy );
		
		// Waits for the server command to finish; the result is read before DestroyInstance so it
		// survives the command's release.
		yield return StartCoroutine( ODNetCommandDispatcher.instance.DispatchSync( command ) );
		
		ResponseResult result = command.responseResult;
		command.DestroyInstance();
		
		Loading.ReleaseObject();
		
		if( result.isSuccess == true )
		{
			yield return StartCoroutine( SendTireCompleteServer( ) );
		}
		else
		{
			PopUp.Create( PopUp.eStyle.Done, null, string.Empty, string.Empty, result.errorCode );
		}
	}
	
	IEnumerator SendTireCompleteServer( )
	{
		// 보낸기록 카카오톡 저장
		HTTP_SendGiftTire sendTire = HTTP_Recv.instance.GetRecvData( "HTTP_SendGiftTire" ) as HTTP_SendGiftTire;
		
		CRSystem.instance.UpdateGiftTire( sendTire );

		// The social message is sent only after the user closes the confirmation popup.
		ResponseSyncReciver	popupReciver = ResponseSyncReciver.MakeInstance( );
		PopUp.CreateByHandle(PopUp.eStyle.Done, popupReciver.responseHandle, "AlretTireSendOK", string.Empty, "SentTire", rankData.nickname );
		yield return StartCoroutine(popupReciver.WaitForRecive( ));
		popupReciver.DestroyInstance( );
		
		//선물 보내기는 이 시전에 처리, 검열로 바꿈
		string msg;
		// Dormant users get messages from their own pool; the pool returns a localization key,
		// which is then translated and formatted with the own nickname.
		if( !rankData.isDormancy ) {
			string MsgCode = ServerNotifyMsgDataBase.instance.GetRandomMessage(ServerNotifyMsgData.eMsgType.GiftTire);
			msg = Localization.instance.Get( MsgCode );
		} else {
			string MsgCode = ServerNotifyMsgDataBase.instance.GetRandomMessage(ServerNotifyMsgData.eMsgType.GiftTireToDormancyUser);
			msg = Localization.instance.Get( MsgCode );
		}
		
		string sendMsg = string.Format( msg, SocialPlatformDataBase.instance.userData.nickName );
		SocialPlatformData.SocialPlatformFriendData friendData = SocialPlatformDataBase.instance.friendDataList.GetAppFriendDataForGameServerID(rankData.userId);
		SocialPlatformData.SendMessageData requestData = SocialPlatformFactory.instance.CreateSendMessageData(sendMsg, friendData, SocialPlatformDefines.eSendMessageType.Gift);
		
		ResponseSyncReciver socialSendMsgReciver = ResponseSyncReciver.MakeInstance();
		SocialPlatform.instance.SendMessage(socialSendMsgReciver.responseHandle, requestData);
		yield return StartCoroutine(socialSendMsgReciver.WaitForRecive( ));
		// sentPresent is set and the row redrawn whatever socialSendResult holds.
		ResponseResult socialSendResult = socialSendMsgReciver.result;
		socialSendMsgReciver.DestroyInstance();
		
		rankData.sentPresent = true;
		SetGift();
		
		//팅커벨
		Generic_HTTP_Log.ReceiveTire(rankData.userId);
		
		//선물이벤트
		yield return StartCoroutine( TireSendEventRewardProcess( sendTire ) );
		
		
	}
	
	/// <summary>
	/// 이벤트 보상 처리
	/// </summary>
	IEnumerator TireSendEventRewardProcess( HTTP_SendGiftTire serverData )
	{
		
		// A car reward takes precedence; gold is shown only when no car is given and the gold
		// amount is above zero.
		if( serverData.IsRewardCar() )
		{
			// 차 획득
			CarDynamicData carDynamicData = CarInfoManager.instance.GetCarDataByIndex( EventDataBase.instance.tireGiftDataBase.eventCarID ) as CarDynamicData;
			// An unknown event car logs a warning and skips both the popup and the reward log.
			if ( carDynamicData == null )
			{
				UnityEngine.Debug.LogWarning("Fail invalid TireEventCar ID");
			} else {
				CarInfoManager.UpdateServerData( serverData, carDynamicData );
				
				ResponseSyncReciver	popupReciver = ResponseSyncReciver.MakeInstance( );
				PopUp.CreateByHandle(PopUp.eStyle.Done, popupReciver.responseHandle, string.Empty, string.Empty, "DormancyUserEvent_RewardCar");
				yield return StartCoroutine(popupReciver.WaitForRecive( ));
				popupReciver.DestroyInstance( );
				
				Generic_HTTP_Log.EventSendTireReward( "003", carDynamicData.index, 0, serverData.dormancyScore );
			}
			
		} else if( serverData.dormancyGoldAmt > 0 ) {	
			
			ResponseSyncReciver	popupReciver = ResponseSyncReciver.MakeInstance( );
			PopUp.CreateByHandle(PopUp.eStyle.Done, popupReciver.responseHandle, string.Empty, string.Empty, "DormancyUserEvent_RewardGold");
			yield return StartCoroutine(popupReciver.WaitForRecive( ));
			popupReciver.DestroyInstance( );
			
			Generic_HTTP_Log.EventSendTireReward( "003", -1, (int)serverData.dormancyGoldAmt, serverData.dormancyScore );
		}
	}
	
	private void CanNotGiftOk() {
		// Asks the server for the opposite of the current receive flag; the local flag flips only
		// after success, in GiftAbleCompleteServer.
		StartCoroutine( RequestSetAbleReciveTire( !rankData.canPresent ) );
	}
	
	IEnumerator RequestSetAbleReciveTire(bool isAble) {
		
		Loading.Create( string.Empty );
		
		ODSetAbleReciveTireCommand command = OANetCommand.MakeInstance<ODSetAbleReciveTireCommand>();
		command.Init( isAble );
		
		yield return StartCoroutine( ODNetCommandDispatcher.instance.DispatchSync( command ) );
		
		ResponseResult result = command.responseResult;
		command.DestroyInstance();
		
		Loading.ReleaseObject();
		
		if( result.isSuccess == true )
		{
			GiftAbleCompleteServer( );
		}
		else
		{
			PopUp.Create( PopUp.eStyle.Done, null, string.Empty, string.Empty, result.errorCode );
		}
	}
	
	void GiftAbleCompleteServer( )
	{
		// Flips the row flag and copies it to CRSystem, so the next Set of the own row reads the
		// new value.
		rankData.canPresent = !rankData.canPresent;
		CRSystem.instance.canPresent = rankData.canPresent;
		SetGift();
		
		Generic_HTTP_Log.PresentReceive( rankData.canPresent );
	}
	
	public void SetVersus() {
	}
	
	/** 대결모드 버튼 셋팅 */
	public void SetVersusRank(){
			
		// Own row: always enabled, green when challenges are on, red when off. Other rows: blue
		// and enabled when challengeable and no match is running, disabled while one runs, grey
		// and disabled when not challengeable.
		if( isMe ) {
			//나다!!!
			versusButton.isEnabled = true;
				
			if( rankData.versusAble ) 	//대결신청 가능-초록
			{
				sprite[(int)eSprite.VersusIcon].spriteName = "BTVSMode2";
			} 
			else 		//불가 - 빨강
			{
				sprite[(int)eSprite.VersusIcon].spriteName = "BTVSMode0";
			}
		} 
		else 
		{
			if( rankData.versusAble ) 		//대결신청 가능-파랑
			{
				sprite[(int)eSprite.VersusIcon].spriteName = "BTVSMode1";
				
				if( rankData.versusIng ) {
					versusButton.isEnabled = false;
				} else {
					versusButton.isEnabled = true;
				}
			}
			else 		//대결신청 불가-회색
			{
				sprite[(int)eSprite.VersusIcon].spriteName = "BTVSMode3";
				
				versusButton.isEnabled = false;
			}
		}	
			
			
	}

	void OnBattle() {
		if( isMe ) {
			// The own row switches challenges; CompleteVersusAbleServer flips the row after the server.
			Loading.Create( string.Empty );
			Generic_HTTP.VersusAble( gameObject, HTTP_Recv.instance.WaitForVersusAble, !rankData.versusAble );
		} else {
			// A friend's row sets up a new challenge (match 0); the garage starts the race.
			mainMenu.SettingVersus( rankData.accountSeq, 0 );
		}
	}
	
	/// <summary>
	/// Both callbacks release the loading overlay started in OnBattle; only success flips
	/// versusAble and redraws the button.
	/// </summary>
	void CompleteVersusAbleServer() {
		Loading.ReleaseObject();
		rankData.versusAble = !rankData.versusAble;
		
		SetVersusRank();
	}

	void FailVersusAbleServer() {
		Loading.ReleaseObject();
	}
	
	private void OnVersusCancel() {
		// Only acts during a versus play and when a main menu reference is set.
		if(CRSystem.instance.playMode == CRSystem.ePlayMode.VersusPlay && mainMenu != null ) {
			mainMenu.ClearVersusMode();
			mainMenu.VisibleMenu(CRSystem.eSelectMenu.MainRankRoot);
		}
	}
	
	private void OnMatchResult() {
		
		// "002" hands the opponent, match number and game mode to the main menu; "006" opens the
		// result view; other codes do nothing.
		if(versusData.matchResult == "002")
		{
			//데이터에 매치거리 저장하고
			mainMenu.SettingVersus(versusData.versusAccountSeq, versusData.matchNo, versusData.gameMode);
		}
		else if (versusData.matchResult == "006") 
		{
			// The result view reads the opponent and match from CRSystem, so these must be set
			// before it is created.
			CRSystem.instance.resultAccountSeq = versusData.versusAccountSeq;
			CRSystem.instance.resultMatchNo = versusData.matchNo;
			GameObject prefabs = (GameObject)Instantiate(Resources.Load("UI/Prefabs/VersusMode"));
			
			if(prefabs == null) 
				Debug.Log("OBJ IS NULL@@@@@!!!!!!");
			Debug.Log("Prefabs : "+prefabs);
			
			// The view is parented under the object tagged "Popup".
			GameObject parent = GameObject.FindGameObjectWithTag("Popup");
			
			if(parent == null) 
				Debug.Log("parent is NULL!@@@@@@");
			
			GOStatic.SetParent(prefabs, parent);	
			prefabs.transform.localPosition = new Vector3(0f,0f,-1f);
			
			VersusResult script = prefabs.GetComponent<VersusResult>();
			if(script == null) Debug.Log("VersusReslut is NULL!@@@!!!!!!!!");
			
			Debug.Log("VersusResult : "+script);
			script.Init( VersusResult.eStatus.ViewResult );
			
			// 결과 보기 또는 대결 포기시 매치 정보 삭제
			// 결과보기 팝업 열르면 Row 정보 삭제
			if(rankManager != null)
			{
				long matchNo = versusData.matchNo;
				Debug.Log("MathcNo : "+matchNo);
				
				rankManager.RemoveVersusData(matchNo);
				Debug.Log("Remove VersusData");
			}
			else { Debug.Log("RankManager is null!!");}
		}
	}
	
	/// <summary>
	/// 응원해주세요
	/// </summary>
	private void OnPleasePresent() {
		
		PopUp.Create(PopUp.eStyle.OkCancel, gameObject, "SendPleasePresentOk", string.Empty, "PleaseMessage", rankData.nickname);
	}
	
	private void SendPleasePresentOk() 
	{
		// Stores the current time under "PP_" + userId; CheckPleasePresentDate reads the same key
		// to allow one request per day.
		string key = "PP_" + rankData.userId;
		PlayerPrefs.SetString(key, System.DateTime.Now.ToString( ) );
		pleaseButton.isEnabled = false;
		
		string msg;
		
		msg = ServerNotifyMsgDataBase.instance.GetRandomMessage(ServerNotifyMsgData.eMsgType.PleaseTrophy);		
		msg = string.Format( msg, SocialPlatformDataBase.instance.userData.nickName, SocialPlatformDataBase.instance.userData.nickName);
		
		SocialPlatformData.SocialPlatformFriendData friendData = SocialPlatformDataBase.instance.friendDataList.GetAppFriendDataForGameServerID(rankData.userId);
		SocialPlatformData.SendMessageData requestData = SocialPlatformFactory.instance.CreateSendMessageData(msg, friendData);
		SocialPlatform.instance.SendMessage(null, requestData);
		
		PopUp.Create(PopUp.eStyle.Done, gameObject, string.Empty, string.Empty, "PleaseSendMessageOk");
	}
	
	private bool CheckPleasePresentDate()
	{
		string key = "PP_" + rankData.userId;
		// A missing key returns the "Empty" default, which allows the request.
		string dataString = PlayerPrefs.GetString(key, "Empty");
		
		if (dataString == "Empty" )
		{
			return true;
		}
		
		// Parsing uses the same current culture that DateTime.ToString used when saving. span.Days
		// counts whole days: saved 10:00 and now 09:00 the next day is 23 hours, Days 0, so still
		// blocked.
		System.DateTime savedDate = System.Convert.ToDateTime(dataString);
		System.TimeSpan span = System.DateTime.Now - savedDate;
		
		if ( span.Days > 0 ) {
			return true;
		} else {
			return false;
		}
	}
}
