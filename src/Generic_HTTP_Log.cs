/*
 * Builds game-event log records as JSON with LitJson and posts each one as a URL-encoded form to a
 * log server. Every public static logging method follows the same sequence on the lazily created
 * baseInstance. StartBodyLog opens the outer JSON object and writes the shared identity fields,
 * and the method then writes an I_LogDes property holding its own nested object. EndBodyLog writes
 * the platform fields and closes the outer object, and SendPacket posts the finished string. The
 * number pair given to StartBodyLog marks the kind of record, while the server address and game
 * code are loaded once by Init when the singleton is created.
 */
using UnityEngine;
using System;
using System.Collections;

public class Generic_HTTP_Log : MonoBehaviour 
{
	#region Instance
	
	/// <summary>
	/// The single shared instance that every static logging method reaches through baseInstance. It
	/// stays null until the first access, and it is only assigned in CreateInstance.
	/// </summary>
	protected static Generic_HTTP_Log ms_Inst;
	
	#endregion

	#region Member Variable

	/// <summary>
	/// Holds the game code that Init loads. It is an instance field, so StartBodyLog writes the
	/// value held by the object it is called on, which is always baseInstance in this class.
	/// </summary>
	protected string m_GameCode;
	
	#endregion
	
	/// <summary>
	/// Static, so it is shared by every instance. It stays null until Init runs, and SendPacket
	/// posts to whatever value it holds at that moment.
	/// </summary>
	protected static string logUrl = null;
	
	#region Singleton
	
	/// <summary>
	/// Creates the singleton as a concrete subclass on a fresh GameObject and initialises it before
	/// returning. The constraint lets baseInstance ask for HTTP_Log here, because HTTP_Log must
	/// derive from this class. A second call replaces ms_Inst, while the earlier GameObject stays
	/// alive.
	/// </summary>
	protected static InstanceT CreateInstance<InstanceT>() where InstanceT : Generic_HTTP_Log 
	{
		GameObject go = new GameObject("_HTTP_Log_Object");
		// DontDestroyOnLoad keeps the log object and its loaded settings alive across scene
		// changes, so later log calls reuse it instead of recreating it.
		DontDestroyOnLoad( go );
		ms_Inst = go.AddComponent<InstanceT>();
		// Init is called straight after AddComponent, so logUrl and the game code are set before
		// the instance is handed back and the first record is built.
		ms_Inst.Init();
		
		return ms_Inst as InstanceT;		
	}
	
	/// <summary>
	/// The entry point used by every static logging method. The first access creates and
	/// initialises an HTTP_Log, and later accesses return the cached object.
	/// </summary>
	public static HTTP_Log baseInstance 
	{
		get 
		{
			if( ms_Inst == null ) CreateInstance<HTTP_Log>();
			// The result is cast with 'as', so it would be null if ms_Inst had been created as a
			// subclass other than HTTP_Log.
			return ms_Inst as HTTP_Log;
		}
	}
	#endregion
	
	#region Properties
	protected string gameCode
	{
		get
		{
			return m_GameCode;
		}
		set
		{
			m_GameCode = value;
		}
	}
	
	/// <summary>
	/// Not cached: each read goes back to SocialPlatformDataBase. A record therefore carries
	/// whichever user ID is current when it is written.
	/// </summary>
	protected string userId
	{
		get
		{
			return SocialPlatformDataBase.instance.userData.gameServerUserID;
		}
	}
	#endregion

	/// <summary>
	/// Virtual so subclasses can extend setup. An override that skips this base call leaves logUrl
	/// null and the game code unset, and both values are needed by every send.
	/// </summary>
	public virtual void Init()
	{
		// Both values come from the same server settings object. The address goes into the static
		// field, and the code goes through the gameCode property onto this instance.
		logUrl = Glocalization.instance.server.logServerIP;
		gameCode = Glocalization.instance.server.logGameCode;
	}
	
	/// <summary>
	/// Posts one finished JSON record as the body field of a form. The destination and gamecode
	/// fields go with every post, alongside the record itself.
	/// </summary>
	void SendPacket( string data )
	{
		WWWForm header = new WWWForm();
		
		// The headers table is read from the form and given an explicit URL-encoded Content-Type,
		// which matches the field-based body built below.
		Hashtable headers = header.headers;
		headers["Content-Type"] = "application/x-www-form-urlencoded";
		
		header.AddField( "destination", "fenreto.mobile.gameLog"); //전달 방식 (값은 변경 불가)
		header.AddField( "gamecode", gameCode ); //게임 코드(값은 변경 불가)
		// The whole JSON string from the writer goes into this one form field. The server receives
		// the record as form-encoded text, not as a raw JSON body.
		header.AddField( "body", data );
		
		// Constructing WWW with a form starts a POST right away. The object is not kept or yielded
		// on, so the caller does not wait for the request and never sees its result.
		WWW www = new WWW( logUrl, header );
	}
	
	/// <summary>
	/// Writes the opening half of every record: it starts the outer JSON object and writes the
	/// shared fields. The object is left open on purpose, so the caller can add I_LogDes before
	/// EndBodyLog closes it. Calling EndBodyLog without this first would produce unbalanced JSON.
	/// </summary>
	protected virtual void StartBodyLog( LitJson.JsonWriter writer, int logID, int LogDetailID )
	{
		writer.WriteObjectStart();
		
		writer.WritePropertyName("I_GameCode");
		writer.Write( gameCode );
		
		writer.WritePropertyName("I_LogId");
		writer.Write( logID );
		
		writer.WritePropertyName("I_LogDetailId");
		writer.Write(LogDetailID);
		
		writer.WritePropertyName("I_ChannelUserId");
		// The user ID is read through baseInstance, not this instance, so it always comes from the
		// singleton's live user data.
		writer.Write( baseInstance.userId );
		
		writer.WritePropertyName("I_PCSeq");
		// The account sequence is taken from HTTP at write time. If it has not been set yet, the
		// record carries whatever value that property holds.
		writer.Write( HTTP.instance.accountSeq );
		
	}
	
	/// <summary>
	/// Writes the closing half of every record and ends the outer object that StartBodyLog opened.
	/// It must come after the caller has closed its own I_LogDes object, or the nesting breaks.
	/// </summary>
	protected virtual void EndBodyLog( LitJson.JsonWriter writer )
	{
		writer.WritePropertyName("I_ConnectIP");
		// I_ConnectIP is written as the constant 0 in every record, not as a real address.
		writer.Write(0);
		
		writer.WritePropertyName("I_Position");
		
		// The position code is chosen by the runtime type of the OS platform object. Only the iOS
		// platform type gets "002", and every other platform type falls through to "001".
		if( OSPlatform.instance is OSPlatform_IOS ) writer.Write( "002" ); //어플스토어
		else writer.Write( "001" ); //구글플레이
		
		writer.WriteObjectEnd();
	}
	
