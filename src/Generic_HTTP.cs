using UnityEngine;
using System;
using System.Security;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;

/// <summary>
/// Singleton component: every static method reaches the one instance through baseInstance, so its
/// URLs, stored session values and the coroutines it starts all live on the single persistent
/// GameObject.
/// </summary>
public class Generic_HTTP : MonoBehaviour
{
	/// <summary>
	/// The one shared instance. Only CreateInstance assigns it, and every static method reads it
	/// through baseInstance.
	/// </summary>
	protected static Generic_HTTP ms_Inst = null;

	/// <summary>
	/// Makes a new GameObject, marks it to survive scene loads, adds the requested component and
	/// runs Init before returning, so both base URLs are filled before any request can be built. It
	/// overwrites ms_Inst without checking, so a second call leaves the earlier object alive but no
	/// longer reachable through baseInstance.
	/// </summary>
	protected static InstanceT CreateInstance<InstanceT>() where InstanceT : Generic_HTTP
	{
		GameObject newGO	= new GameObject("_HTTP_Log_Object");
		// Without DontDestroyOnLoad, a scene change would destroy the object, and with it the
		// coroutines SendPacket started on it and the stored session values.
		DontDestroyOnLoad(newGO);

		ms_Inst	= newGO.AddComponent<InstanceT>();

		// Init runs here rather than in a Unity callback, so the URLs are ready as soon as
		// CreateInstance returns and the first request can use them in the same frame.
		ms_Inst.Init(); 

		return ms_Inst as InstanceT;
	}
	
	/// <summary>
	/// Creates an HTTP component on first access, which makes the first request of any kind build
	/// the GameObject. The `as HTTP` cast yields null if ms_Inst holds a Generic_HTTP subtype other
	/// than HTTP.
	/// </summary>
	public static HTTP baseInstance
	{	
		get
		{
			if (ms_Inst == null)
			{
				CreateInstance<HTTP>();
			}
			
			return ms_Inst as HTTP;
		}
	}

	/// <summary>
	/// Copies the secure and plain server addresses once, at creation. Later changes to
	/// Glocalization are not picked up unless Init runs again. It is virtual, and an override that
	/// skips the base call leaves both URLs null, so every built URL would then start with an empty
	/// prefix.
	/// </summary>
	protected virtual void Init()
	{
		secureURL = Glocalization.instance.server.secureHttpServerIP;
		URL = Glocalization.instance.server.httpServerIP;
	}

 
	/// <summary>
	/// Callback coroutine that receives the WWW just created and the sender passed to the request
	/// method. SendPacket starts it right away, before the download has finished, so it has to
	/// yield on the WWW before reading the reply.
	/// </summary>
	public delegate IEnumerator OnRequest(WWW www, GameObject sender);
    /// <summary>
    /// Same shape as OnRequest plus a HTTP_Recv.ResultHandle. The SendPacket overloads here accept
    /// only OnRequest.
    /// </summary>
    public delegate IEnumerator OnRequestEx(WWW www, GameObject sender, HTTP_Recv.ResultHandle resultHandle);

   
	/// <summary>
	/// Base address used only by DoLogin. Every other endpoint and web-view URL is built on URL.
	/// </summary>
	protected string	secureURL;
	protected string	URL; 
    /// <summary>
    /// Created on first access through the aes property and shared by the four stored session
    /// values. It is separate from the per-request Aes objects built from the session key and IV.
    /// </summary>
    private Aes _aes;


    /// <summary>
    /// The enum names double as JSON keys: ToString gives "accountSeq" and "token", so renaming a
    /// member changes the field names the server receives.
    /// </summary>
    private enum eParameter
    {
        accountSeq = 0,
        token,
        Count
    }
    /// <summary>
    /// These four fields hold the output of aes.Encrypt, not the raw values. Read and write them
    /// only through their properties, or the stored text and the decoded value will disagree.
    /// </summary>
    private string _accountSeq = string.Empty;
    private string _token = string.Empty;
    private string _cryptoKey = string.Empty;
    private string _initialVector = string.Empty;
    public Hashtable hashHeader = new Hashtable();
    public Hashtable hashCrypto = new Hashtable();

    /// <summary>
    /// Lazy getter. Because a missing helper is created before it is returned, callers never see
    /// null from it.
    /// </summary>
    public Aes aes
    {
        get
        {
            if (_aes == null)
            {
                _aes = new Aes();
            }
            return _aes;
        }
    }

    /// <summary>
    /// The setter turns the number into its decimal text and stores that encrypted, so 12345 is
    /// kept as Encrypt("12345"). The getter decrypts and parses on every read, so a request body
    /// that writes accountSeq pays one decrypt each time.
    /// </summary>
    public long accountSeq
    {
        get {
            // The value is parsed as long, matching the property type. An empty or never-set
            // field reads as 0.
            long nSeq = 0;
            // TryParse leaves nSeq at 0 when the decrypted text is not a valid long, so a damaged
            // value reads as 0 instead of throwing.
            long.TryParse(aes.Decrypt(_accountSeq), out nSeq);
            return nSeq;
        }
        set { _accountSeq = aes.Encrypt(value.ToString()); }
    }

    /// <summary>
    /// Same storage scheme as accountSeq. The token is held as a long, so whatever the server
    /// issues has to be parsed to a number before it is assigned here. For example, 42 is stored as
    /// Encrypt("42").
    /// </summary>
    public long token
    {
        get {
            long nToken = 0;
            // When the stored text won't parse, the token reads as 0, and every request built
            // afterwards sends token 0.
            long.TryParse(aes.Decrypt(_token), out nToken);
            return nToken;
        }
        set { 
            if (aes == null)
            {
                Debug.Log("AES is NULL!!!!!!!!!!!!!!!");
            }
            // The number is encrypted as its decimal text, matching what the getter parses back.
            _token = aes.Encrypt(value.ToString()); 
        }
    }

    /// <summary>
    /// Key text used by the SendPacket overload without explicit crypto arguments and by every
    /// web-view URL builder. It is kept encrypted by the shared helper and decrypted on each read,
    /// so a new value takes effect from the next request on.
    /// </summary>
    public string cryptoKey
    {
        get{ return aes.Decrypt(_cryptoKey); }
        set { _cryptoKey = aes.Encrypt(value); }
    }

    /// <summary>
    /// IV text paired with cryptoKey. Both are handed together to new Aes(key, iv) wherever request
    /// bodies or URL queries are encrypted.
    /// </summary>
    public string initialVector
    {
        get { return aes.Decrypt(_initialVector); }
        set { _initialVector = aes.Encrypt(value); }
    }