	/// <summary>
	/// Logs a login with the current gold, tire and trophy counts, using log IDs 1/1. The timestamp
	/// is built from the local clock, not the server clock.
	/// </summary>
	public static	void LogIn( long	gold, long tireCount, long trophy )
	{
		DateTime	timeNow;
		
		timeNow = new DateTime();
		timeNow = DateTime.Now;
		
		// This gives a 14-digit local timestamp in year, month, day, hour, minute, second order.
		// The round trip through ToString and Convert.ToDateTime uses the current culture's format
		// and drops any fraction of a second, which this format would leave out anyway.
		string focusStr = String.Format("{0:yyyyMMddHHmmss}", Convert.ToDateTime(timeNow.ToString()) );
		
		LitJson.JsonWriter writer = new LitJson.JsonWriter();
		
		// This call order is required for every record: StartBodyLog, then I_LogDes with its
		// nested object, then EndBodyLog, and only then SendPacket.
		baseInstance.StartBodyLog( writer, 1, 1 );
		
		writer.WritePropertyName("I_LogDes");
		
		// I_LogDes holds a nested object, so it needs its own WriteObjectStart and WriteObjectEnd
		// inside the outer object.
		writer.WriteObjectStart();
		
		writer.WritePropertyName("LoginDateTime");
		writer.Write( focusStr );
		
		writer.WritePropertyName("Gold");
		writer.Write( gold );
		
		writer.WritePropertyName("Tire");
		writer.Write( tireCount );
		
		writer.WritePropertyName("Trophy");
		writer.Write( trophy );
		
		writer.WriteObjectEnd();
		
		baseInstance.EndBodyLog( writer );
		
		// ToString on the writer returns the JSON text built so far. This call comes after
		// EndBodyLog so the outer object is complete when it is posted.
		baseInstance.SendPacket( writer.ToString() );

	}
	
	/// <summary>
	/// Mirrors LogIn field for field, but uses detail ID 2 and names the timestamp LogoutDateTime.
	/// </summary>
	public static	void LogOut( long	gold, long tireCount, long trophy )
	{
		DateTime	timeNow;
		
		timeNow = new DateTime();
		timeNow = DateTime.Now;
		
		string focusStr = String.Format("{0:yyyyMMddHHmmss}", Convert.ToDateTime(timeNow.ToString()) );
		
		LitJson.JsonWriter writer = new LitJson.JsonWriter();
		
		baseInstance.StartBodyLog( writer, 1, 2 );
		
		writer.WritePropertyName("I_LogDes");
		
		writer.WriteObjectStart();
		
		writer.WritePropertyName("LogoutDateTime");
		writer.Write( focusStr );
		
		writer.WritePropertyName("Gold");
		writer.Write( gold );
		
		writer.WritePropertyName("Tire");
		writer.Write( tireCount );
		
		writer.WritePropertyName("Trophy");
		writer.Write( trophy );
		
		writer.WriteObjectEnd();
		
		baseInstance.EndBodyLog( writer );
		
		baseInstance.SendPacket( writer.ToString() );
		
	}
	
	/// <summary>
	/// Logs a single boolean under IDs 1/4. LitJson writes it as a JSON true or false, unlike Retry
	/// and EquipFlag further down, which are written as "Y" or "N" strings.
	/// </summary>
	public static	void		PresentReceive( bool	receiveFlag )
	{
		LitJson.JsonWriter writer = new LitJson.JsonWriter();
		
		baseInstance.StartBodyLog( writer, 1, 4 );
		writer.WritePropertyName("I_LogDes");
		
		writer.WriteObjectStart();
		
		writer.WritePropertyName("ReceiveFlag");
		writer.Write( receiveFlag );
		
		writer.WriteObjectEnd();
		
		baseInstance.EndBodyLog( writer );
		
		baseInstance.SendPacket( writer.ToString() );
		
	}

	/// <summary>
	/// Logs a car bought through a chance draw, under IDs 5/6. The class value is passed through as
	/// a string.
	/// </summary>
	public static	void		CarChanceBuy( long carNo, string classIvalue, long useTrophy, long remainTrophy )
	{

		LitJson.JsonWriter writer = new LitJson.JsonWriter();
		
		baseInstance.StartBodyLog( writer, 5, 6 );
		writer.WritePropertyName("I_LogDes");
		
		writer.WriteObjectStart();
		
		writer.WritePropertyName("CarNo");
		// The car number is shifted up by one before logging, so an index of 0 is written as 1.
		// Most car and driver numbers in this class are shifted the same way.
		writer.Write( carNo+1 );
		
		writer.WritePropertyName("ClassIvalue");
		writer.Write( classIvalue );
		
		writer.WritePropertyName("UseTrophy");
		writer.Write( useTrophy );

		writer.WritePropertyName("RemainTrophy");
		writer.Write( remainTrophy );
		

		writer.WriteObjectEnd();
		
		baseInstance.EndBodyLog( writer );
		
		baseInstance.SendPacket( writer.ToString() );
		
	}
	
	/// <summary>
	/// Logs an event currency grant under IDs 13/2. EventGlobalRankRulletReward,
	/// EventGlobalRankLastWeekReward and EventSendTireReward share this pair, and the EventCD field
	/// together with the set of keys tells the records apart.
	/// </summary>
	public static	void	EventMoneyGive( string eventCD, long trophy, long goldAmt, long tireCnt )
	{
		LitJson.JsonWriter writer = new LitJson.JsonWriter();
		
		baseInstance.StartBodyLog( writer, 13, 2 );
		writer.WritePropertyName("I_LogDes");
		
		writer.WriteObjectStart();
		
		writer.WritePropertyName("EventCD");
		writer.Write( eventCD );
		
		writer.WritePropertyName("Trohpy");
		writer.Write( trophy );
		
		writer.WritePropertyName("Gold");
		writer.Write( goldAmt );
		
		writer.WritePropertyName("Tire");
		writer.Write( tireCnt );
		
		writer.WriteObjectEnd();
		
		baseInstance.EndBodyLog( writer );
		
		baseInstance.SendPacket( writer.ToString() );
	}
	
	/// <summary>
	/// Logs a roulette reward under the shared event IDs 13/2. It writes the full wide field set
	/// and fills the fields that do not apply with 0, so the record has the same shape as the
	/// last-week reward record.
	/// </summary>
	public static	void	EventGlobalRankRulletReward( string eventCD, int usePoint, int productNo, int	getGold, int getTrophy )
	{
		LitJson.JsonWriter writer = new LitJson.JsonWriter();
		
		baseInstance.StartBodyLog( writer, 13, 2 );
		writer.WritePropertyName("I_LogDes");
		
		writer.WriteObjectStart();
		
		writer.WritePropertyName("EventCD");
		writer.Write( eventCD );
		
		writer.WritePropertyName("Trohpy");
		writer.Write( getTrophy );
		
		writer.WritePropertyName("Gold");
		writer.Write( getGold );
		
		writer.WritePropertyName("Tire");
		writer.Write( 0 );
		
		writer.WritePropertyName("CarNo");
		writer.Write( 0 );
		
		writer.WritePropertyName("TotalPresentScore");
		writer.Write( 0 );
		
		writer.WritePropertyName("PreClass");
		writer.Write( 0 );
		
		writer.WritePropertyName("AfterClass");
		writer.Write( 0 );
		
		writer.WritePropertyName("Point");
		writer.Write( 0 );
		
		// Only UsePoint and ProductNo at the end are specific to this method. Tire, CarNo,
		// TotalPresentScore and the class and point fields above are fixed zeros.
		writer.WritePropertyName("UsePoint");
		writer.Write( usePoint );
		
		writer.WritePropertyName("ProductNo");
		writer.Write( productNo );
		
		writer.WriteObjectEnd();
		
		baseInstance.EndBodyLog( writer );
		
		baseInstance.SendPacket( writer.ToString() );
	}
	
	
	/// <summary>
	/// The counterpart of the roulette record, using the same keys in the same order up to Point.
	/// Here the currency and car fields are zero and the class change and points carry the data,
	/// and no UsePoint or ProductNo is written.
	/// </summary>
	public static	void	EventGlobalRankLastWeekReward( string eventCD, int prevClass, int afterClass, int point )
	{
		LitJson.JsonWriter writer = new LitJson.JsonWriter();
		
		baseInstance.StartBodyLog( writer, 13, 2 );
		writer.WritePropertyName("I_LogDes");
		
		writer.WriteObjectStart();
		
		writer.WritePropertyName("EventCD");
		writer.Write( eventCD );
		
		writer.WritePropertyName("Trohpy");
		writer.Write( 0 );
		
		writer.WritePropertyName("Gold");
		writer.Write( 0 );
		
		writer.WritePropertyName("Tire");
		writer.Write( 0 );
		
		writer.WritePropertyName("CarNo");
		writer.Write( 0 );
		
		writer.WritePropertyName("TotalPresentScore");
		writer.Write( 0 );
		
		writer.WritePropertyName("PreClass");
		writer.Write( prevClass );
		
		writer.WritePropertyName("AfterClass");
		writer.Write( afterClass );
		
		writer.WritePropertyName("Point");
		writer.Write( point );
		
		writer.WriteObjectEnd();
		
		baseInstance.EndBodyLog( writer );
		
		baseInstance.SendPacket( writer.ToString() );
	}
	
	
	/// <summary>
	/// Logs an account withdrawal with a balance snapshot under IDs 1/6. It builds its timestamp
	/// the same way LogIn does, giving the same 14-digit local format.
	/// </summary>
	public static	void	WithDrawal( long	gold, long tire, long trophy )
	{
		DateTime	timeNow;
		
		timeNow = new DateTime();
		timeNow = DateTime.Now;
		
		string focusStr = String.Format("{0:yyyyMMddHHmmss}", Convert.ToDateTime(timeNow.ToString()) );
		
		LitJson.JsonWriter writer = new LitJson.JsonWriter();
		
		baseInstance.StartBodyLog( writer, 1, 6 );
		writer.WritePropertyName("I_LogDes");
		
		writer.WriteObjectStart();
		
		writer.WritePropertyName("WithdrawalDateTime");
		writer.Write( focusStr );
		
		writer.WritePropertyName("Gold");
		writer.Write( gold );
		
		writer.WritePropertyName("Tire");
		writer.Write( tire );
		
		writer.WritePropertyName("Trophy");
		writer.Write( trophy );
		
		writer.WriteObjectEnd();
		
		baseInstance.EndBodyLog( writer );
		
		baseInstance.SendPacket( writer.ToString() );
		
	}

	/// <summary>
	/// Logs a trophy purchase under IDs 2/1. The amount paid arrives as a string and is written as
	/// a JSON string, while the trophy counts are written as numbers.
	/// </summary>
	public static	void	TrophyCharge( string chargeType, string payAmount, long trophy, long	remainTrophy )
	{
		LitJson.JsonWriter writer = new LitJson.JsonWriter();
		
		baseInstance.StartBodyLog( writer, 2, 1 );
		writer.WritePropertyName("I_LogDes");
		
		writer.WriteObjectStart();
		
		writer.WritePropertyName("ChargeType");
		writer.Write( chargeType );
		
		writer.WritePropertyName("PayAmount");
		writer.Write( payAmount );
		
		writer.WritePropertyName("Trophy");
		writer.Write( trophy );
		
		writer.WritePropertyName("RemainTrophy");
		writer.Write( remainTrophy );
		
		writer.WriteObjectEnd();
		
		baseInstance.EndBodyLog( writer );
		
		baseInstance.SendPacket( writer.ToString() );
		
	}
	
	/// <summary>
	/// Logs a friend invite under IDs 3/1. The userId parameter shadows the userId property, so the
	/// invited user's ID goes into the nested object and the sender's own ID still comes from
	/// StartBodyLog.
	/// </summary>
	public static	void	InviteFriend( string userId )
	{
		LitJson.JsonWriter writer = new LitJson.JsonWriter();
		
		baseInstance.StartBodyLog( writer, 3, 1 );
		writer.WritePropertyName("I_LogDes");
		
		writer.WriteObjectStart();
		
		writer.WritePropertyName("InviteChannelUserID");
		writer.Write( userId  );
		
		writer.WriteObjectEnd();
		
		baseInstance.EndBodyLog( writer );
		
		baseInstance.SendPacket( writer.ToString() );
		
	}
	
	/// <summary>
	/// Logs a tire received from another user under IDs 4/1, with the other user's ID in the nested
	/// object.
	/// </summary>
	public static	void	ReceiveTire( string userId )
	{
		
		LitJson.JsonWriter writer = new LitJson.JsonWriter();
		
		baseInstance.StartBodyLog( writer, 4, 1 );
		writer.WritePropertyName("I_LogDes");
		
		writer.WriteObjectStart();
		
		writer.WritePropertyName("ReceiveChannelUserID");
		writer.Write( userId  );
		
		writer.WriteObjectEnd();
		
		baseInstance.EndBodyLog( writer );
		
		baseInstance.SendPacket( writer.ToString() );
	}
	