    /// <summary>
    /// Maps the running platform to the AppOs header value. Android gives "Android" and iPhone
    /// gives "IOS". Any other platform, the Unity editor included, also reports "Android".
    /// </summary>
    private string GetAppOs()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            return RuntimePlatform.Android.ToString();
        }
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return "IOS";
        }

        return RuntimePlatform.Android.ToString();
    }

    /// <summary>
    /// Builds a new header table for each request. isCrypto sets Accept and Content-Type together,
    /// so the server is told the same mode for the body it reads and the reply it returns. AppOs
    /// and AppVersion are added in both cases.
    /// </summary>
    public Hashtable getHeader(bool isCrypto)
    {
        Hashtable tHashTable = new Hashtable();

        if (isCrypto)
        {
            // The crypto media type tells the receiver that the posted body is the encrypted
            // string produced in SendPacket rather than readable JSON.
            tHashTable["Accept"] = "application/crypto+json";
            tHashTable["Content-Type"] = "application/crypto+json";
        }
        else
        {
            tHashTable["Accept"] = "application/json";
            tHashTable["Content-Type"] = "application/json";
        }

        // AppOs comes from GetAppOs, so editor and desktop runs identify as Android.
        tHashTable["AppOs"] = GetAppOs();
        tHashTable["AppVersion"] = Plugins.GetAppVersion();

        return tHashTable;
    }

    /// <summary>
    /// The three Push helpers each append one property to an object the caller has already opened.
    /// They write no braces, so call them only between WriteObjectStart and WriteObjectEnd.
    /// </summary>
    public static void PushAccuntSeq(LitJson.JsonWriter targetJson)
    {
        targetJson.WritePropertyName(eParameter.accountSeq.ToString());
        // Reads through baseInstance, so calling a Push helper before any request creates the
        // singleton.
        targetJson.Write(baseInstance.accountSeq);
    }

    public static void PushToken(LitJson.JsonWriter targetJson)
    {
        targetJson.WritePropertyName(eParameter.token.ToString());
        targetJson.Write(baseInstance.token);
    }

    public static void PushChannelCD(LitJson.JsonWriter targetJson)
    {
        // The key is written literally as "channelCd", and the value comes from the server
        // configuration rather than from a parameter.
        targetJson.WritePropertyName("channelCd");
        targetJson.Write(Glocalization.instance.server.channeldCode);
    }

    /// <summary>
    /// Joins the strings with no separator check, so the argument should begin with '/'. For
    /// example, "/user/info/get" yields URL + "/user/info/get".
    /// </summary>
    public static string MakeFullURL(string url)
    {
        return baseInstance.URL + url;
    }

    /// <summary>
    /// Core send path shared by every posting method. It picks plain or encrypted bytes, builds
    /// headers for the mode actually used, creates the WWW and starts the callback coroutine on
    /// this component. The key and IV arguments shadow the instance properties of similar names, so
    /// only the passed values are used here.
    /// </summary>
    protected void SendPacket(string url, string data, OnRequest request, GameObject sender, bool isCrypto, string _cryptoKey, string _initalVector)
    {
        byte[] dataBytes = null;

        if (isCrypto)
        {
            // If either the key or the IV is null or empty, the body goes out as plain UTF-8 JSON.
            // isCrypto is reset first so that getHeader below also declares application/json and
            // the headers match the body.
            if (string.IsNullOrEmpty(_cryptoKey) || string.IsNullOrEmpty(_initalVector))
            {
                isCrypto = false;

                dataBytes = System.Text.Encoding.UTF8.GetBytes(data);
            }
            else
            {
                // A fresh Aes built from the given key and IV, separate from the session-storage
                // helper, so encrypting a body never changes how the stored session values are
                // decoded.
                Aes tAes = new Aes(_cryptoKey, _initalVector);

                string returnData = tAes.Encrypt(data);

                // The encrypted string, not raw cipher bytes, is what gets UTF-8 encoded and
                // posted.
                dataBytes = System.Text.Encoding.UTF8.GetBytes(returnData);
            }
        }
        else
        {
            // A plain request still needs bytes for WWW, so the JSON text is encoded the same way
            // as the fallback branch.
            dataBytes = System.Text.Encoding.UTF8.GetBytes(data);
        }

        // Passing a body makes WWW send a POST. The headers come from baseInstance rather than
        // this, so they are the same whichever instance sends.
        WWW conn_ = new WWW(url, dataBytes, baseInstance.getHeader(isCrypto));

        if (conn_ == null)
        {
            Debug.Log("SendPacket www is Null Pointer");
        }

        // The caller's coroutine starts right away with the live WWW and runs on this persistent
        // component. Stopping or destroying this object would end it, and any handling of the
        // reply is left to the callback.
        StartCoroutine(request(conn_, sender));
    }

    /// <summary>
    /// Takes the key and IV from the cryptoKey and initialVector properties, decrypted at call
    /// time. A key or IV assigned between two calls therefore applies from the very next request
    /// on.
    /// </summary>
    protected void SendPacket(string url, string data, OnRequest request, GameObject sender, bool isCrypto)
    {
        SendPacket(url, data, request, sender, isCrypto, cryptoKey, initialVector);
    }

	/// <summary>
	/// Static entry that forwards every argument to the virtual DoLogin on the singleton, so the
	/// HTTP subclass can change how login is built without callers changing.
	/// </summary>
	public static void Login( GameObject sender, OnRequest request, string userId, string accessToken, string clientId, string channelCd, string nickName, string pictureUrl, bool register)
	{
		baseInstance.DoLogin(sender, request, userId, accessToken, clientId, channelCd, nickName, pictureUrl, register);
	}
	/// <summary>
	/// Posts a loginReq object to secureURL. Unlike the other requests, it carries no stored
	/// accountSeq or token and is sent with isCrypto false, so it always goes out as plain JSON
	/// whatever key is stored.
	/// </summary>
	protected virtual void DoLogin( GameObject sender, OnRequest request, string userId, string accessToken, string clientId, string channelCd, string nickName, string pictureUrl, bool register)
	{
		// Every request method opens with this guard. A null callback logs an error and calls
		// Debug.Break, which pauses play in the editor. The method then returns before any body is
		// built or any request is sent.
		if (request == null)
		{
			Debug.LogError("request delegate not available");
			Debug.Break();
			return;
		}
		
		// Login is the only request built on the secure address. All other endpoints use URL.
		string	url_ = secureURL + "/user/auth/login";

		LitJson.JsonWriter targetJson = new LitJson.JsonWriter();		
		// Every body is one outer object whose only property is the named request object, in this
		// case {"loginReq":{...}}. The nested WriteObjectStart and WriteObjectEnd calls must stay
		// paired for the writer to produce valid JSON.
		targetJson.WriteObjectStart();
		{
			targetJson.WritePropertyName("loginReq");
			targetJson.WriteObjectStart();
			{
				// 계정
				targetJson.WritePropertyName("userId");
				targetJson.Write(userId);

				// 플랫폼 유저 토큰
				targetJson.WritePropertyName("accessToken");
				targetJson.Write(accessToken);

                // 채널 코드
                targetJson.WritePropertyName("channelCd");
                targetJson.Write(channelCd);

                // 채널 아이디
                targetJson.WritePropertyName("channelId");
                // The clientId argument is written under the key channelId, not under a key of its
                // own name.
                targetJson.Write(clientId);

                // 최초가입 여부
                targetJson.WritePropertyName("register");
                // Written as a JSON boolean, true or false, not as text.
                targetJson.Write(register);
			}
			targetJson.WriteObjectEnd();
		}
		targetJson.WriteObjectEnd();

		
		// Logs only the length of the body, not its content, so the platform access token does not
		// appear in the log.
		Debug.Log("[HTTP::Login] Send Length : " + targetJson.ToString().Length);

        // Sent with isCrypto false, so the session key and IV are not consulted at all for login.
        SendPacket(url_, targetJson.ToString(), request, sender, false);	
	}

	/// <summary>
	/// Posts logoutReq with the stored account and token, encrypted when a key and IV are present.
	/// It is not routed through a virtual method the way Login is, so a subclass cannot change it.
	/// </summary>
	public static void Logout(GameObject sender, OnRequest request)
	{
		if (request == null)
		{
			Debug.LogError("request delegate not available");
			Debug.Break();
			return;
		}

		string	url_ = baseInstance.URL + "/user/auth/logout";
		
		LitJson.JsonWriter targetJson = new LitJson.JsonWriter();		
		targetJson.WriteObjectStart();
		{
			targetJson.WritePropertyName("logoutReq");
			targetJson.WriteObjectStart();
			{
				// 계정
				targetJson.WritePropertyName(eParameter.accountSeq.ToString());
				targetJson.Write(baseInstance.accountSeq);

				// 토큰
				targetJson.WritePropertyName(eParameter.token.ToString());
				targetJson.Write(baseInstance.token);
			}
			targetJson.WriteObjectEnd();
		}
		targetJson.WriteObjectEnd();
		
		// The request is started here, but SendPacket returns without waiting for any reply.
		baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);		

		// Runs as soon as SendPacket returns, before any reply arrives, so the log is written even
		// if the logout later fails on the server. Gold, tire count and trophy are read from
		// PlayerDataBase at that moment.
		Generic_HTTP_Log.LogOut(PlayerDataBase.instance.gold, PlayerDataBase.instance.tireCount, PlayerDataBase.instance.trophy);
	}

	/// <summary>
	/// Same body shape as Logout under the wrapper key withdrawalReq, posted to the withdrawal
	/// endpoint.
	/// </summary>
	public static void WithDrawal(GameObject sender, OnRequest request)
	{
		if (request == null)
		{
			Debug.LogError("request delegate not available");
			Debug.Break();
			return;
		}

		string	url_ = baseInstance.URL + "/user/auth/withdrawal";
		
		LitJson.JsonWriter targetJson = new LitJson.JsonWriter();		
		targetJson.WriteObjectStart();
		{
			targetJson.WritePropertyName("withdrawalReq");
			targetJson.WriteObjectStart();
			{
				// 계정
				targetJson.WritePropertyName(eParameter.accountSeq.ToString());
				targetJson.Write(baseInstance.accountSeq);

				// 토큰
				targetJson.WritePropertyName(eParameter.token.ToString());
				targetJson.Write(baseInstance.token);
			}
			targetJson.WriteObjectEnd();
		}
		targetJson.WriteObjectEnd();
		
		baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);		

		// Like the logout log, this runs when the request starts rather than when it succeeds, and
		// records the player's current gold, tires and trophies.
		Generic_HTTP_Log.WithDrawal(PlayerDataBase.instance.gold, PlayerDataBase.instance.tireCount, PlayerDataBase.instance.trophy);
	}

	/// <summary>
	/// Uses the same wrapper key, withdrawalReq, and the same fields as WithDrawal. Only the
	/// endpoint path tells the server which of the two actions is meant.
	/// </summary>
	public static void CancelWithDrawal(GameObject sender, OnRequest request)
	{
		if (request == null)
		{
			Debug.LogError("request delegate not available");
			Debug.Break();
			return;
		}

		string	url_ = baseInstance.URL + "/user/auth/cancelwithdrawal";
		
		LitJson.JsonWriter targetJson = new LitJson.JsonWriter();		
		targetJson.WriteObjectStart();
		{
			targetJson.WritePropertyName("withdrawalReq");
			targetJson.WriteObjectStart();
			{
				// 계정
				targetJson.WritePropertyName(eParameter.accountSeq.ToString());
				targetJson.Write(baseInstance.accountSeq);

				// 토큰
				targetJson.WritePropertyName(eParameter.token.ToString());
				targetJson.Write(baseInstance.token);
			}
			targetJson.WriteObjectEnd();
		}
		targetJson.WriteObjectEnd();
		
		baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);

		// Logged as soon as the cancel request is started. Unlike the other two logs, it records
		// no player values.
		Generic_HTTP_Log.WithDrawalCancel();
	}

	/// <summary>
	/// Posts only the stored account and token under infoReq, encrypted when a key and IV are
	/// present.
	/// </summary>
	public static void GetUserInfo(GameObject sender, OnRequest request)
	{
		if (request == null)
		{
			Debug.LogError("request delegate not available");
			Debug.Break();
			return;
		}

		string	url_ = baseInstance.URL + "/user/info/get";
		
		LitJson.JsonWriter targetJson = new LitJson.JsonWriter();		
		targetJson.WriteObjectStart();
		{
			targetJson.WritePropertyName("infoReq");
			targetJson.WriteObjectStart();
			{
				// 계정
				targetJson.WritePropertyName(eParameter.accountSeq.ToString());
				targetJson.Write(baseInstance.accountSeq);

				// 토큰
				targetJson.WritePropertyName(eParameter.token.ToString());
				targetJson.Write(baseInstance.token);
			}
			targetJson.WriteObjectEnd();
		}
		targetJson.WriteObjectEnd();
		
		baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);		
	}

	/// <summary>
	/// Nickname and picture URL are read from SocialPlatformDataBase at call time, not taken from
	/// parameters. Token is written before accountSeq here, which changes the key order but not the
	/// meaning of the JSON object.
	/// </summary>
	public static void UpdateUserInfo(GameObject sender, OnRequest request)
	{
		if (request == null)
		{
			Debug.LogError("request delegate not available");
			Debug.Break();
			return;
		}

		string url_ = baseInstance.URL + "/user/info/update";

		LitJson.JsonWriter targetJson = new LitJson.JsonWriter(); 
		targetJson.WriteObjectStart();
		{
			targetJson.WritePropertyName("userInfoReq");
			targetJson.WriteObjectStart();
			{
				// The fully qualified Generic_HTTP.eParameter still yields the same "token" and
				// "accountSeq" key names as elsewhere.
				targetJson.WritePropertyName(Generic_HTTP.eParameter.token.ToString());
				targetJson.Write(baseInstance.token);
				targetJson.WritePropertyName(Generic_HTTP.eParameter.accountSeq.ToString());
				targetJson.Write(baseInstance.accountSeq);

				targetJson.WritePropertyName("nickName");
				targetJson.Write(SocialPlatformDataBase.instance.userData.nickName);

                targetJson.WritePropertyName("pictureUrl");
                targetJson.Write(SocialPlatformDataBase.instance.userData.profileImageUrl);
			}
			targetJson.WriteObjectEnd();
		}
		targetJson.WriteObjectEnd();

        baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);		
	}

	/// <summary>
	/// Posts the stored account and token under tireCheckReq. No other fields are sent.
	/// </summary>
	public	static	void	TireCheckReq(GameObject sender, OnRequest request)
	{
		if (request == null)
		{
			Debug.LogError("request delegate not available");
			Debug.Break();
			return;
		}

		string	url_ = baseInstance.URL + "/user/tire/check";
		
		LitJson.JsonWriter targetJson = new LitJson.JsonWriter();		
		targetJson.WriteObjectStart();
		{
			targetJson.WritePropertyName("tireCheckReq");
			targetJson.WriteObjectStart();
			{
				// 계정
				targetJson.WritePropertyName(eParameter.accountSeq.ToString());
				targetJson.Write(baseInstance.accountSeq);

				// 토큰
				targetJson.WritePropertyName(eParameter.token.ToString());
				targetJson.Write(baseInstance.token);
			}
			targetJson.WriteObjectEnd();
		}
		targetJson.WriteObjectEnd();
		
		baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);						
	}

	/// <summary>
	/// Posts carReq to the car list endpoint with only account and token. The same wrapper name is
	/// reused by SelectCar, UpgradeCar, Tune and TradeTrophyList.
	/// </summary>
	public	static	void	CarReq(GameObject sender, OnRequest request)
	{
		if (request == null)
		{
			Debug.LogError("request delegate not available");
			Debug.Break();
			return;
		}

		string	url_ = baseInstance.URL + "/user/car/list";
		
		LitJson.JsonWriter	targetJson = new LitJson.JsonWriter ();		
		targetJson.WriteObjectStart ();
		{
			targetJson.WritePropertyName("carReq");
			targetJson.WriteObjectStart();
			{
				// 계정
				targetJson.WritePropertyName(eParameter.accountSeq.ToString());
				targetJson.Write(baseInstance.accountSeq);

				// 토큰
				targetJson.WritePropertyName(eParameter.token.ToString());
				targetJson.Write(baseInstance.token);
			}
			targetJson.WriteObjectEnd();
		}
		targetJson.WriteObjectEnd ();
		
		baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);						
	}

	/// <summary>
	/// carNo is a zero-based client index and is sent plus one: index 0 goes out as 1, and index 4
	/// as 5. carSeq identifies a specific owned car and goes out unchanged.
	/// </summary>
	public static void SelectCar( GameObject sender, OnRequest request, int carNo, long carSeq)
	{
		if (request == null)
		{
			Debug.LogError("request delegate not available");
			Debug.Break();
			return;
		}

		string url_ = baseInstance.URL + "/user/car/select";
		
		LitJson.JsonWriter targetJson = new LitJson.JsonWriter();		
		targetJson.WriteObjectStart();
		{
			targetJson.WritePropertyName("carReq");
			targetJson.WriteObjectStart();
			{
				// 계정
				targetJson.WritePropertyName(eParameter.accountSeq.ToString());
				targetJson.Write(baseInstance.accountSeq);

				// 토큰
				targetJson.WritePropertyName(eParameter.token.ToString());
				targetJson.Write(baseInstance.token);

				// 선택하려는 차량 인덱스
				targetJson.WritePropertyName("carNo");
				// The addition is int arithmetic, which is unchecked by default, so int.MaxValue
				// would wrap to int.MinValue rather than throw.
				targetJson.Write(carNo + 1);

				// 선택하려는 차량 시퀀스
				targetJson.WritePropertyName("carSeq");
				targetJson.Write(carSeq);
			}
			targetJson.WriteObjectEnd();
		}
		targetJson.WriteObjectEnd();
		
		baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);						
	}

	/// <summary>
	/// Identifies the car only by carSeq, sent unshifted. No car number is included.
	/// </summary>
	public static void UpgradeCar( GameObject sender, OnRequest request, long carSeq)
	{
		if (request == null)
		{
			Debug.LogError("request delegate not available");
			Debug.Break();
			return;
		}

		string url_ = baseInstance.URL + "/user/car/upgrade";
		
		LitJson.JsonWriter targetJson = new LitJson.JsonWriter();		
		targetJson.WriteObjectStart();
		{
			targetJson.WritePropertyName("carReq");
			targetJson.WriteObjectStart();
			{
				// 계정
				targetJson.WritePropertyName(eParameter.accountSeq.ToString());
				targetJson.Write(baseInstance.accountSeq);

				// 토큰
				targetJson.WritePropertyName(eParameter.token.ToString());
				targetJson.Write(baseInstance.token);
				
				// 연마할 차량 시퀀스
				targetJson.WritePropertyName("carSeq");
				targetJson.Write(carSeq);
			}
			targetJson.WriteObjectEnd();
		}
		targetJson.WriteObjectEnd();
		
		baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);						
	}

	/// <summary>
	/// Sends carSeq and tuneType exactly as given. The tune type is neither validated nor mapped
	/// here.
	/// </summary>
	public static void Tune( GameObject sender, OnRequest request, long carSeq, int tuneType)
	{
		if (request == null)
		{
			Debug.LogError("request delegate not available");
			Debug.Break();
			return;
		}

		string url_ = baseInstance.URL + "/user/car/tune";
		
		LitJson.JsonWriter targetJson = new LitJson.JsonWriter();		
		targetJson.WriteObjectStart();
		{
			targetJson.WritePropertyName("carReq");
			targetJson.WriteObjectStart();
			{
				// 계정
				targetJson.WritePropertyName(eParameter.accountSeq.ToString());
				targetJson.Write(baseInstance.accountSeq);

				// 토큰
				targetJson.WritePropertyName(eParameter.token.ToString());
				targetJson.Write(baseInstance.token);
				
				// 연마할 차량 시퀀스
				targetJson.WritePropertyName("carSeq");
				targetJson.Write(carSeq);

				// 연마 종류
				targetJson.WritePropertyName("tuneType");
				targetJson.Write(tuneType);
			}
			targetJson.WriteObjectEnd();
		}
		targetJson.WriteObjectEnd();
		
		baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);						
	}

	/// <summary>
	/// Posts characterReq with account and token only, to the character list endpoint.
	/// </summary>
	public	static	void	CharacterList( GameObject sender, OnRequest request)
	{
		if (request == null)
		{
			Debug.LogError("request delegate not available");
			Debug.Break();
			return;
		}

		string	url_ = baseInstance.URL + "/user/character/list";
		
		LitJson.JsonWriter	targetJson = new LitJson.JsonWriter ();		
		targetJson.WriteObjectStart ();
		{
			targetJson.WritePropertyName("characterReq");
			targetJson.WriteObjectStart();
			{
				// 계정
				targetJson.WritePropertyName(eParameter.accountSeq.ToString());
				targetJson.Write(baseInstance.accountSeq);

				// 토큰
				targetJson.WritePropertyName(eParameter.token.ToString());
				targetJson.Write(baseInstance.token);
			}
			targetJson.WriteObjectEnd();
		}
		targetJson.WriteObjectEnd ();
		
		baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);						

	}
	
	/// <summary>
	/// characterNo is shifted by one for the server, so client index 2 is sent as 3.
	/// </summary>
	public static void SelectCharacter( GameObject sender, OnRequest request, int characterNo)
	{
		if (request == null)
		{
			Debug.LogError("request delegate not available");
			Debug.Break();
			return;
		}

		string url_ = baseInstance.URL + "/user/character/select";
		
		LitJson.JsonWriter targetJson = new LitJson.JsonWriter();		
		targetJson.WriteObjectStart();
		{
			targetJson.WritePropertyName("characterReq");
			targetJson.WriteObjectStart();
			{
				// 계정
				targetJson.WritePropertyName(eParameter.accountSeq.ToString());
				targetJson.Write(baseInstance.accountSeq);

				// 토큰
				targetJson.WritePropertyName(eParameter.token.ToString());
				targetJson.Write(baseInstance.token);

				// 선택하려는 캐릭터 인덱스
				targetJson.WritePropertyName("characterNo");
				targetJson.Write(characterNo + 1);
			}
			targetJson.WriteObjectEnd();
		}
		targetJson.WriteObjectEnd();
		
		baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);						
	}

	/// <summary>
	/// Sends a missionNo instead of a car number, and without the +1 shift applied to car and
	/// character numbers elsewhere.
	/// </summary>
	public static void UnLockCar(GameObject sender, OnRequest request, long missionNo)
	{
		if (request == null)
		{
			Debug.LogError("request delegate not available");
			Debug.Break();
			return;
		}

		string url_ = baseInstance.URL + "/shop/car/unlock";
		
		LitJson.JsonWriter targetJson = new LitJson.JsonWriter();		
		targetJson.WriteObjectStart();
		{
			targetJson.WritePropertyName("shopReq");
			targetJson.WriteObjectStart();
			{
				// 계정
				targetJson.WritePropertyName(eParameter.accountSeq.ToString());
				targetJson.Write(baseInstance.accountSeq);

				// 토큰
				targetJson.WritePropertyName(eParameter.token.ToString());
				targetJson.Write(baseInstance.token);
				
				// 열기를 시도하는 차량 미션 NO
				targetJson.WritePropertyName("missionNo");
				targetJson.Write(missionNo);
			}
			targetJson.WriteObjectEnd();
		}
		targetJson.WriteObjectEnd();
		
		baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);						
	}

	/// <summary>
	/// carNo + 1L promotes the sum to long, so the writer emits a long. The value matches carNo + 1
	/// for normal inputs (7 becomes 8), but int.MaxValue becomes 2147483648 instead of wrapping.
	/// </summary>
	public static void UnLockBuyCar(GameObject sender, OnRequest request, int carNo)
	{
		if (request == null)
		{
			Debug.LogError("request delegate not available");
			Debug.Break();
			return;
		}

		string url_ = baseInstance.URL + "/shop/car/unlockbuy";
		
		LitJson.JsonWriter targetJson = new LitJson.JsonWriter();		
		targetJson.WriteObjectStart();
		{
			targetJson.WritePropertyName("shopReq");
			targetJson.WriteObjectStart();
			{
				// 계정
				targetJson.WritePropertyName(eParameter.accountSeq.ToString());
				targetJson.Write(baseInstance.accountSeq);

				// 토큰
				targetJson.WritePropertyName(eParameter.token.ToString());
				targetJson.Write(baseInstance.token);
				
				// 열기를 시도하는 차량 번호
				targetJson.WritePropertyName("carNo");
				targetJson.Write(carNo + 1L);
			}
			targetJson.WriteObjectEnd();
		}
		targetJson.WriteObjectEnd();
		
		baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);						
	}

	/// <summary>
	/// Despite its name, this posts a carReq object holding only account and token to
	/// /user/car/compensate.
	/// </summary>
	public	static	void	TradeTrophyList(GameObject sender, OnRequest request)
	{
		if (request == null)
		{
			Debug.LogError("request delegate not available");
			Debug.Break();
			return;
		}

		string	url_ = baseInstance.URL + "/user/car/compensate";
		
		LitJson.JsonWriter targetJson = new LitJson.JsonWriter();		
		targetJson.WriteObjectStart();
		{
			targetJson.WritePropertyName("carReq");
			targetJson.WriteObjectStart();
			{
				// 계정
				targetJson.WritePropertyName(eParameter.accountSeq.ToString());
				targetJson.Write(baseInstance.accountSeq);

				// 토큰
				targetJson.WritePropertyName(eParameter.token.ToString());
				targetJson.Write(baseInstance.token);
			}
			targetJson.WriteObjectEnd();
		}
		targetJson.WriteObjectEnd();
		
		baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);						
	}

    /// <summary>
    /// Both car numbers are zero-based indexes shifted by one as longs, while junk_carSeq is sent
    /// as is. For example, buy_carNo 3 and junk_carNo 0 send carNo 4 and junkCarNo 1.
    /// compensateClass is passed through as text.
    /// </summary>
    public static void TradeBuyCar(GameObject sender, OnRequest request, int buy_carNo, int junk_carNo, long junk_carSeq, string compensateClass)
	{
		if (request == null)
		{
			Debug.LogError("request delegate not available");
			Debug.Break();
			return;
		}

		string url_ = baseInstance.URL + "/shop/car/compensate";
		
		LitJson.JsonWriter targetJson = new LitJson.JsonWriter();		
		targetJson.WriteObjectStart();
		{
			targetJson.WritePropertyName("shopReq");
			targetJson.WriteObjectStart();
			{
				// 계정
				targetJson.WritePropertyName(eParameter.accountSeq.ToString());
				targetJson.Write(baseInstance.accountSeq);

				// 토큰
				targetJson.WritePropertyName(eParameter.token.ToString());
				targetJson.Write(baseInstance.token);
				
				// 트레이드하려는 차량 번호
				targetJson.WritePropertyName("carNo");
				targetJson.Write(buy_carNo + 1L);

				// 팔아서 교체하려는 차량 시퀀스
				targetJson.WritePropertyName("junkCarSeq");
				targetJson.Write(junk_carSeq);

				// 팔아서 교체하려는 차량 번호
				targetJson.WritePropertyName("junkCarNo");
				targetJson.Write(junk_carNo + 1L);

                // 팔아서 교체하려는 차량 
                // Middle, High, Top
                targetJson.WritePropertyName("compensateClass");
                targetJson.Write(compensateClass);
			}
			targetJson.WriteObjectEnd();
		}
		targetJson.WriteObjectEnd();
		
		baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);						
	}

	/// <summary>
	/// carSeq is sent unchanged and carNo is shifted by one, so a run in client car 0 reports carNo
	/// 1.
	/// </summary>
	public	static	void	GameStart( GameObject sender, OnRequest request, long carSeq, int carNo)
	{
		if (request == null)
		{
			Debug.LogError("request delegate not available");
			Debug.Break();
			return;
		}

		string	url_ = baseInstance.URL + "/play/game/start";
		
		LitJson.JsonWriter	targetJson = new LitJson.JsonWriter ();		
		targetJson.WriteObjectStart ();
		{
			targetJson.WritePropertyName("gameStartReq");
			targetJson.WriteObjectStart();
			{
				// 계정
				targetJson.WritePropertyName(eParameter.accountSeq.ToString());
				targetJson.Write(baseInstance.accountSeq);

				// 토큰
				targetJson.WritePropertyName(eParameter.token.ToString());
				targetJson.Write(baseInstance.token);

				// 플레이 중인 차량 시퀀스
				targetJson.WritePropertyName("carSeq");
				targetJson.Write(carSeq);

				// 선택한 차
				targetJson.WritePropertyName("carNo");
				targetJson.Write(carNo + 1);
			}
			targetJson.WriteObjectEnd();
		}
		targetJson.WriteObjectEnd ();
		
		baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);						
	}

	/// <summary>
	/// Reports a finished run to /play/game/finish. Apart from account and token, every value comes
	/// from the caller. Only carNo is shifted by one, the rest are written as given, and
	/// useSkillListNo is sent as a single string rather than as a JSON array.
	/// </summary>
	public	static	void	GameEnd( GameObject sender, OnRequest request, string gameMode, int carNo, long x, long y, 
																				long distance, long speed, long point, long combo, 
                                                                                long gold, long score, long raceValue, long crashCnt,
                                                                                long maxSpeedCrashCnt, long carDestroyCnt, long jumpCnt,
                                                                                string useSkillListNo, long chacha, long versusAccountSeq, long matchNo)
	{
		if (request == null)
		{
			Debug.LogError("request delegate not available");
			Debug.Break();
			return;
		}

		string	url_ = baseInstance.URL + "/play/game/finish";
		
		LitJson.JsonWriter	targetJson = new LitJson.JsonWriter ();		
		targetJson.WriteObjectStart ();
		{
			targetJson.WritePropertyName("gameFinishReq");
			targetJson.WriteObjectStart();
			{
				// 계정
				targetJson.WritePropertyName(eParameter.accountSeq.ToString());
				targetJson.Write(baseInstance.accountSeq);

				// 토큰
				targetJson.WritePropertyName(eParameter.token.ToString());
				targetJson.Write(baseInstance.token);

				// 게임모드
				targetJson.WritePropertyName("gameMode");
				targetJson.Write(gameMode);

				// 선택한 차
				targetJson.WritePropertyName("carNo");
				// Same +1 shift as GameStart, so the start and finish requests for one run name
				// the same server car number.
				targetJson.Write(carNo + 1);

				// 주행 X
				targetJson.WritePropertyName("x");
				targetJson.Write(x);

				// 주행 Y
				targetJson.WritePropertyName("y");
				targetJson.Write(y);

				// 주행 거리
				targetJson.WritePropertyName("distance");
				targetJson.Write(distance);

				// 최고 주행 속도
				targetJson.WritePropertyName("speed");
				targetJson.Write(speed);

                // 포인트
                targetJson.WritePropertyName("point");
                targetJson.Write(point);

				// 최대 콤보 수
				targetJson.WritePropertyName("combo");
				targetJson.Write(combo);

                // 획득한 골드
                targetJson.WritePropertyName("gold");
                targetJson.Write(gold);

                // 획득한 점수
                targetJson.WritePropertyName("score");
                targetJson.Write(score);

                // 내 레이스 지수
                targetJson.WritePropertyName("raceValue");
                targetJson.Write(raceValue);

                // 충돌 횟수
                targetJson.WritePropertyName("crashCnt");
                targetJson.Write(crashCnt);

                // 최고 주행 속도에서 충돌한 횟수
                targetJson.WritePropertyName("maxSpeedCrashCnt");
                targetJson.Write(maxSpeedCrashCnt);

                // 부셔트린 상대방 차 수
                targetJson.WritePropertyName("carDestroyCnt");
                targetJson.Write(carDestroyCnt);
                
                // 점프 횟수
                targetJson.WritePropertyName("jumpCnt");
                targetJson.Write(jumpCnt);

                // 사용한 스킬 목록
                targetJson.WritePropertyName("useSkillListNo");
                targetJson.Write(useSkillListNo);

                // 차차 지수
                targetJson.WritePropertyName("chacha");
                targetJson.Write(chacha);

				// 상대측 유저 AccountSeq
				targetJson.WritePropertyName("versusAccountSeq");
				targetJson.Write(versusAccountSeq);

				// 게임 끼워 맞추기에 사용된 매치 번호
				targetJson.WritePropertyName("matchNo");
				targetJson.Write(matchNo);
			}
			targetJson.WriteObjectEnd();
		}
		targetJson.WriteObjectEnd ();
		
		baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);						
	}

    /// <summary>
    /// Posts to the same URL as GameEnd with the same keys plus rivalWinCount, which is written
    /// after jumpCnt. The two bodies differ only by that one key.
    /// </summary>
    public static void GameEnd_Season2(GameObject sender, OnRequest request, string gameMode, int carNo, long x, long y,
                                                                       long distance, long speed, long point, long combo,
                                                                       long gold, long score, long raceValue, long crashCnt,
                                                                       long maxSpeedCrashCnt, long carDestroyCnt, long jumpCnt,
                                                                       string useSkillListNo, long chacha, long versusAccountSeq, long matchNo, int rivalWinCount)
    {
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }

        string url_ = baseInstance.URL + "/play/game/finish";

        LitJson.JsonWriter targetJson = new LitJson.JsonWriter();
        targetJson.WriteObjectStart();
        {
            targetJson.WritePropertyName("gameFinishReq");
            targetJson.WriteObjectStart();
            {
                // 계정
                targetJson.WritePropertyName(eParameter.accountSeq.ToString());
                targetJson.Write(baseInstance.accountSeq);

                // 토큰
                targetJson.WritePropertyName(eParameter.token.ToString());
                targetJson.Write(baseInstance.token);

                // 게임모드
                targetJson.WritePropertyName("gameMode");
                targetJson.Write(gameMode);

                // 선택한 차
                targetJson.WritePropertyName("carNo");
                targetJson.Write(carNo + 1);

                // 주행 X
                targetJson.WritePropertyName("x");
                targetJson.Write(x);

                // 주행 Y
                targetJson.WritePropertyName("y");
                targetJson.Write(y);

                // 주행 거리
                targetJson.WritePropertyName("distance");
                targetJson.Write(distance);

                // 최고 주행 속도
                targetJson.WritePropertyName("speed");
                targetJson.Write(speed);

                // 포인트
                targetJson.WritePropertyName("point");
                targetJson.Write(point);

                // 최대 콤보 수
                targetJson.WritePropertyName("combo");
                targetJson.Write(combo);

                // 획득한 골드
                targetJson.WritePropertyName("gold");
                targetJson.Write(gold);

                // 획득한 점수
                targetJson.WritePropertyName("score");
                targetJson.Write(score);

                // 내 레이스 지수
                targetJson.WritePropertyName("raceValue");
                targetJson.Write(raceValue);

                // 충돌 횟수
                targetJson.WritePropertyName("crashCnt");
                targetJson.Write(crashCnt);

                // 최고 주행 속도에서 충돌한 횟수
                targetJson.WritePropertyName("maxSpeedCrashCnt");
                targetJson.Write(maxSpeedCrashCnt);

                // 부셔트린 상대방 차 수
                targetJson.WritePropertyName("carDestroyCnt");
                targetJson.Write(carDestroyCnt);

                // 점프 횟수
                targetJson.WritePropertyName("jumpCnt");
                targetJson.Write(jumpCnt);

				// 라이벌 승리 횟수
				targetJson.WritePropertyName("rivalWinCount");
				// The only field this method adds to the GameEnd body. It is written as an int.
				targetJson.Write(rivalWinCount);

                // 사용한 스킬 목록
                targetJson.WritePropertyName("useSkillListNo");
                targetJson.Write(useSkillListNo);

                // 차차 지수
                targetJson.WritePropertyName("chacha");
                targetJson.Write(chacha);

                // 상대측 유저 AccountSeq
                targetJson.WritePropertyName("versusAccountSeq");
                targetJson.Write(versusAccountSeq);

                // 게임 끼워 맞추기에 사용된 매치 번호
                targetJson.WritePropertyName("matchNo");
                targetJson.Write(matchNo);
            }
            targetJson.WriteObjectEnd();
        }
        targetJson.WriteObjectEnd();

        baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);
    }

	/// <summary>
	/// Sends itemCode as a long with no shift, under the useItemReq wrapper.
	/// </summary>
	public	static	void	UseItem( GameObject sender, OnRequest request, long itemCode)
	{
		if (request == null)
		{
			Debug.LogError("request delegate not available");
			Debug.Break();
			return;
		}

		string	url_ = baseInstance.URL + "/play/item/use";
		
		LitJson.JsonWriter	targetJson = new LitJson.JsonWriter ();		
		targetJson.WriteObjectStart ();
		{
			targetJson.WritePropertyName("useItemReq");
			targetJson.WriteObjectStart();
			{
				// 계정
				targetJson.WritePropertyName(eParameter.accountSeq.ToString());
				targetJson.Write(baseInstance.accountSeq);

				// 토큰
				targetJson.WritePropertyName(eParameter.token.ToString());
				targetJson.Write(baseInstance.token);

				// 아이템 코드
				targetJson.WritePropertyName("itemCode");
				targetJson.Write(itemCode);
			}
			targetJson.WriteObjectEnd();
		}
		targetJson.WriteObjectEnd ();
		
		baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);						
	}
    
    
    /// <summary>
    /// Posts the player's own game-server id followed by each friend's id in friendsUserIds. An
    /// empty friend list still sends a one-element array. A null list throws in the foreach after
    /// the URL is built but before anything is sent. Duplicate ids are not removed.
    /// </summary>
    public static void PrevWeekRankReward(GameObject sender, OnRequest request, List<SocialPlatformData.SocialPlatformFriendData> friendList)
    {
        Debug.Log("////////////////////********************RankListUnity///////////");
        
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }

        string url_ = baseInstance.URL + "/ranking/previous/reward";

        LitJson.JsonWriter targetJson = new LitJson.JsonWriter();
        targetJson.WriteObjectStart();
        {
            targetJson.WritePropertyName("rankReq");
            targetJson.WriteObjectStart();
            {
                // The Push helpers write token, accountSeq and channelCd as siblings inside
                // rankReq, in that order.
                PushToken(targetJson);
                PushAccuntSeq(targetJson);
                PushChannelCD(targetJson);
                
                targetJson.WritePropertyName("friendsUserIds");

                targetJson.WriteArrayStart();
                // The player's own id always comes first, so the array length is always the friend
                // count plus one.
                targetJson.Write(SocialPlatformDataBase.instance.userData.gameServerUserID);
                foreach (SocialPlatformData.SocialPlatformFriendData friendItem in friendList)
                {
                    targetJson.Write(friendItem.gameServerUserID);
                }
                targetJson.WriteArrayEnd();
            }
            targetJson.WriteObjectEnd();
        }
        targetJson.WriteObjectEnd();

        // Logs the URL only. The label says RankList even though this method targets the
        // previous-week reward endpoint.
        Debug.Log("[HTTP::RankList] Send : " + url_);
        baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);
    }



    /// <summary>
    /// Builds the same rankReq body as PrevWeekRankReward, including the player's id at the head of
    /// the array, and posts it to the current ranking list.
    /// </summary>
    public static void RankList(GameObject sender, OnRequest request, List<SocialPlatformData.SocialPlatformFriendData> friendList)
    {
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }

        string url_ = baseInstance.URL + "/ranking/current/list";

        LitJson.JsonWriter targetJson = new LitJson.JsonWriter();
        targetJson.WriteObjectStart();
        {
            targetJson.WritePropertyName("rankReq");
            targetJson.WriteObjectStart();
            {
                PushToken(targetJson);
                PushAccuntSeq(targetJson);
                PushChannelCD(targetJson);

                targetJson.WritePropertyName("friendsUserIds");

                targetJson.WriteArrayStart();
                targetJson.Write(SocialPlatformDataBase.instance.userData.gameServerUserID);
                // Friend ids are written in list order. A null list throws here before SendPacket
                // runs.
                foreach (SocialPlatformData.SocialPlatformFriendData friendItem in friendList)
                {
                    targetJson.Write(friendItem.gameServerUserID);
                }
                targetJson.WriteArrayEnd();
            }
            targetJson.WriteObjectEnd();
        }
        targetJson.WriteObjectEnd();

        Debug.Log("[HTTP::RankList] Send : " + url_);
        baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);
    }

	/// <summary>
	/// Same body as RankList, posted to the previous-week list endpoint. This one writes no send
	/// log.
	/// </summary>
	public static void PrevWeekRankUnity(GameObject sender, OnRequest request, List<SocialPlatformData.SocialPlatformFriendData> friendList)
    {
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }

		string url_ = baseInstance.URL + "/ranking/previous/list";

        LitJson.JsonWriter targetJson = new LitJson.JsonWriter();
        targetJson.WriteObjectStart();
        {
            targetJson.WritePropertyName("rankReq");
            targetJson.WriteObjectStart();
            {
                PushToken(targetJson);
                PushAccuntSeq(targetJson);
                PushChannelCD(targetJson);

                targetJson.WritePropertyName("friendsUserIds");

                targetJson.WriteArrayStart();
                targetJson.Write(SocialPlatformDataBase.instance.userData.gameServerUserID);
                foreach (SocialPlatformData.SocialPlatformFriendData friendItem in friendList)
                {
                    targetJson.Write(friendItem.gameServerUserID);
                }
                targetJson.WriteArrayEnd();
            }
            targetJson.WriteObjectEnd();
        }
        targetJson.WriteObjectEnd();

        baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);
    }
	
	/// <summary>
	/// Same useItemReq body as UseItem, except that itemCode is an int and the endpoint differs.
	/// </summary>
	public	static	void	BuyUseItem( GameObject sender, OnRequest request, int itemCode)
	{
		if (request == null)
		{
			Debug.LogError("request delegate not available");
			Debug.Break();
			return;
		}

		string	url_ = baseInstance.URL + "/play/item/buyuse";
		
		LitJson.JsonWriter	targetJson = new LitJson.JsonWriter ();		
		targetJson.WriteObjectStart ();
		{
			targetJson.WritePropertyName("useItemReq");
			targetJson.WriteObjectStart();
			{
				// 계정
				targetJson.WritePropertyName(eParameter.accountSeq.ToString());
				targetJson.Write(baseInstance.accountSeq);

				// 토큰
				targetJson.WritePropertyName(eParameter.token.ToString());
				targetJson.Write(baseInstance.token);

				// 아이템 코드
				targetJson.WritePropertyName("itemCode");
				targetJson.Write(itemCode);
			}
			targetJson.WriteObjectEnd();
		}
		targetJson.WriteObjectEnd ();
		
		baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);						
	}

	/// <summary>
	/// Posts a shopReq object holding the raw itemCode to the item rebuy endpoint.
	/// </summary>
	public	static	void	ReBuyToolBox( GameObject sender, OnRequest request, int itemCode)
	{
		if (request == null)
		{
			Debug.LogError("request delegate not available");
			Debug.Break();
			return;
		}

		string	url_ = baseInstance.URL + "/shop/item/rebuy";
		
		LitJson.JsonWriter	targetJson = new LitJson.JsonWriter ();		
		targetJson.WriteObjectStart ();
		{
			targetJson.WritePropertyName("shopReq");
			targetJson.WriteObjectStart();
			{
				// 계정
				targetJson.WritePropertyName(eParameter.accountSeq.ToString());
				targetJson.Write(baseInstance.accountSeq);

				// 토큰
				targetJson.WritePropertyName(eParameter.token.ToString());
				targetJson.Write(baseInstance.token);

				// 아이템 코드
				targetJson.WritePropertyName("itemCode");
				targetJson.Write(itemCode);
			}
			targetJson.WriteObjectEnd();
		}
		targetJson.WriteObjectEnd ();
		
		baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);						
	}	

	/// <summary>
	/// Same shopReq shape as ReBuyToolBox, posted to the item buy endpoint. itemCode is not
	/// shifted.
	/// </summary>
	public	static	void	BuyItem( GameObject sender, OnRequest request, int itemCode)
	{
		if (request == null)
		{
			Debug.LogError("request delegate not available");
			Debug.Break();
			return;
		}

		string	url_ = baseInstance.URL + "/shop/item/buy";
		
		LitJson.JsonWriter	targetJson = new LitJson.JsonWriter ();		
		targetJson.WriteObjectStart ();
		{
			targetJson.WritePropertyName("shopReq");
			targetJson.WriteObjectStart();
			{
				// 계정
				targetJson.WritePropertyName(eParameter.accountSeq.ToString());
				targetJson.Write(baseInstance.accountSeq);

				// 토큰
				targetJson.WritePropertyName(eParameter.token.ToString());
				targetJson.Write(baseInstance.token);

				// 아이템 코드
				targetJson.WritePropertyName("itemCode");
				targetJson.Write(itemCode);
			}
			targetJson.WriteObjectEnd();
		}
		targetJson.WriteObjectEnd ();
		
		baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);						
	}

	/// <summary>
	/// Posts shopReq with account and token only, to fetch the item list.
	/// </summary>
	public	static	void	GetItemList( GameObject sender, OnRequest request)
	{
		if (request == null)
		{
			Debug.LogError("request delegate not available");
			Debug.Break();
			return;
		}

		string	url_ = baseInstance.URL + "/shop/item/list";
		
		LitJson.JsonWriter	targetJson = new LitJson.JsonWriter ();		
		targetJson.WriteObjectStart ();
		{
			targetJson.WritePropertyName("shopReq");
			targetJson.WriteObjectStart();
			{
				// 계정
				targetJson.WritePropertyName(eParameter.accountSeq.ToString());
				targetJson.Write(baseInstance.accountSeq);

				// 토큰
				targetJson.WritePropertyName(eParameter.token.ToString());
				targetJson.Write(baseInstance.token);
			}
			targetJson.WriteObjectEnd();
		}
		targetJson.WriteObjectEnd ();
		
		baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);						
	}

	/// <summary>
	/// characterNo is a long, so the +1 is done in long arithmetic. Client 0 is sent as catalog
	/// number 1.
	/// </summary>
	public	static	void	BuyCharacter( GameObject sender, OnRequest request, long characterNo)
	{
		if (request == null)
		{
			Debug.LogError("request delegate not available");
			Debug.Break();
			return;
		}

		string	url_ = baseInstance.URL + "/shop/character/buy";
		
		LitJson.JsonWriter	targetJson = new LitJson.JsonWriter ();		
		targetJson.WriteObjectStart ();
		{
			targetJson.WritePropertyName("shopReq");
			targetJson.WriteObjectStart();
			{
				// 계정
				targetJson.WritePropertyName(eParameter.accountSeq.ToString());
				targetJson.Write(baseInstance.accountSeq);

				// 토큰
				targetJson.WritePropertyName(eParameter.token.ToString());
				targetJson.Write(baseInstance.token);

				// 카탈로그에 있는 ( 클라 + 1 ) 값으로 해야합니다.
				targetJson.WritePropertyName("characterNo");
				targetJson.Write(characterNo + 1);
			}
			targetJson.WriteObjectEnd();
		}
		targetJson.WriteObjectEnd ();
		
		baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);						
	}	

    /// <summary>
    /// Calls Loading.Create after the null-callback guard, so a missing callback returns without
    /// it, and nothing in this method undoes that call. The car number is shifted by one, and retry
    /// is false when the argument is omitted.
    /// </summary>
    public static void GotYa_EventCarStart(GameObject sender, OnRequest request, long lCarNo, bool bRetry = false)
    {
		if (request == null)
		{
			Debug.LogError("request delegate not available");
			Debug.Break();
			return;
		}

        Loading.Create(string.Empty);

		string url_ = baseInstance.URL + "/shop/car/gacha";
        LitJson.JsonWriter targetJson = new LitJson.JsonWriter();
        targetJson.WriteObjectStart();
        {
            targetJson.WritePropertyName("shopReq");
            targetJson.WriteObjectStart();
            {
                // 토큰
                targetJson.WritePropertyName(eParameter.token.ToString());
                targetJson.Write(baseInstance.token);

                // 계정
                targetJson.WritePropertyName(eParameter.accountSeq.ToString());
                targetJson.Write(baseInstance.accountSeq);

				targetJson.WritePropertyName("carNo");
				// lCarNo is a long, so the sent carNo is a long too. For example, 5 becomes 6.
				targetJson.Write(lCarNo + 1);

				targetJson.WritePropertyName("retry");
				targetJson.Write(bRetry);
            }
            targetJson.WriteObjectEnd();
        }
        targetJson.WriteObjectEnd();

        baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);
    }

	/// <summary>
	/// carNo is a long shifted by one in long arithmetic. No carSeq is sent, since the car is
	/// identified by catalog number.
	/// </summary>
	public static void BuyCar( GameObject sender, OnRequest request, long carNo)
	{
		if (request == null)
		{
			Debug.LogError("request delegate not available");
			Debug.Break();
			return;
		}

		string url_ = baseInstance.URL + "/shop/car/buy";
		
		LitJson.JsonWriter targetJson = new LitJson.JsonWriter();		
		targetJson.WriteObjectStart();
		{
			targetJson.WritePropertyName("shopReq");
			targetJson.WriteObjectStart();
			{
				// 계정
				targetJson.WritePropertyName(eParameter.accountSeq.ToString());
				targetJson.Write(baseInstance.accountSeq);

				// 토큰
				targetJson.WritePropertyName(eParameter.token.ToString());
				targetJson.Write(baseInstance.token);
				
				// 차량번호
				targetJson.WritePropertyName("carNo");
				targetJson.Write(carNo + 1);
			}
			targetJson.WriteObjectEnd();
		}
		targetJson.WriteObjectEnd();
		
		baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);						
	}
	
	/// <summary>
	/// Writes token before accountSeq, then the gift target's account number unchanged and
	/// isDormancy as a JSON boolean.
	/// </summary>
	public static void SendGiftTire(GameObject sender, OnRequest request, long targetAccountSeq, bool isDormancy)
	{
		if (request == null)
		{
			Debug.LogError("request delegate not available");
			Debug.Break();
			return;
		}

		string url_ = baseInstance.URL + "/tire/present/send";
		
		LitJson.JsonWriter targetJson = new LitJson.JsonWriter();		
		targetJson.WriteObjectStart();
		{
			targetJson.WritePropertyName("tireReq");
			targetJson.WriteObjectStart();
			{
				// 토큰
				targetJson.WritePropertyName(eParameter.token.ToString());
				targetJson.Write(baseInstance.token);

				// 계정
				targetJson.WritePropertyName(eParameter.accountSeq.ToString());
				targetJson.Write(baseInstance.accountSeq);
				
				// 선물 대상
				targetJson.WritePropertyName("targetAccountSeq");
				targetJson.Write(targetAccountSeq);
				
				// 잠수 유저 한테 보내는 선물이면 true
				targetJson.WritePropertyName("isDormancy");
				targetJson.Write(isDormancy);
			}
			targetJson.WriteObjectEnd();
		}
		targetJson.WriteObjectEnd();
		
		baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);						
	}
	
	/// <summary>
	/// Posts tireReq with token and account only, to list received gifts.
	/// </summary>
	public static void GiftList(GameObject sender, OnRequest request)
	{
		if (request == null)
		{
			Debug.LogError("request delegate not available");
			Debug.Break();
			return;
		}

		string url_ = baseInstance.URL + "/tire/present/list";
		
		LitJson.JsonWriter targetJson = new LitJson.JsonWriter();		
		targetJson.WriteObjectStart();
		{
			targetJson.WritePropertyName("tireReq");
			targetJson.WriteObjectStart();
			{
				// 토큰
				targetJson.WritePropertyName(eParameter.token.ToString());
				targetJson.Write(baseInstance.token);

				// 계정
				targetJson.WritePropertyName(eParameter.accountSeq.ToString());
				targetJson.Write(baseInstance.accountSeq);
			}
			targetJson.WriteObjectEnd();
		}
		targetJson.WriteObjectEnd();
		
		baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);						
	}
	
	/// <summary>
	/// A null presentSeqs throws on Length before anything is sent, and an empty array sends [].
	/// Values are written in array order with no shift and no duplicate check.
	/// </summary>
	public static void RecvAllTire(GameObject sender, OnRequest request, long[] presentSeqs)
	{
		if (request == null)
		{
			Debug.LogError("request delegate not available");
			Debug.Break();
			return;
		}

		string url_ = baseInstance.URL + "/tire/present/recvAll";
		
		LitJson.JsonWriter targetJson = new LitJson.JsonWriter();		
		targetJson.WriteObjectStart();
		{
			targetJson.WritePropertyName("tireReq");
			targetJson.WriteObjectStart();
			{
				// 토큰
				targetJson.WritePropertyName(eParameter.token.ToString());
				targetJson.Write(baseInstance.token);

				// 계정
				targetJson.WritePropertyName(eParameter.accountSeq.ToString());
				targetJson.Write(baseInstance.accountSeq);
				
				// 받으려는 선물 리스트
				targetJson.WritePropertyName("presentSeqs");
				{
					targetJson.WriteArrayStart();
					// Each sequence is written as a long element inside the presentSeqs array. The
					// property name written just before this loop gets the whole array as its
					// value.
					for (int i = 0; i < presentSeqs.Length; i++)
					{
						targetJson.Write(presentSeqs[i]);
					}
					targetJson.WriteArrayEnd();
				}
			}
			targetJson.WriteObjectEnd();
		}
		targetJson.WriteObjectEnd();
		
		baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);						
	}
	/// <summary>
	/// Single-gift form of RecvAllTire: one presentSeq sent as a plain long rather than as an
	/// array.
	/// </summary>
	public static void RecvGiftTire(GameObject sender, OnRequest request, long presentSeq)
	{
		if (request == null)
		{
			Debug.LogError("request delegate not available");
			Debug.Break();
			return;
		}

		string url_ = baseInstance.URL + "/tire/present/recv";
		
		LitJson.JsonWriter targetJson = new LitJson.JsonWriter();		
		targetJson.WriteObjectStart();
		{
			targetJson.WritePropertyName("tireReq");
			targetJson.WriteObjectStart();
			{
				// 토큰
				targetJson.WritePropertyName(eParameter.token.ToString());
				targetJson.Write(baseInstance.token);

				// 계정
				targetJson.WritePropertyName(eParameter.accountSeq.ToString());
				targetJson.Write(baseInstance.accountSeq);
				
				// 받으려는 선물 번호
				targetJson.WritePropertyName("presentSeq");
				targetJson.Write(presentSeq);
			}
			targetJson.WriteObjectEnd();
		}
		targetJson.WriteObjectEnd();
		
		baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);						
	}
	
	/// <summary>
	/// Posts invitationReq with account and token only, to list invitations.
	/// </summary>
	public static void InvitationList(GameObject sender, OnRequest request)
	{
		if (request == null)
		{
			Debug.LogError("request delegate not available");
			Debug.Break();
			return;
		}

		string url_ = baseInstance.URL + "/invitation/list";
		
		LitJson.JsonWriter targetJson = new LitJson.JsonWriter();		
		targetJson.WriteObjectStart();
		{
			targetJson.WritePropertyName("invitationReq");
			targetJson.WriteObjectStart();
			{
				// 계정
				targetJson.WritePropertyName(eParameter.accountSeq.ToString());
				targetJson.Write(baseInstance.accountSeq);

				// 토큰
				targetJson.WritePropertyName(eParameter.token.ToString());
				targetJson.Write(baseInstance.token);
			}
			targetJson.WriteObjectEnd();
		}
		targetJson.WriteObjectEnd();
		
		baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);						
	}

    /// <summary>
    /// Writes token, accountSeq and the configured channelCd through the Push helpers, then the
    /// target's id as text.
    /// </summary>
    public static void Invite(GameObject sender, OnRequest request, string targetUserId)
	{
		if (request == null)
		{
			Debug.LogError("request delegate not available");
			Debug.Break();
			return;
		}

		string url_ = baseInstance.URL + "/invitation/invite";
		
		LitJson.JsonWriter targetJson = new LitJson.JsonWriter();		
		targetJson.WriteObjectStart();
		{
			targetJson.WritePropertyName("invitationReq");
			targetJson.WriteObjectStart();
			{
				PushToken(targetJson);
				PushAccuntSeq(targetJson);
				PushChannelCD(targetJson);

				targetJson.WritePropertyName("targetUserId");
                targetJson.Write(targetUserId);
			}
			targetJson.WriteObjectEnd();
		}
		targetJson.WriteObjectEnd();
		
		baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);						
	}

	/// <summary>
	/// Same endpoint and wrapper as Invite, but the channel code is the caller's channelCD instead
	/// of the configured one, written under the same channelCd key. targetUserKey is sent as
	/// targetUserId.
	/// </summary>
	public static void InviteFor360( GameObject sender, OnRequest request, string targetUserKey, string channelCD)
	{
		if (request == null)
		{
			Debug.LogError("request delegate not available");
			Debug.Break();
			return;
		}

		string url_ = baseInstance.URL + "/invitation/invite";
		
		LitJson.JsonWriter targetJson = new LitJson.JsonWriter();		
		targetJson.WriteObjectStart();
		{
			targetJson.WritePropertyName("invitationReq");
			targetJson.WriteObjectStart();
			{
                PushToken(targetJson);
                PushAccuntSeq(targetJson);

                targetJson.WritePropertyName("channelCd");
                targetJson.Write(channelCD);

				targetJson.WritePropertyName("targetUserId");
				targetJson.Write(targetUserKey);
			}
			targetJson.WriteObjectEnd();
		}
		targetJson.WriteObjectEnd();
		
		baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);						
	}

	/// <summary>
	/// Writes allow as a JSON boolean under allowReq. VersusAble uses the same wrapper and key for
	/// a different setting.
	/// </summary>
	public static void AbleRecvGift( GameObject sender, OnRequest request, bool allow)
	{
		if (request == null)
		{
			Debug.LogError("request delegate not available");
			Debug.Break();
			return;
		}

		string	url_ = baseInstance.URL + "/setting/present/allow";
		
		LitJson.JsonWriter	targetJson = new LitJson.JsonWriter ();		
		targetJson.WriteObjectStart ();
		{
			targetJson.WritePropertyName("allowReq");
			targetJson.WriteObjectStart();
			{
				// 계정
				targetJson.WritePropertyName(eParameter.accountSeq.ToString());
				targetJson.Write(baseInstance.accountSeq);

				// 토큰
				targetJson.WritePropertyName(eParameter.token.ToString());
				targetJson.Write(baseInstance.token);

				// 선물 받기 유무
				targetJson.WritePropertyName("allow");
				targetJson.Write(allow);
			}
			targetJson.WriteObjectEnd();
		}
		targetJson.WriteObjectEnd ();
		
		baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);						
	}   

	/// <summary>
	/// Converts the flag to text before sending: true goes out as "Y" and false as "N", not as a
	/// JSON boolean.
	/// </summary>
	public static void AblePrivacyAgree(GameObject sender, OnRequest request, bool isAgreement)
	{
		if (request == null)
		{
			Debug.LogError("request delegate not available");
			Debug.Break();
			return;
		}

		string url_ = baseInstance.URL + "/user/info/profile/display/agree";

		LitJson.JsonWriter targetJson = new LitJson.JsonWriter();
		targetJson.WriteObjectStart();
		{
			targetJson.WritePropertyName("infoReq");
			targetJson.WriteObjectStart();
			{
				// 계정
				targetJson.WritePropertyName(eParameter.accountSeq.ToString());
				targetJson.Write(baseInstance.accountSeq);

				// 토큰
				targetJson.WritePropertyName(eParameter.token.ToString());
				targetJson.Write(baseInstance.token);

				// 프로필 공개 동의 유무
				targetJson.WritePropertyName("agreement");
				targetJson.Write((isAgreement) ? "Y" : "N");
			}
			targetJson.WriteObjectEnd();
		}
		targetJson.WriteObjectEnd();

		baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);
	}    

    /// <summary>
    /// The allow argument is written unchanged under the key boastReject, so the meaning of true is
    /// whatever the server gives that key.
    /// </summary>
    public static void AbleBoast( GameObject sender, OnRequest request, bool allow)
    {
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }

        string url_ = baseInstance.URL + "/user/boast/set";
        
        LitJson.JsonWriter targetJson = new LitJson.JsonWriter();       
        targetJson.WriteObjectStart();
        {
            targetJson.WritePropertyName("boastReq");
            targetJson.WriteObjectStart();
            {
                // 계정
                targetJson.WritePropertyName(eParameter.accountSeq.ToString());
                targetJson.Write(baseInstance.accountSeq);

                // 토큰
                targetJson.WritePropertyName(eParameter.token.ToString());
                targetJson.Write(baseInstance.token);

                // 부스트 거절 유무
                targetJson.WritePropertyName("boastReject");
                targetJson.Write(allow);
            }
            targetJson.WriteObjectEnd();
        }
        targetJson.WriteObjectEnd();
        
        baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);                        
    }   

	/// <summary>
	/// Sends the exchange slot number unshifted under shopReq, to the gold exchange endpoint.
	/// </summary>
	public	static	void	ExChangeGold( GameObject sender, OnRequest request, int exchangeNo)
	{
		if (request == null)
		{
			Debug.LogError("request delegate not available");
			Debug.Break();
			return;
		}

		string	url_ = baseInstance.URL + "/shop/gold/exchange";
		
		LitJson.JsonWriter	targetJson = new LitJson.JsonWriter ();		
		targetJson.WriteObjectStart ();
		{
			targetJson.WritePropertyName("shopReq");
			targetJson.WriteObjectStart();
			{
				// 계정
				targetJson.WritePropertyName(eParameter.accountSeq.ToString());
				targetJson.Write(baseInstance.accountSeq);

				// 토큰
				targetJson.WritePropertyName(eParameter.token.ToString());
				targetJson.Write(baseInstance.token);

				// 구입하려는 교환소 번호
				targetJson.WritePropertyName("exchangeNo");
				targetJson.Write(exchangeNo);
			}
			targetJson.WriteObjectEnd();
		}
		targetJson.WriteObjectEnd ();
		
		baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);						
	}
	
	/// <summary>
	/// Identical to ExChangeGold apart from the endpoint path.
	/// </summary>
	public	static	void	ExChangeTire( GameObject sender, OnRequest request, int exchangeNo)
	{
		if (request == null)
		{
			Debug.LogError("request delegate not available");
			Debug.Break();
			return;
		}

		string	url_ = baseInstance.URL + "/shop/tire/exchange";
		
		LitJson.JsonWriter	targetJson = new LitJson.JsonWriter ();		
		targetJson.WriteObjectStart ();
		{
			targetJson.WritePropertyName("shopReq");
			targetJson.WriteObjectStart();
			{
				// 계정
				targetJson.WritePropertyName(eParameter.accountSeq.ToString());
				targetJson.Write(baseInstance.accountSeq);

				// 토큰
				targetJson.WritePropertyName(eParameter.token.ToString());
				targetJson.Write(baseInstance.token);

				// 구입하려는 교환소 번호
				targetJson.WritePropertyName("exchangeNo");
				targetJson.Write(exchangeNo);
			}
			targetJson.WriteObjectEnd();
		}
		targetJson.WriteObjectEnd ();
		
		baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);						
	}

	// 게임 완료 리뷰 후 보상 전송
	public	static	void	EventReview( GameObject sender, OnRequest request)
	{
		if (request == null)
		{
			Debug.LogError("request delegate not available");
			Debug.Break();
			return;
		}

		string	url_ = baseInstance.URL + "/event/review/complete";
		
		LitJson.JsonWriter	targetJson = new LitJson.JsonWriter ();		
		targetJson.WriteObjectStart ();
		{
			targetJson.WritePropertyName("eventReq");
			targetJson.WriteObjectStart();
			{
				// 계정
				targetJson.WritePropertyName(eParameter.accountSeq.ToString());
				targetJson.Write(baseInstance.accountSeq);

				// 토큰
				targetJson.WritePropertyName(eParameter.token.ToString());
				targetJson.Write(baseInstance.token);
			}
			targetJson.WriteObjectEnd();
		}
		targetJson.WriteObjectEnd ();
		
		baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);						
	}

	/// <summary>
	/// Posts an empty object, "{}", with isCrypto false and reads no session value. This makes it
	/// usable before any account, token or key has been stored.
	/// </summary>
	public	static	void	CheckService( GameObject sender, OnRequest request)
	{
		if (request == null)
		{
			Debug.LogError("request delegate not available");
			Debug.Break();
			return;
		}

		string	url_ = baseInstance.URL + "/service/inspection/check";

		Debug.Log("[HTTP::CheckService] Send : " + url_);

		LitJson.JsonWriter	targetJson = new LitJson.JsonWriter ();		
		targetJson.WriteObjectStart ();
		// Start and end with nothing between them give the literal body {}.
		targetJson.WriteObjectEnd();
		
		// Plain mode means getHeader declares application/json for this body.
		baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, false);							
	}

	/// <summary>
	/// Same empty plain body as CheckService, posted to the notice endpoint.
	/// </summary>
	public static void Notice(GameObject sender, OnRequest request)
	{
		if (request == null)
		{
			Debug.LogError("request delegate not available");
			Debug.Break();
			return;
		}

		string url_ = baseInstance.URL + "/service/notice/get";

		LitJson.JsonWriter targetJson = new LitJson.JsonWriter();
		targetJson.WriteObjectStart();
		targetJson.WriteObjectEnd();

		baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, false);
	}

	/// <summary>
	/// Posts versusReq with account and token only, to list versus matches.
	/// </summary>
	public static void GetVersusList(GameObject sender, OnRequest request)
	{
		if (request == null)
		{
			Debug.LogError("request delegate not available");
			Debug.Break();
			return;
		}

		string url_ = baseInstance.URL + "/play/versus/list";

		LitJson.JsonWriter targetJson = new LitJson.JsonWriter();
		targetJson.WriteObjectStart();
		{
			targetJson.WritePropertyName("versusReq");
			targetJson.WriteObjectStart();
			{
				// 계정
				targetJson.WritePropertyName(eParameter.accountSeq.ToString());
				targetJson.Write(baseInstance.accountSeq);

				// 토큰
				targetJson.WritePropertyName(eParameter.token.ToString());
				targetJson.Write(baseInstance.token);
			}
			targetJson.WriteObjectEnd();
		}
		targetJson.WriteObjectEnd();

		baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);
	}

	/// <summary>
	/// Sends matchNo unchanged along with the stored account and token.
	/// </summary>
	public static void VersusGiveUp(GameObject sender, OnRequest request, long matchNo)
	{
		if (request == null)
		{
			Debug.LogError("request delegate not available");
			Debug.Break();
			return;
		}

		string url_ = baseInstance.URL + "/play/versus/giveup";

		LitJson.JsonWriter targetJson = new LitJson.JsonWriter();
		targetJson.WriteObjectStart();
		{
			targetJson.WritePropertyName("versusReq");
			targetJson.WriteObjectStart();
			{
				// 계정
				targetJson.WritePropertyName(eParameter.accountSeq.ToString());
				targetJson.Write(baseInstance.accountSeq);

				// 토큰
				targetJson.WritePropertyName(eParameter.token.ToString());
				targetJson.Write(baseInstance.token);

				// 매치번호
				targetJson.WritePropertyName("matchNo");
				targetJson.Write(matchNo);
			}
			targetJson.WriteObjectEnd();
		}
		targetJson.WriteObjectEnd();

		baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);
	}

	/// <summary>
	/// gameMode, matchNo and the opponent's account number are all written exactly as given.
	/// </summary>
	public static void VersusReward(GameObject sender, OnRequest request, string gameMode, long matchNo, long versusAccountSeq)
	{
		if (request == null)
		{
			Debug.LogError("request delegate not available");
			Debug.Break();
			return;
		}

		string url_ = baseInstance.URL + "/play/versus/reward";

		LitJson.JsonWriter targetJson = new LitJson.JsonWriter();
		targetJson.WriteObjectStart();
		{
			targetJson.WritePropertyName("versusReq");
			targetJson.WriteObjectStart();
			{
				// 계정
				targetJson.WritePropertyName(eParameter.accountSeq.ToString());
				targetJson.Write(baseInstance.accountSeq);

				// 토큰
				targetJson.WritePropertyName(eParameter.token.ToString());
				targetJson.Write(baseInstance.token);

				// 게임모드
				targetJson.WritePropertyName("gameMode");
				targetJson.Write(gameMode);

				// 매치번호
				targetJson.WritePropertyName("matchNo");
				targetJson.Write(matchNo);

				// 상대측 계정
				targetJson.WritePropertyName("versusAccountSeq");
				targetJson.Write(versusAccountSeq);
			}
			targetJson.WriteObjectEnd();
		}
		targetJson.WriteObjectEnd();

		baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);
	}

	/// <summary>
	/// Same allowReq wrapper and allow key as AbleRecvGift. Only the endpoint decides which setting
	/// is changed.
	/// </summary>
	public static void VersusAble(GameObject sender, OnRequest request, bool allow)
	{
		if (request == null)
		{
			Debug.LogError("request delegate not available");
			Debug.Break();
			return;
		}

		string url_ = baseInstance.URL + "/setting/versus/allow";

		LitJson.JsonWriter targetJson = new LitJson.JsonWriter();
		targetJson.WriteObjectStart();
		{
			targetJson.WritePropertyName("allowReq");
			targetJson.WriteObjectStart();
			{
				// 계정
				targetJson.WritePropertyName(eParameter.accountSeq.ToString());
				targetJson.Write(baseInstance.accountSeq);

				// 토큰
				targetJson.WritePropertyName(eParameter.token.ToString());
				targetJson.Write(baseInstance.token);

				// 배틀 거부 유무
				targetJson.WritePropertyName("allow");
				targetJson.Write(allow);
			}
			targetJson.WriteObjectEnd();
		}
		targetJson.WriteObjectEnd();

		baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);
	}

	/// <summary>
	/// Posts nothing. It builds a JSON object of token, channelCd and the given id, encrypts it
	/// with the key and IV from HTTP.instance, and appends the result as the couponReq query value.
	/// Unlike the other URL builders, it includes no accountSeq.
	/// </summary>
	public	static	string	CouponUrl(string kakaoId)
	{
		string targetUrl = baseInstance.URL+"/coupon/form?couponReq=";

		LitJson.JsonWriter   targetJson = new LitJson.JsonWriter ();      
		targetJson.WriteObjectStart ();
		{   
			// This object has no wrapper: the fields sit directly in the top-level object that
			// gets encrypted.
			PushToken(targetJson);

            PushChannelCD(targetJson);
			// 카카오 아이디
			targetJson.WritePropertyName("channelId");
			targetJson.Write(kakaoId);           
		}
		targetJson.WriteObjectEnd ();

		// A fresh Aes for each call, built from HTTP.instance rather than baseInstance.
		Aes tAes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);

		string returnData = tAes.Encrypt(targetJson.ToString());

		// The encrypted text is appended directly after the '=' of couponReq, so the returned URL
		// is complete and ready to open.
		targetUrl += returnData;

		return targetUrl;
	}

	/// <summary>
	/// Posts grandprixReq with account and token only, for event info.
	/// </summary>
	public static void GrandPrixInfo(GameObject sender, OnRequest request)
	{
		if (request == null)
		{
			Debug.LogError("request delegate not available");
			Debug.Break();
			return;
		}

		string url_ = baseInstance.URL + "/event/grandprix/info";

		LitJson.JsonWriter targetJson = new LitJson.JsonWriter();
		targetJson.WriteObjectStart();
		{
			targetJson.WritePropertyName("grandprixReq");
			targetJson.WriteObjectStart();
			{
				// 계정
				targetJson.WritePropertyName(eParameter.accountSeq.ToString());
				targetJson.Write(baseInstance.accountSeq);

				// 토큰
				targetJson.WritePropertyName(eParameter.token.ToString());
				targetJson.Write(baseInstance.token);
			}
			targetJson.WriteObjectEnd();
		}
		targetJson.WriteObjectEnd();

		baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);
	}

    /// <summary>
    /// Only carNo is shifted by one. The other values go out as given, and the carDestory argument
    /// is written under the key carDestroy.
    /// </summary>
    public static void GrandPrixRegist(UnityEngine.GameObject sender, OnRequest request, int carNo, int score, int chacha, int gold, int carDestory, int distance)
	{
		if (request == null)
		{
			Debug.LogError("request delegate not available");
			Debug.Break();
			return;
		}

		string url_ = baseInstance.URL + "/event/grandprix/regist";

		LitJson.JsonWriter targetJson = new LitJson.JsonWriter();
		targetJson.WriteObjectStart();
		{
			targetJson.WritePropertyName("grandprixReq");
			targetJson.WriteObjectStart();
			{
				// 계정
				targetJson.WritePropertyName(eParameter.accountSeq.ToString());
				targetJson.Write(baseInstance.accountSeq);

				// 토큰
				targetJson.WritePropertyName(eParameter.token.ToString());
				targetJson.Write(baseInstance.token);

				// 차량번호
				targetJson.WritePropertyName("carNo");
				targetJson.Write(carNo + 1);

				// 국제대회 score
                targetJson.WritePropertyName("score");
				targetJson.Write(score);

				// 국제대회 chacha
                targetJson.WritePropertyName("chacha");
				targetJson.Write(chacha);

                // 국제대회 gold
                targetJson.WritePropertyName("gold");
				targetJson.Write(gold);

                // 국제대회 carDestroy
                targetJson.WritePropertyName("carDestroy");
				targetJson.Write(carDestory);

                // 국제대회 distance
                targetJson.WritePropertyName("distance");
                targetJson.Write(distance);

			}
			targetJson.WriteObjectEnd();
		}
		targetJson.WriteObjectEnd();

		baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);
	}

	/// <summary>
	/// Like CouponUrl, but the encrypted object also carries accountSeq, and the result becomes the
	/// infoReq query value of the grand-prix info form.
	/// </summary>
	public	static	string	GrandPrixInfoWebView(string kakaoId)
	{
		string targetUrl = baseInstance.URL+"/event/grandprix/infoForm?infoReq=";

		LitJson.JsonWriter   targetJson = new LitJson.JsonWriter ();      
		targetJson.WriteObjectStart ();
		{   
			// 토큰
			PushToken(targetJson);

			// 계정
			PushAccuntSeq(targetJson);

            PushChannelCD(targetJson);
			
			// 카카오 아이디
			targetJson.WritePropertyName("channelId");
			targetJson.Write(kakaoId);           
		}
		targetJson.WriteObjectEnd ();

		Aes tAes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);

		string returnData = tAes.Encrypt(targetJson.ToString());

		targetUrl += returnData;

		return targetUrl;
	}

	/// <summary>
	/// Takes no argument. channelId is filled from the player's own gameServerUserID, not from a
	/// caller-supplied id.
	/// </summary>
	public	static	string	TurboWebView()
	{
		string targetUrl = baseInstance.URL+"/event/turbo/infoForm?infoReq=";

		LitJson.JsonWriter   targetJson = new LitJson.JsonWriter ();      
		targetJson.WriteObjectStart ();
		{   
			// 토큰
			PushToken(targetJson);

			// 계정
			PushAccuntSeq(targetJson);

            PushChannelCD(targetJson);
			
			// 카카오 아이디
			targetJson.WritePropertyName("channelId");
			targetJson.Write(SocialPlatformDataBase.instance.userData.gameServerUserID);           
		}
		targetJson.WriteObjectEnd ();

		Aes tAes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);

		string returnData = tAes.Encrypt(targetJson.ToString());

		targetUrl += returnData;

		return targetUrl;
	}

	/// <summary>
	/// Despite its name, this posts nothing. It returns the roulette winner URL with an encrypted
	/// infoReq that carries token, accountSeq, channelCd, the id and rouletteResultSeq.
	/// </summary>
	public	static	string	GlobalRankRouletteRegist(string kakaoId, long rouletteResultSeq)
    {
		string targetUrl = baseInstance.URL+"/ladder/roulette/winner/regist?infoReq=";

		LitJson.JsonWriter   targetJson = new LitJson.JsonWriter ();      
		targetJson.WriteObjectStart ();
		{   
			// 토큰
			PushToken(targetJson);

			// 계정
			PushAccuntSeq(targetJson);

            PushChannelCD(targetJson);
			
			// 카카오 아이디
			targetJson.WritePropertyName("channelId");
			targetJson.Write(kakaoId);           
            
            targetJson.WritePropertyName("rouletteResultSeq");
			targetJson.Write(rouletteResultSeq);
		}
		targetJson.WriteObjectEnd ();

		Aes tAes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);

		string returnData = tAes.Encrypt(targetJson.ToString());

		targetUrl += returnData;

		return targetUrl;
    }    

	/// <summary>
	/// Builds the grand-prix score form URL. The encrypted object carries the score as text, so
	/// 1200 is written as "1200".
	/// </summary>
	public	static	string	GrandPrixScoreWebView(int score, string kakaoId)
	{
		string targetUrl = baseInstance.URL+"/event/grandprix/registForm?infoReq=";

		LitJson.JsonWriter   targetJson = new LitJson.JsonWriter ();      
		targetJson.WriteObjectStart ();
		{   
			// 토큰
			PushToken(targetJson);

			// 계정
			PushAccuntSeq(targetJson);

            PushChannelCD(targetJson);
			
			// 카카오 아이디
			targetJson.WritePropertyName("channelId");
			targetJson.Write(kakaoId);          

			// 점수
			targetJson.WritePropertyName("score");
			// ToString makes the score a JSON string rather than a number, unlike the int score in
			// GrandPrixRegist.
			targetJson.Write(score.ToString());     
		}
		targetJson.WriteObjectEnd ();

		Aes tAes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);

		string returnData = tAes.Encrypt(targetJson.ToString());

		targetUrl += returnData;

		return targetUrl;
	}

	/// <summary>
	/// packageNo is sent unshifted, unlike the car and character numbers.
	/// </summary>
	public	static	void	BuyPackage(GameObject sender, OnRequest request, int packageNo)
	{
		if (request == null)
		{
			Debug.LogError("request delegate not available");
			Debug.Break();
			return;
		}
		
		string url_ = baseInstance.URL + "/shop/package/buy";
		
		LitJson.JsonWriter targetJson = new LitJson.JsonWriter();		
		targetJson.WriteObjectStart();
		{
			targetJson.WritePropertyName("shopReq");
			targetJson.WriteObjectStart();
			{
				// 계정
				targetJson.WritePropertyName(eParameter.accountSeq.ToString());
				targetJson.Write(baseInstance.accountSeq);

				// 토큰
				targetJson.WritePropertyName(eParameter.token.ToString());
				targetJson.Write(baseInstance.token);
				
				// 패키지 번호
				targetJson.WritePropertyName("packageNo");
				targetJson.Write(packageNo);
			}
			targetJson.WriteObjectEnd();
		}
		targetJson.WriteObjectEnd();
		
		baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);						
	}

	/// <summary>
	/// carNo is a long shifted by one, and carClass is passed through as text.
	/// </summary>
	public	static	void	BuyClass(GameObject sender, OnRequest request, long carNo, string carClass)
	{
		if (request == null)
		{
			Debug.LogError("request delegate not available");
			Debug.Break();
			return;
		}

		string url_ = baseInstance.URL + "/shop/car/buyClass";
		
		LitJson.JsonWriter targetJson = new LitJson.JsonWriter();		
		targetJson.WriteObjectStart();
		{
			targetJson.WritePropertyName("shopReq");
			targetJson.WriteObjectStart();
			{
				// 계정
				targetJson.WritePropertyName(eParameter.accountSeq.ToString());
				targetJson.Write(baseInstance.accountSeq);

				// 토큰
				targetJson.WritePropertyName(eParameter.token.ToString());
				targetJson.Write(baseInstance.token);
				
				// 차량번호
				targetJson.WritePropertyName("carNo");
				targetJson.Write(carNo + 1);
				
				// 클래스
				targetJson.WritePropertyName("carClass");
				targetJson.Write(carClass);
			}
			targetJson.WriteObjectEnd();
		}
		targetJson.WriteObjectEnd();
		
		baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);						
	}

	/// <summary>
	/// Posts eventReq with the shifted car number, so client car 0 is sent as 1.
	/// </summary>
	public static void GiveEventCar(GameObject sender, OnRequest request, int carNo)
	{
		if (request == null)
		{
			Debug.LogError("request delegate not available");
			Debug.Break();
			return;
		}

		string url_ = baseInstance.URL + "/event/car/give";
		
		LitJson.JsonWriter targetJson = new LitJson.JsonWriter();		
		targetJson.WriteObjectStart();
		{
			targetJson.WritePropertyName("eventReq");
			targetJson.WriteObjectStart();
			{
				// 계정
				targetJson.WritePropertyName(eParameter.accountSeq.ToString());
				targetJson.Write(baseInstance.accountSeq);

				// 토큰
				targetJson.WritePropertyName(eParameter.token.ToString());
				targetJson.Write(baseInstance.token);

				// 차량번호
				targetJson.WritePropertyName("carNo");
				targetJson.Write(carNo + 1);
			}
			targetJson.WriteObjectEnd();
		}
		targetJson.WriteObjectEnd();

		baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);						
	}

	/// <summary>
	/// The reward type is converted by HTTP_DormancyReward.DormancyRewardTypeToServer before
	/// sending. The carNo argument is used only when the type is Car. For example, Car with carNo 2
	/// sends carNo 3 and goldAmount 0.
	/// </summary>
	public static void DormancyReward(GameObject sender, OnRequest request, CRSystem.eDormancyRewardType eType, int carNo)
	{
		if (request == null)
		{
			Debug.LogError("request delegate not available");
			Debug.Break();
			return;
		}

		string	url_ = baseInstance.URL + "/tire/present/dormancyReward";
		
		LitJson.JsonWriter	targetJson = new LitJson.JsonWriter ();		
		targetJson.WriteObjectStart ();
		{
			targetJson.WritePropertyName("tireReq");
			targetJson.WriteObjectStart();
			{
				// 토큰
				targetJson.WritePropertyName(eParameter.token.ToString());
				targetJson.Write(baseInstance.token);

				// 계정
				targetJson.WritePropertyName(eParameter.accountSeq.ToString());
				targetJson.Write(baseInstance.accountSeq);

				// 휴면 보상 요청
				targetJson.WritePropertyName("returnUserRewardCode");
				// The server receives the converted code, not the enum's own name or number.
				targetJson.Write(HTTP_DormancyReward.DormancyRewardTypeToServer(eType));

                // A Car reward sends the shifted car number and gold 0. Every other reward type
                // sends carNo 0 and a fixed goldAmount of 10000. carNo 0 is never a valid shifted
                // number, so it cannot be mistaken for a real car.
                if (eType == CRSystem.eDormancyRewardType.Car)
                {
                    targetJson.WritePropertyName("carNo");
                    // Same +1 shift as the other car requests, applied only in this branch.
                    targetJson.Write(carNo + 1);

                    targetJson.WritePropertyName("goldAmount");
                    targetJson.Write(0);
                }
                else
                {
                    targetJson.WritePropertyName("carNo");
                    targetJson.Write(0);

                    targetJson.WritePropertyName("goldAmount");
                    targetJson.Write(10000);
                }                
			}
			targetJson.WriteObjectEnd();
		}
		targetJson.WriteObjectEnd ();
		
		baseInstance.SendPacket(url_, targetJson.ToString(), request, sender, true);		
	}
}