	/// <summary>
	/// Logs a tire purchase under IDs 4/2. It records both the trophies spent and the balances of
	/// trophies and tires left after the charge, as the caller passes them.
	/// </summary>
	public static	void	TireCharge( string chargeTypeName, long tireCount, long	useTrophy,  long remainTrophy, long remainTire )
	{
		
		LitJson.JsonWriter writer = new LitJson.JsonWriter();
		
		baseInstance.StartBodyLog( writer, 4, 2 );
		writer.WritePropertyName("I_LogDes");
		
		writer.WriteObjectStart();
		
		writer.WritePropertyName("TireChargeType");
		writer.Write( chargeTypeName );
		
		writer.WritePropertyName("ChargeTire");
		writer.Write( tireCount  );
		
		writer.WritePropertyName("UseTrophy");
		writer.Write( useTrophy );
		
		writer.WritePropertyName("RemainTrophy");
		writer.Write( remainTrophy );
		
		writer.WritePropertyName("RemainTire");
		writer.Write( remainTire );
		
		writer.WriteObjectEnd();
		
		baseInstance.EndBodyLog( writer );
		
		baseInstance.SendPacket( writer.ToString() );
		
	}
	
	
	/// <summary>
	/// Logs a car bought with gold under IDs 5/1. The car number goes out with the usual +1 shift.
	/// </summary>
	public static	void	BuyCar( long carNo, long useGold, long remainGold )
	{
		LitJson.JsonWriter writer = new LitJson.JsonWriter();
		
		baseInstance.StartBodyLog( writer, 5, 1 );
		writer.WritePropertyName("I_LogDes");
		
		writer.WriteObjectStart();
		
		writer.WritePropertyName("CarNo");
		writer.Write( carNo + 1);
		
		writer.WritePropertyName("UseGold");
		writer.Write( useGold );
		
		writer.WritePropertyName("RemainGold");
		writer.Write( remainGold );
		
		writer.WriteObjectEnd();
		
		baseInstance.EndBodyLog( writer );
		
		baseInstance.SendPacket( writer.ToString() );
		
	}
	
	
	/// <summary>
	/// Logs a car class upgrade under IDs 5/2. The class goes under the same ClassIvalue key that
	/// CarChanceBuy uses.
	/// </summary>
	public static	void		UpgradeCar( long carNo, string carClass, long	useGold, long remainGold )
	{
		LitJson.JsonWriter writer = new LitJson.JsonWriter();
		
		baseInstance.StartBodyLog( writer, 5, 2 );
		writer.WritePropertyName("I_LogDes");
		
		writer.WriteObjectStart();
		
		writer.WritePropertyName("CarNo");
		writer.Write( carNo + 1 );
		
		writer.WritePropertyName("ClassIvalue");
		writer.Write( carClass );
		
		writer.WritePropertyName("UseGold");
		writer.Write( useGold );
		
		writer.WritePropertyName("RemainGold");
		writer.Write( remainGold );
		
		writer.WriteObjectEnd();
		
		baseInstance.EndBodyLog( writer );
		
		baseInstance.SendPacket( writer.ToString() );
	}
	
	
	/// <summary>
	/// Logs a car trade under IDs 5/7. Both the traded car and the received car are shifted by one,
	/// so indices 2 and 5 are logged as 3 and 6. The three tuning levels are written unchanged.
	/// </summary>
	public static	void		TradeBuyCar( long carNo, string carClass, int accelLevel, int speedLevel, int oilLevel, long	buycarNo, long useTrophy, long remainTrophy )
	{
		LitJson.JsonWriter writer = new LitJson.JsonWriter();
		
		baseInstance.StartBodyLog( writer, 5, 7 );
		writer.WritePropertyName("I_LogDes");
		
		writer.WriteObjectStart();
		
		writer.WritePropertyName("CarNo");
		writer.Write( carNo + 1 );
		
		writer.WritePropertyName("ClassIvalue");
		writer.Write( carClass );
		
		writer.WritePropertyName("AccelLevelIValue");
		writer.Write( accelLevel );
		
		writer.WritePropertyName("SpeedLevelIValue");
		writer.Write( speedLevel );
		
		writer.WritePropertyName("FuelCostLevelIValue");
		writer.Write( oilLevel );
		
		writer.WritePropertyName("BuyCarNo");
		writer.Write( buycarNo + 1 );
		
		writer.WritePropertyName("UseTrophy");
		writer.Write( useTrophy );
		
		writer.WritePropertyName("RemainTrophy");
		writer.Write( remainTrophy );
		
		writer.WriteObjectEnd();
		
		baseInstance.EndBodyLog( writer );
		
		baseInstance.SendPacket( writer.ToString() );
	}
	
	
	/// <summary>
	/// Logs a car unlocked by a mission under IDs 5/3. The mission number is written as given, and
	/// only the car number gets the +1 shift.
	/// </summary>
	public static	void	UnlockBuyCar( int missionNo, long carNo, long useTrophy, long remainTrophy )
	{
		LitJson.JsonWriter writer = new LitJson.JsonWriter();
		
		baseInstance.StartBodyLog( writer, 5, 3 );
		writer.WritePropertyName("I_LogDes");
		
		writer.WriteObjectStart();
		
		writer.WritePropertyName("MissionNo");
		writer.Write( missionNo );
		
		writer.WritePropertyName("CarNo");
		writer.Write( carNo+ 1 );
		
		writer.WritePropertyName("UseTrophy");
		writer.Write( useTrophy );
		
		writer.WritePropertyName("RemainTrophy");
		writer.Write( remainTrophy );
		
		writer.WriteObjectEnd();
		
		baseInstance.EndBodyLog( writer );
		
		baseInstance.SendPacket( writer.ToString() );
	}
	
	/// <summary>
	/// Logs the start of a race under IDs 6/1. The item list and race mode come as preformatted
	/// strings and are written as given.
	/// </summary>
	public static	void	RacingStart( long driverNo, long carNo, long	remainGold, long remainTire, string itemList, string raceMode )
	{
		LitJson.JsonWriter writer = new LitJson.JsonWriter();
		
		baseInstance.StartBodyLog( writer, 6, 1 );
		writer.WritePropertyName("I_LogDes");
		
		writer.WriteObjectStart();
		
		writer.WritePropertyName("Driver");
		// The driver number gets the same +1 shift as the car number.
		writer.Write( driverNo + 1 );
		
		writer.WritePropertyName("Car");
		writer.Write( carNo + 1 );
		
		writer.WritePropertyName("RemainGold");
		writer.Write( remainGold );
		
		writer.WritePropertyName("RemainTire");
		writer.Write( remainTire );
		
		writer.WritePropertyName("ItemUseList");
		writer.Write( itemList );
		
		writer.WritePropertyName("RaceMode");
		writer.Write( raceMode );
		
		writer.WriteObjectEnd();
		
		baseInstance.EndBodyLog( writer );
		
		baseInstance.SendPacket( writer.ToString() );
	}

	/// <summary>
	/// The full race-end record under IDs 6/2, including MatchSR and MatchSeq. A call with 19 or 20
	/// arguments binds here, and rivalSuccCnt defaults to 0 when left out.
	/// </summary>
	public static	void	RacingEnd( long driverNo, long carNo, long gold, long distance, long maxSpeed, string racingTime, long remainGold, long maxCombo, long destroyCarCnt, long point, string itemUseList, string classIvalue, string match, long matchChannelUserId, string matchSR, long matchSeq, string gamePlayType, string raceMode, long jewelryCombo, long rivalSuccCnt = 0 )
	{
		LitJson.JsonWriter writer = new LitJson.JsonWriter();
		
		baseInstance.StartBodyLog( writer, 6, 2 );
		writer.WritePropertyName("I_LogDes");
		
		writer.WriteObjectStart();
		
		writer.WritePropertyName("Driver");
		writer.Write( driverNo + 1);
		
		writer.WritePropertyName("Car");
		writer.Write( carNo + 1);
		
		writer.WritePropertyName("Gold");
		writer.Write( gold );
		
		writer.WritePropertyName("Distance");
		writer.Write( distance );
		
		writer.WritePropertyName("MaxSpeed");
		writer.Write( maxSpeed );
		
		writer.WritePropertyName("RacingTime");
		writer.Write( racingTime );
		
		writer.WritePropertyName("RemainGold");
		writer.Write( remainGold );
		
		writer.WritePropertyName("MaxCombo");
		writer.Write( maxCombo );
		
		writer.WritePropertyName("DestoryCarCnt");
		writer.Write( destroyCarCnt );
		
		writer.WritePropertyName("Point");
		writer.Write( point );
		
		writer.WritePropertyName("ItemUseList");
		writer.Write( itemUseList );
		
		writer.WritePropertyName("ClassIvalue");
		writer.Write( classIvalue );
		
		writer.WritePropertyName("Match");
		writer.Write( match );
		
		writer.WritePropertyName("MatchChannelUserId");
		writer.Write( matchChannelUserId );
		
		writer.WritePropertyName("MatchSR");
		writer.Write( matchSR );
		
		writer.WritePropertyName("MatchSeq");
		writer.Write( matchSeq );
		
		writer.WritePropertyName("GamePlayType");
		writer.Write(gamePlayType); 
		
		writer.WritePropertyName("RaceMode");
		writer.Write(raceMode); 
		
		writer.WritePropertyName("JewelryCombo");
		writer.Write( jewelryCombo );
		
		writer.WritePropertyName("RivalSuccCnt");
		// This key is the last field of the nested object, after the match, mode and combo fields.
		writer.Write( rivalSuccCnt );
		
		writer.WriteObjectEnd();
		
		baseInstance.EndBodyLog( writer );
		
		baseInstance.SendPacket( writer.ToString() );
	}
	
	/// <summary>
	/// The shorter race-end overload, without MatchSR and MatchSeq, under the same IDs 6/2. It has
	/// 18 parameters and rivalSuccCnt is required, so an 18-argument call binds here and not to the
	/// 20-parameter overload.
	/// </summary>
	public static	void	RacingEnd( long driverNo, long carNo, long gold, long distance, long maxSpeed, string racingTime, long remainGold, long maxCombo, long destroyCarCnt, long point, string itemUseList, string classIvalue, string match, long matchChannelUserId, string gamePlayType, string raceMode, long jewelryCombo, long rivalSuccCnt )
	{
		LitJson.JsonWriter writer = new LitJson.JsonWriter();
		
		baseInstance.StartBodyLog( writer, 6, 2 );
		writer.WritePropertyName("I_LogDes");
		
		writer.WriteObjectStart();
		
		writer.WritePropertyName("Driver");
		writer.Write( driverNo + 1);
		
		writer.WritePropertyName("Car");
		writer.Write( carNo + 1);
		
		writer.WritePropertyName("Gold");
		writer.Write( gold );
		
		writer.WritePropertyName("Distance");
		writer.Write( distance );
		
		writer.WritePropertyName("MaxSpeed");
		writer.Write( maxSpeed );
		
		writer.WritePropertyName("RacingTime");
		writer.Write( racingTime );
		
		writer.WritePropertyName("RemainGold");
		writer.Write( remainGold );
		
		writer.WritePropertyName("MaxCombo");
		writer.Write( maxCombo );
		
		writer.WritePropertyName("DestoryCarCnt");
		writer.Write( destroyCarCnt );
		
		writer.WritePropertyName("Point");
		writer.Write( point );
		
		writer.WritePropertyName("ItemUseList");
		writer.Write( itemUseList );
		
		writer.WritePropertyName("ClassIvalue");
		writer.Write( classIvalue );

		writer.WritePropertyName("Match");
		writer.Write( match );
		
		writer.WritePropertyName("MatchChannelUserId");
		writer.Write( matchChannelUserId );
		
		writer.WritePropertyName("GamePlayType");
		writer.Write(gamePlayType); 
		
		writer.WritePropertyName("RaceMode");
		writer.Write(raceMode); 
		
		writer.WritePropertyName("JewelryCombo");
		writer.Write( jewelryCombo );
		
		writer.WritePropertyName("RivalSuccCnt");
		writer.Write( rivalSuccCnt );
		
		writer.WriteObjectEnd();
		
		baseInstance.EndBodyLog( writer );
		
		baseInstance.SendPacket( writer.ToString() );
	}
	
	/// <summary>
	/// Logs an item swap bought with gold under IDs 7/4. The previous and new item codes are
	/// written unchanged.
	/// </summary>
	public static	void		ItemRebuy( int preItem, int afterItem, long useGold, long remainGold )
	{
		LitJson.JsonWriter writer = new LitJson.JsonWriter();
		
		baseInstance.StartBodyLog( writer, 7, 4 );
		writer.WritePropertyName("I_LogDes");
		
		writer.WriteObjectStart();
		
		writer.WritePropertyName("PreItem");
		writer.Write( preItem );
		
		writer.WritePropertyName("AfterItem");
		writer.Write( afterItem );
		
		writer.WritePropertyName("UseGold");
		writer.Write( useGold );
		
		writer.WritePropertyName("RemainGold");
		writer.Write( remainGold );
		
		writer.WriteObjectEnd();
		baseInstance.EndBodyLog( writer );
		
		baseInstance.SendPacket( writer.ToString() );
		
	}
	
	
	/// <summary>
	/// Logs gold won in a match under IDs 9/3. The opponent's channel ID is a string here, whereas
	/// the RacingEnd overloads take it as a long.
	/// </summary>
	public static	void		MatchWinGold( string rewardRate, long gold, string matchChannelUserId, long matchSeq )
	{
		LitJson.JsonWriter writer = new LitJson.JsonWriter();
		
		// WeekRankReward also writes IDs 9/3, so the two records are told apart only by their
		// nested keys: RewardRate and MatchSeq here, Week and Rank there.
		baseInstance.StartBodyLog( writer, 9, 3 );
		writer.WritePropertyName("I_LogDes");
		
		writer.WriteObjectStart();
		
		writer.WritePropertyName("RewardRate");
		writer.Write( rewardRate );
		
		writer.WritePropertyName("Gold");
		writer.Write( gold );
		
		writer.WritePropertyName("MatchChannelUserId");
		writer.Write( matchChannelUserId );

		writer.WritePropertyName("MatchSeq");
		writer.Write( matchSeq );
		
		writer.WriteObjectEnd();
		
		baseInstance.EndBodyLog( writer );
		
		baseInstance.SendPacket( writer.ToString() );
	}
	
	/// <summary>
	/// Logs gold lost in a match under IDs 9/4. It uses the same keys as MatchWinGold, without
	/// RewardRate.
	/// </summary>
	public static	void		MatchLoseGold( long gold, string matchChannelUserId, long matchSeq )
	{
		LitJson.JsonWriter writer = new LitJson.JsonWriter();
		
		baseInstance.StartBodyLog( writer, 9, 4 );
		writer.WritePropertyName("I_LogDes");
		
		writer.WriteObjectStart();
		
		writer.WritePropertyName("Gold");
		writer.Write( gold );
		
		writer.WritePropertyName("MatchChannelUserId");
		writer.Write( matchChannelUserId );

		writer.WritePropertyName("MatchSeq");
		writer.Write( matchSeq );
		
		writer.WriteObjectEnd();
		
		baseInstance.EndBodyLog( writer );
		
		baseInstance.SendPacket( writer.ToString() );
	}
	
	/// <summary>
	/// Logs a grand prize race under IDs 11/1. The field set is close to RacingEnd's, but it adds
	/// Trophy and has no RaceMode, JewelryCombo or RivalSuccCnt.
	/// </summary>
	public static	void	GrandPrize( long driverNum, long carNum, long gold , long distance, long maxSpeed, string racingTime, long remainGold, long maxCombo, long destroyCarCnt, long point, string itemUseList, string classIvalue, string match, long matchChannelUserId, string matchSR, long matchSeq, string gamePlayType, long trophyCnt )
	{
		LitJson.JsonWriter writer = new LitJson.JsonWriter();
		
		baseInstance.StartBodyLog( writer, 11, 1 );
		writer.WritePropertyName("I_LogDes");
		
		writer.WriteObjectStart();
		
		// Driver and Car are written unchanged here, without the +1 shift that the RacingEnd
		// methods apply.
		writer.WritePropertyName("Driver");
		writer.Write(driverNum);
		
		writer.WritePropertyName("Car");
		writer.Write( carNum);
		
		writer.WritePropertyName("Gold");
		writer.Write( gold );
		
		writer.WritePropertyName("Distance");
		writer.Write( distance );
		
		writer.WritePropertyName("MaxSpeed");
		writer.Write( maxSpeed );
		
		writer.WritePropertyName("RacingTime");
		writer.Write( racingTime );
		
		writer.WritePropertyName("RemainGold");
		writer.Write( remainGold );
		
		writer.WritePropertyName("MaxCombo");
		writer.Write( maxCombo );
		
		writer.WritePropertyName("DestroyCarCnt");
		writer.Write( destroyCarCnt );
		
		writer.WritePropertyName("Point");
		writer.Write( point );
		
		writer.WritePropertyName("ItemUseList");
		writer.Write( itemUseList );
		
		writer.WritePropertyName("ClassIvalue");
		writer.Write( classIvalue ); 

		writer.WritePropertyName("Match");
		writer.Write( match );
		
		writer.WritePropertyName("MatchChannelUserId");
		writer.Write( matchChannelUserId );
		
		writer.WritePropertyName("MatchSR");
		writer.Write( matchSR );
		
		writer.WritePropertyName("MatchSeq");
		writer.Write( matchSeq );
		
		writer.WritePropertyName("GamePlayType");
		writer.Write(gamePlayType); 

		writer.WritePropertyName("Trophy");
		writer.Write(trophyCnt); 
		
		writer.WriteObjectEnd();
		
		baseInstance.EndBodyLog( writer );
		
		baseInstance.SendPacket( writer.ToString() );
	}
	
	
	/// <summary>
	/// Logs an item bought with gold under IDs 7/1, with the item code and the gold spent and
	/// remaining.
	/// </summary>
	public static	void		ItemBuy( int itemCode, long useGold, long remainGold )
	{
		LitJson.JsonWriter writer = new LitJson.JsonWriter();
		
		baseInstance.StartBodyLog( writer, 7, 1 );
		writer.WritePropertyName("I_LogDes");
		
		writer.WriteObjectStart();
		
		writer.WritePropertyName("Item");
		writer.Write(itemCode);
		
		writer.WritePropertyName("UseGold");
		writer.Write( useGold );
		
		writer.WritePropertyName("RemainGold");
		writer.Write( remainGold );
		
		writer.WriteObjectEnd();

		baseInstance.EndBodyLog( writer );
		
		baseInstance.SendPacket( writer.ToString() );
		
	}

	/// <summary>
	/// Logs a weekly ranking reward. The week arrives as a string and is written as given, and the
	/// rank is an int.
	/// </summary>
	public static	void		WeekRankReward( string week, int rank, long gold )
	{
		LitJson.JsonWriter writer = new LitJson.JsonWriter();
		
		baseInstance.StartBodyLog( writer, 9, 3 );
		writer.WritePropertyName("I_LogDes");
		
		writer.WriteObjectStart();
		
		writer.WritePropertyName("Week");
		writer.Write( week );
		
		writer.WritePropertyName("Rank");
		writer.Write( rank );
		
		writer.WritePropertyName("Gold");
		writer.Write( gold );
		
	
		writer.WriteObjectEnd();
		
		baseInstance.EndBodyLog( writer );
		
		baseInstance.SendPacket( writer.ToString() );
	}

	/// <summary>
	/// Logs a single item use under IDs 7/2. The nested object holds only the item code.
	/// </summary>
	public static		void		ItemUse( int itemCode )
	{
		
		LitJson.JsonWriter writer = new LitJson.JsonWriter();
		
		baseInstance.StartBodyLog( writer, 7, 2 );
		writer.WritePropertyName("I_LogDes");
		
		writer.WriteObjectStart();
		
		writer.WritePropertyName("Item");
		writer.Write(itemCode);
		
		
		writer.WriteObjectEnd();

		baseInstance.EndBodyLog( writer );
		
		baseInstance.SendPacket( writer.ToString() );
		
	}

	/// <summary>
	/// Logs a driver bought with trophies under IDs 8/1. The driver number gets the +1 shift.
	/// </summary>
	public static		void	DriverBuy( int driverNo, long	useTrophy, long remainTrophy  )
	{
		LitJson.JsonWriter writer = new LitJson.JsonWriter();
		
		baseInstance.StartBodyLog( writer, 8, 1 );
		writer.WritePropertyName("I_LogDes");
		
		writer.WriteObjectStart();
		
		writer.WritePropertyName("DriverNo");
		writer.Write(driverNo + 1 );
		
		writer.WritePropertyName("UseTrophy");
		writer.Write( useTrophy );
		
		writer.WritePropertyName("RemainTrophy");
		writer.Write( remainTrophy );
		
		
		writer.WriteObjectEnd();

		baseInstance.EndBodyLog( writer );
		
		baseInstance.SendPacket( writer.ToString() );
	}
	
	/// <summary>
	/// Logs an exchange of trophies for gold under IDs 9/1, with both balances as the caller passes
	/// them.
	/// </summary>
	public static	void	GoldExchange( long gold, long useTrophy, long remainTrophy , long remainGold )
	{
		LitJson.JsonWriter writer = new LitJson.JsonWriter();
		
		baseInstance.StartBodyLog( writer, 9, 1 );
		writer.WritePropertyName("I_LogDes");
		
		writer.WriteObjectStart();
		
		writer.WritePropertyName("Gold");
		writer.Write(gold);
		
		writer.WritePropertyName("UseTrophy");
		writer.Write( useTrophy );
		
		writer.WritePropertyName("RemainTrophy");
		writer.Write( remainTrophy );
		
		writer.WritePropertyName("RemainGold");
		writer.Write( remainGold );
		
		writer.WriteObjectEnd();

		baseInstance.EndBodyLog( writer );
		
		baseInstance.SendPacket( writer.ToString() );
	}
	

	/// <summary>
	/// Logs a tuning action under IDs 5/4, with the three tuning levels and the gold spent. The
	/// class is written under ClassIValue, with a capital V, unlike ClassIvalue in the other car
	/// records.
	/// </summary>
	public static	void	TuneCar( long carNo, int accellevel, int speedLevel, int oilLevel, long useGold,	long remainGold, string classType, int tuneType )
	{
		LitJson.JsonWriter writer = new LitJson.JsonWriter();
		
		baseInstance.StartBodyLog( writer, 5, 4 );
		writer.WritePropertyName("I_LogDes");
		
		writer.WriteObjectStart();
		
		writer.WritePropertyName("CarNo");
		writer.Write( carNo + 1 );
		
		writer.WritePropertyName("AccelLevelIValue");
		writer.Write( accellevel );
		
		writer.WritePropertyName("SpeedLevelIValue");
		writer.Write( speedLevel );
		
		writer.WritePropertyName("FuelCostLevelIValue");
		writer.Write( oilLevel );
		
		writer.WritePropertyName("UseGold");
		writer.Write( useGold );
		
		writer.WritePropertyName("RemainGold");
		writer.Write( remainGold );
		
		writer.WritePropertyName("ClassIValue");
		writer.Write( classType );
		
		writer.WritePropertyName("TunningType");
		writer.Write( tuneType );
		
		writer.WriteObjectEnd();

		baseInstance.EndBodyLog( writer );
		
		baseInstance.SendPacket( writer.ToString() );
	}
	
	
	/// <summary>
	/// Logs a chance roll under IDs 15/1. The driver number gets the +1 shift, and ItemNo and Type
	/// are written unchanged.
	/// </summary>
	public static	void	Chance( long DriverNo, int ItemNo, long UseGold, long RemainGold,bool Retry,int Type )
	{
		LitJson.JsonWriter writer = new LitJson.JsonWriter();
		
		baseInstance.StartBodyLog( writer, 15, 1 );
		writer.WritePropertyName("I_LogDes");
		
		writer.WriteObjectStart();
		
		writer.WritePropertyName("DriverNo");
		writer.Write( DriverNo + 1 );
		
		writer.WritePropertyName("ItemNo");
		writer.Write( ItemNo );
		
		writer.WritePropertyName("UseGold");
		writer.Write( UseGold );
		
		writer.WritePropertyName("RemainGold");
		writer.Write( RemainGold );
		

		
		writer.WritePropertyName("Retry");
		// The boolean is sent as the string "Y" or "N", not as a JSON boolean.
		writer.Write( Retry ? "Y":"N" );
		
		writer.WritePropertyName("Type");
		writer.Write( Type );
		
		writer.WriteObjectEnd();

		baseInstance.EndBodyLog( writer );
		
		baseInstance.SendPacket( writer.ToString() );
	}
	
	/// <summary>
	/// Logs a present received from another account under IDs 10/1. The present carries gold,
	/// trophy and tire counts together with the sender's account sequence and the present's
	/// sequence number.
	/// </summary>
	public static	void	PresentRecive( long senderAccountSeq, long presentSeq, string receiveType, long gold, long	trophyCount,	long	tireCount)
	{
		LitJson.JsonWriter writer = new LitJson.JsonWriter();
		
		baseInstance.StartBodyLog( writer, 10, 1 );
		writer.WritePropertyName("I_LogDes");
		
		writer.WriteObjectStart();
		
		writer.WritePropertyName("SendAccountSeq");
		writer.Write( senderAccountSeq );
		
		writer.WritePropertyName("PresentSeq");
		writer.Write( presentSeq );
		
		writer.WritePropertyName("ReceiveType");
		writer.Write( receiveType );
		
		writer.WritePropertyName("Gold");
		writer.Write( gold );
		
		writer.WritePropertyName("Trophy");
		writer.Write( trophyCount );
		
		writer.WritePropertyName("Tire");
		writer.Write( tireCount );
		
		writer.WriteObjectEnd();
		
		baseInstance.EndBodyLog( writer );
		
		baseInstance.SendPacket( writer.ToString() );
	}
	
	/// <summary>
	/// Logs a cancelled withdrawal under IDs 1/7. Its timestamp is written differently from the
	/// other dated records.
	/// </summary>
	public static	void	WithDrawalCancel()
	{
		LitJson.JsonWriter writer = new LitJson.JsonWriter();
		
		baseInstance.StartBodyLog( writer, 1, 7 );
		writer.WritePropertyName("I_LogDes");
		
		writer.WriteObjectStart();
		
		writer.WritePropertyName("WithdrawalCancelDateTime");
		// The plain ToString uses the current culture's date format, not the 14-digit form used by
		// LogIn, LogOut and WithDrawal.
		writer.Write( DateTime.Now.ToString() );
		
		writer.WriteObjectEnd();

		baseInstance.EndBodyLog( writer );
		
		baseInstance.SendPacket( writer.ToString() );
	}

	/// <summary>
	/// Logs trophies given as a present under IDs 2/2. The receiver ID is a long here, while
	/// ReceiveTire writes the same key from a string.
	/// </summary>
	public static	void	PresentTrophy( long reciveUserId, long payAmount, long trophyCount )
	{
		LitJson.JsonWriter writer = new LitJson.JsonWriter();
		
		baseInstance.StartBodyLog( writer, 2, 2 );
		writer.WritePropertyName("I_LogDes");
		
		writer.WriteObjectStart();
		
		writer.WritePropertyName("ReceiveChannelUserID");
		writer.Write( reciveUserId );
		
		writer.WritePropertyName("PayAmount");
		writer.Write( payAmount );
		
		writer.WritePropertyName("Trophy");
		writer.Write( trophyCount );
		
		writer.WriteObjectEnd();

		baseInstance.EndBodyLog( writer );
		
		baseInstance.SendPacket( writer.ToString() );
	}
	
	/// <summary>
	/// Logs a booster purchase under IDs 7/3, with the same keys as ItemBuy.
	/// </summary>
	public static	void	BuyUseItem(int itemNo, long useGold, long remainGold )
	{
		//미션 부스터 구매
		LitJson.JsonWriter writer = new LitJson.JsonWriter();
		
		baseInstance.StartBodyLog( writer, 7, 3 );
		writer.WritePropertyName("I_LogDes");
		
		writer.WriteObjectStart();
		
		writer.WritePropertyName("Item");
		writer.Write( itemNo );
		
		writer.WritePropertyName("UseGold");
		writer.Write( useGold );
		
		writer.WritePropertyName("RemainGold");
		writer.Write( remainGold );
		
		writer.WriteObjectEnd();

		baseInstance.EndBodyLog( writer );
		
		baseInstance.SendPacket( writer.ToString() );
	}
	
	/// <summary>
	/// Logs a car bought directly at a class under IDs 5/5.
	/// </summary>
	public static	void	CarBuyDirectClass( long carNo, string classIvalue, long useTrophy, long remainTrophy )
	{
		LitJson.JsonWriter writer = new LitJson.JsonWriter();
		
		baseInstance.StartBodyLog( writer, 5, 5 );
		writer.WritePropertyName("I_LogDes");
		
		writer.WriteObjectStart();
		
		writer.WritePropertyName("CarNo");
		// The car number is written as given, without the +1 shift used by CarChanceBuy and the
		// other car records.
		writer.Write( carNo );
		
		writer.WritePropertyName("ClassIvalue");
		writer.Write( classIvalue );
		
		writer.WritePropertyName("UseTrophy");
		writer.Write( useTrophy );
		
		writer.WritePropertyName("RemainTrophy");
		writer.Write( remainTrophy );
		
		writer.WriteObjectEnd();

		baseInstance.EndBodyLog( writer );
		
		baseInstance.SendPacket( writer.ToString() );
	}
	
	/// <summary>
	/// Logs a package purchase under IDs 12/1, recording trophy and gold costs and balances side by
	/// side.
	/// </summary>
	public static	void	PackageBuy( long packageNo, long useTrophy, long useGold,  long remainTrophy, long remainGold ) 
	{
		LitJson.JsonWriter writer = new LitJson.JsonWriter();
		
		baseInstance.StartBodyLog( writer, 12, 1 );
		writer.WritePropertyName("I_LogDes");
		
		writer.WriteObjectStart();
		
		writer.WritePropertyName("PackageNo");
		writer.Write( packageNo );
		
		writer.WritePropertyName("UseTrophy");
		writer.Write( useTrophy );
		
		writer.WritePropertyName("UseGold");
		writer.Write( useGold );
		
		writer.WritePropertyName("RemainTrophy");
		writer.Write( remainTrophy );
		
		writer.WritePropertyName("RemainGold");
		writer.Write( remainGold );
		
		writer.WriteObjectEnd();
		
		baseInstance.EndBodyLog( writer );
		
		baseInstance.SendPacket( writer.ToString() );
	}
	
	/// <summary>
	/// Logs a car given by an event under IDs 13/1. The nested object holds only the car number,
	/// with the +1 shift.
	/// </summary>
	public static	void	EventCarGive31(long carNo)
	{
		LitJson.JsonWriter writer = new LitJson.JsonWriter();
		
		baseInstance.StartBodyLog( writer, 13, 1 );
		writer.WritePropertyName("I_LogDes");
		
		writer.WriteObjectStart();
		
		writer.WritePropertyName("CarNo");
		writer.Write( carNo + 1 );
		
		writer.WriteObjectEnd();
		
		baseInstance.EndBodyLog( writer );
		
		baseInstance.SendPacket( writer.ToString() );
	}
	
	/// <summary>
	/// Logs a skill purchase under IDs 14/1. Unlike most methods, it takes the remaining balances
	/// from PlayerDataBase instead of parameters, so it must be called after those balances have
	/// been updated if the record is to show post-purchase values.
	/// </summary>
	public static	void	BuySkill( Skill.SkillData skillData, long carIndex, long useTrophy, long useGold )
	{
		LitJson.JsonWriter writer = new LitJson.JsonWriter();
		
		baseInstance.StartBodyLog( writer, 14, 1 );
		writer.WritePropertyName("I_LogDes");
		
		writer.WriteObjectStart();
		
		writer.WritePropertyName("SkillNo");
		writer.Write( skillData.index );
		
		writer.WritePropertyName("CarNo");
		writer.Write( carIndex+1 );
		
		// The buy type is 2 only when the skill's cost type is gold, and 1 for any other cost
		// type.
		int buyType = 1;
		if( skillData.buyCostType == CRSystem.eCostType.Gold ) buyType = 2;
		
		writer.WritePropertyName("BuyType");
		writer.Write( buyType );
		
		writer.WritePropertyName("UseTrophy");
		writer.Write( useTrophy );
		
		writer.WritePropertyName("UseGold");
		writer.Write( useGold );
		
		writer.WritePropertyName("RemainTrophy");
		writer.Write( PlayerDataBase.instance.trophy );
		
		writer.WritePropertyName("RemainGold");
		writer.Write( PlayerDataBase.instance.gold );
		
		writer.WriteObjectEnd();
		
		baseInstance.EndBodyLog( writer );
		
		baseInstance.SendPacket( writer.ToString() );
	}
	
	
	/// <summary>
	/// Logs a skill upgrade under IDs 14/2. RemainGold is read live from PlayerDataBase at call
	/// time, as in BuySkill.
	/// </summary>
	public static	void	UpgradeSkill( Skill.SkillData skillData, long carIndex, long useGold )
	{
		
		LitJson.JsonWriter writer = new LitJson.JsonWriter();
		
		baseInstance.StartBodyLog( writer, 14, 2 );
		writer.WritePropertyName("I_LogDes");
		
		writer.WriteObjectStart();
		
		writer.WritePropertyName("SkillNo");
		writer.Write( skillData.index );
		
		writer.WritePropertyName("CarNo");
		writer.Write( carIndex+1 );
		
		writer.WritePropertyName("UseGold");
		writer.Write( useGold );
		
		writer.WritePropertyName("RemainGold");
		writer.Write( PlayerDataBase.instance.gold );
		
		writer.WriteObjectEnd();
		
		baseInstance.EndBodyLog( writer );
		
		baseInstance.SendPacket( writer.ToString() );
	
	}
	
	/// <summary>
	/// Logs a skill being equipped or removed under IDs 14/3. There is no currency data, only the
	/// skill, the shifted car number and the flag.
	/// </summary>
	public static	void	EquipSkill( Skill.SkillData skillData, long carIndex, bool isEquip )
	{
		LitJson.JsonWriter writer = new LitJson.JsonWriter();
		
		baseInstance.StartBodyLog( writer, 14, 3 );
		writer.WritePropertyName("I_LogDes");
		
		writer.WriteObjectStart();
		
		writer.WritePropertyName("SkillNo");
		writer.Write( skillData.index );
		
		writer.WritePropertyName("CarNo");
		writer.Write( carIndex+1 );
		
		// The flag is written as "Y" or "N", matching the Retry flag in Chance.
		string equipFlag = isEquip ? "Y" : "N";
		
		writer.WritePropertyName("EquipFlag");
		writer.Write( equipFlag );
		
		writer.WriteObjectEnd();
		
		baseInstance.EndBodyLog( writer );
		
		baseInstance.SendPacket( writer.ToString() );
		
	}
	
	/// <summary>
	/// Logs an event reward for sending tires under the shared event IDs 13/2. It carries the car
	/// number, the gold and the total present score.
	/// </summary>
	public static	void	EventSendTireReward( string eventCD, int carIndex, int gold, int totalPresentScore )
	{
		// The value -1 is mapped to 0 and every other index is shifted up by one. For example, -1
		// is logged as 0 and 4 as 5, so 0 stays free to mean no car.
		int focusCarIndex = carIndex == -1 ? 0 : carIndex+1;
		
		LitJson.JsonWriter writer = new LitJson.JsonWriter();
		
		baseInstance.StartBodyLog( writer, 13, 2 );
		writer.WritePropertyName("I_LogDes");
		
		writer.WriteObjectStart();
		
		writer.WritePropertyName("EventCD");
		writer.Write( eventCD );
		
		writer.WritePropertyName("CarNo");
		writer.Write( focusCarIndex );
		
		writer.WritePropertyName("Gold");
		writer.Write( gold );
		
		writer.WritePropertyName("TotalPresentScore");
		writer.Write( totalPresentScore );
		
		writer.WriteObjectEnd();
		
		baseInstance.EndBodyLog( writer );
		
		baseInstance.SendPacket( writer.ToString() );
	}
}
