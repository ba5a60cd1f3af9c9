// Stand-in for the game server: the HTTP side. A plain server on 127.0.0.1 that answers the paths
// the game's client calls (see shared/jobs/net.md) from the small in-memory record of
// stubs/accounts.json. Not a rebuild of the real server.
//
// Protocol, as the client does it (src/Generic_HTTP.cs, src/NetDispatcher.cs, src/Generic_HTTP_Recv.cs):
// - every request is a POST whose body is {"<wrapperReq>": {fields}} or a bare {};
// - Content-Type application/crypto+json: the body is Aes(cryptoKey, initialVector).Encrypt(json),
//   application/json: the body is plain;
// - login, the service check and the notice are plain both ways; every other reply is encrypted
//   with the session key when its request was (the client decrypts every such reply, and Aes with
//   an empty key is the identity, so a plain request gets a plain reply);
// - a reply is a flat object: success, errorCode on failure, token, payload fields.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

/// <summary>
/// Stand-in for the game server. Start() listens on http://127.0.0.1:port/ only; every request is
/// handled on one thread, one at a time, and recorded in Requests.
/// </summary>
public partial class GameServer : IDisposable
{
	/// <summary>
	/// One request as the server received it: the path and the decoded (decrypted) JSON text.
	/// </summary>
	public class ReceivedRequest
	{
		public string path;
		public string json;
		/// <summary>True when the body arrived as application/crypto+json.</summary>
		public bool isCrypto;
		/// <summary>False when the body carried a token that was not the account's current one.</summary>
		public bool tokenMatched = true;

		/// <summary>The decoded body as a JSON tree (null when the text is not JSON).</summary>
		public JsonNode body
		{
			get
			{
				try
				{
					return JsonNode.Parse(json);
				}
				catch (JsonException)
				{
					return null;
				}
			}
		}

		public override string ToString()
		{
			return path + " " + json;
		}
	}

	// Error codes. The first group is acted on by the client; the rest are the stand-in's own and
	// only end in the client's generic failure handling.
	public const string ErrorBlocked = "SVC_1001";
	public const string ErrorWithdrawing = "SVC_1002";
	public const string ErrorNotEnoughGold = "SVC_5002";
	public const string ErrorNotEnoughTrophy = "SVC_5015";
	/// <summary>A gacha retry of a class S car; the client shows this code itself in that case.</summary>
	public const string ErrorGotyaRetryMaxClass = "SVC_5008";
	/// <summary>Already rewarded (last week's rank, the ladder reward, a versus reward).</summary>
	public const string ErrorRankAlreadyRewarded = "SVC_8012";
	/// <summary>No reward (rank below 3rd, or in no ladder group).</summary>
	public const string ErrorRankNoReward = "SVC_8013";
	/// <summary>Too few ladder points for a roulette spin.</summary>
	public const string ErrorNotEnoughPoint = "SVC_8017";
	/// <summary>No roulette prize won yet (the client skips the prize list).</summary>
	public const string ErrorNoPrize = "SVC_8018";
	/// <summary>A grand prix entry that does not beat the best one.</summary>
	public const string ErrorGrandPrixNotBest = "GPX_1000";
	public const string ErrorInspection = "SVC_9001";
	public const string ErrorNoAccount = "SVC_1000";
	public const string ErrorNotFound = "SVC_4004";
	/// <summary>Already owned, equipped, at the top level or class, or already claimed.</summary>
	public const string ErrorAlreadyDone = "SVC_4009";
	/// <summary>Too few items or tires, or no free skill slot.</summary>
	public const string ErrorNotEnough = "SVC_4010";
	/// <summary>A purchase confirmed without a confirmed store receipt.</summary>
	public const string ErrorNoReceipt = "SVC_4020";
	public const string ErrorBadRequest = "SVC_9999";

	/// <summary>How a path is sent and answered.</summary>
	[Flags]
	protected enum eRoute
	{
		Crypto = 0,
		/// <summary>Plain both ways, whatever the Content-Type says (login, check, notice).</summary>
		Plain = 1,
		/// <summary>The body carries no session fields, so no account is looked up.</summary>
		NoSession = 2,
		/// <summary>The client does not apply a token from this reply, so the token is not renewed.</summary>
		KeepToken = 4,
	}

	protected delegate JsonObject Handler(Request request);

	protected class Route
	{
		public string m_Wrapper;
		public Handler m_Handler;
		public eRoute m_Flags;
	}

	/// <summary>
	/// What a handler gets: the path, the fields inside the wrapper object and the account named by
	/// the body's accountSeq (null for NoSession paths; login sets it).
	/// </summary>
	protected class Request
	{
		public string path;
		public JsonObject body;
		public Account account;

		public JsonNode Get(string key)
		{
			JsonNode node;
			if (body.TryGetPropertyValue(key, out node))
			{
				return node;
			}
			return null;
		}

		public bool Has(string key)
		{
			return body.ContainsKey(key);
		}

		public long GetLong(string key)
		{
			return ToLong(Get(key));
		}

		public int GetInt(string key)
		{
			return (int)ToLong(Get(key));
		}

		public string GetString(string key)
		{
			JsonValue value = Get(key) as JsonValue;
			string text;
			if (value != null && value.TryGetValue<string>(out text))
			{
				return text;
			}
			return value == null ? string.Empty : value.ToJsonString();
		}

		public bool GetBool(string key)
		{
			JsonValue value = Get(key) as JsonValue;
			bool flag;
			if (value != null && value.TryGetValue<bool>(out flag))
			{
				return flag;
			}
			return false;
		}

		public List<long> GetLongList(string key)
		{
			List<long> list = new List<long>();
			JsonArray array = Get(key) as JsonArray;
			if (array != null)
			{
				foreach (JsonNode item in array)
				{
					list.Add(ToLong(item));
				}
			}
			return list;
		}

		public List<string> GetStringList(string key)
		{
			List<string> list = new List<string>();
			JsonArray array = Get(key) as JsonArray;
			if (array != null)
			{
				foreach (JsonNode item in array)
				{
					JsonValue value = item as JsonValue;
					string text;
					if (value != null && value.TryGetValue<string>(out text))
					{
						list.Add(text);
					}
					else if (item != null)
					{
						list.Add(item.ToJsonString());
					}
				}
			}
			return list;
		}
	}

	/// <summary>Reads a JSON number (or a numeric string) as a long; anything else is 0.</summary>
	protected static long ToLong(JsonNode node)
	{
		JsonValue value = node as JsonValue;
		if (value == null)
		{
			return 0;
		}
		long number;
		if (value.TryGetValue<long>(out number))
		{
			return number;
		}
		double real;
		if (value.TryGetValue<double>(out real))
		{
			return (long)real;
		}
		string text;
		if (value.TryGetValue<string>(out text) && long.TryParse(text, out number))
		{
			return number;
		}
		return 0;
	}

	protected static readonly JsonSerializerOptions ms_JsonOptions = new JsonSerializerOptions
	{
		IncludeFields = true,
		PropertyNameCaseInsensitive = true,
		ReadCommentHandling = JsonCommentHandling.Skip,
		AllowTrailingCommas = true,
		// Korean and other text goes out as it is, not as \u escapes.
		Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
	};

	private readonly int m_Port;
	private readonly string m_AccountsPath;
	private readonly object m_Lock = new object();
	private readonly Dictionary<string, Route> m_Routes = new Dictionary<string, Route>();
	private readonly List<ReceivedRequest> m_Requests = new List<ReceivedRequest>();
	private readonly string m_CryptoKey;
	private readonly string m_InitialVector;
	private HttpListener m_Listener;
	private Thread m_Thread;
	private AccountStore m_Store;
	private long m_NextToken;
	private long m_NextSerial = 1000;

	/// <summary>
	/// Loads the accounts at once (so a bad file fails here, not on the first request); Start()
	/// begins listening.
	/// </summary>
	public GameServer(int port, string accountsPath)
	{
		m_Port = port;
		m_AccountsPath = accountsPath;
		m_Store = AccountStore.Load(accountsPath);
		m_CryptoKey = _RandomHex(32);
		m_InitialVector = _RandomHex(16);
		m_NextToken = 100000000000L + RandomNumberGenerator.GetInt32(1, 1000000000);
		LogWriter = Console.Out;

		_RegisterAuthUser();
		_RegisterCarsSkills();
		_RegisterDrivers();
		_RegisterShop();
		_RegisterSocial();
		_RegisterPlay();
		_RegisterLadder();
	}

	public int Port { get { return m_Port; } }
	/// <summary>The URL base the client's settings should point at, e.g. http://127.0.0.1:8080.</summary>
	public string Url { get { return "http://127.0.0.1:" + m_Port; } }
	/// <summary>The session key handed out by login; one per server run.</summary>
	public string CryptoKey { get { return PlainSession ? string.Empty : m_CryptoKey; } }
	public string InitialVector { get { return PlainSession ? string.Empty : m_InitialVector; } }
	/// <summary>When set before login, login hands out an empty key and IV and the session runs plain.</summary>
	public bool PlainSession { get; set; }
	/// <summary>Where the one-line log of each request goes; null keeps it quiet.</summary>
	public TextWriter LogWriter { get; set; }
	public bool IsRunning { get { return m_Listener != null && m_Listener.IsListening; } }
	/// <summary>The server-wide data (service check, notice, feature switches, messages, ...).</summary>
	public ServerSettings Settings { get { return m_Store.server; } }
	public IReadOnlyList<Account> Accounts { get { return m_Store.accounts; } }

	public Account FindAccount(string userId)
	{
		lock (m_Lock)
		{
			return m_Store.FindByUserId(userId);
		}
	}

	public Account FindAccount(long accountSeq)
	{
		lock (m_Lock)
		{
			return m_Store.FindBySeq(accountSeq);
		}
	}

	/// <summary>A copy of the requests received so far, oldest first.</summary>
	public IReadOnlyList<ReceivedRequest> Requests
	{
		get
		{
			lock (m_Lock)
			{
				return m_Requests.ToArray();
			}
		}
	}

	/// <summary>The requests received on one path, oldest first.</summary>
	public List<ReceivedRequest> RequestsTo(string path)
	{
		List<ReceivedRequest> found = new List<ReceivedRequest>();
		lock (m_Lock)
		{
			foreach (ReceivedRequest request in m_Requests)
			{
				if (request.path == path)
				{
					found.Add(request);
				}
			}
		}
		return found;
	}

	public void ClearRequests()
	{
		lock (m_Lock)
		{
			m_Requests.Clear();
		}
	}

	/// <summary>Drops every change the requests made and reads the accounts file again.</summary>
	public void ResetAccounts()
	{
		lock (m_Lock)
		{
			m_Store = AccountStore.Load(m_AccountsPath);
		}
	}

	/// <summary>Encrypts text the way the client does with the session key (for tests).</summary>
	public string Encrypt(string text)
	{
		return new Aes(CryptoKey, InitialVector).Encrypt(text);
	}

	public string Decrypt(string text)
	{
		return new Aes(CryptoKey, InitialVector).Decrypt(text);
	}

	public void Start()
	{
		if (m_Listener != null)
		{
			return;
		}
		m_Listener = new HttpListener();
		m_Listener.Prefixes.Add(Url + "/");
		m_Listener.Start();
		m_Thread = new Thread(_Run);
		m_Thread.IsBackground = true;
		m_Thread.Name = "GameServer";
		m_Thread.Start();
		_Log("listening on " + Url + ", accounts " + m_AccountsPath);
	}

	public void Stop()
	{
		if (m_Listener == null)
		{
			return;
		}
		HttpListener listener = m_Listener;
		m_Listener = null;
		try
		{
			listener.Stop();
			listener.Close();
		}
		catch (ObjectDisposedException)
		{
		}
		if (m_Thread != null && m_Thread != Thread.CurrentThread)
		{
			m_Thread.Join(5000);
		}
		m_Thread = null;
	}

	public void Dispose()
	{
		Stop();
	}

	protected void _Route(string path, string wrapper, Handler handler, eRoute flags)
	{
		Route route = new Route();
		route.m_Wrapper = wrapper;
		route.m_Handler = handler;
		route.m_Flags = flags;
		m_Routes[path] = route;
	}

	protected void _Route(string path, string wrapper, Handler handler)
	{
		_Route(path, wrapper, handler, eRoute.Crypto);
	}

	/// <summary>The paths this stand-in answers.</summary>
	public IEnumerable<string> Paths { get { return m_Routes.Keys; } }

	private void _Run()
	{
		HttpListener listener = m_Listener;
		while (listener != null && listener.IsListening)
		{
			HttpListenerContext context;
			try
			{
				context = listener.GetContext();
			}
			catch (Exception)
			{
				// Stop() closes the listener, which ends GetContext with an exception.
				break;
			}
			try
			{
				_Handle(context);
			}
			catch (Exception e)
			{
				_Log("error: " + e);
				try
				{
					context.Response.StatusCode = 500;
					context.Response.Close();
				}
				catch (Exception)
				{
				}
			}
		}
	}

	private void _Handle(HttpListenerContext context)
	{
		HttpListenerRequest httpRequest = context.Request;
		string path = httpRequest.Url.AbsolutePath;
		string text;
		using (StreamReader reader = new StreamReader(httpRequest.InputStream, Encoding.UTF8))
		{
			text = reader.ReadToEnd();
		}
		string contentType = httpRequest.ContentType ?? string.Empty;

		if (httpRequest.HttpMethod == "GET")
		{
			// Lets a starter see whether a server is already up.
			_Write(context, path == "/" ? 200 : 404, "text/plain", "game-server stand-in");
			return;
		}
		// The game log (src/Generic_HTTP_Log.cs) posts a form and reads no reply.
		if (path == "/log" || contentType.StartsWith("application/x-www-form-urlencoded"))
		{
			_Record(path, text, false, true);
			_Write(context, 200, "text/plain", "OK");
			return;
		}

		Route route;
		if (m_Routes.TryGetValue(path, out route) == false)
		{
			_Log("no handler for " + path);
			_Record(path, text, false, true);
			_Write(context, 404, "text/plain", "no handler for " + path);
			return;
		}

		bool isPlainRoute = (route.m_Flags & eRoute.Plain) != 0;
		bool isCrypto = contentType.Contains("crypto") && isPlainRoute == false;
		string json = text;
		if (isCrypto)
		{
			try
			{
				json = Decrypt(text);
			}
			catch (Exception)
			{
				_Log(path + ": the body does not decrypt with this run's session key");
				_Record(path, text, true, true);
				_Write(context, 400, "text/plain", "body does not decrypt");
				return;
			}
		}

		JsonObject reply;
		bool tokenMatched = true;
		lock (m_Lock)
		{
			reply = _Answer(path, route, json, out tokenMatched);
			_Record(path, json, isCrypto, tokenMatched);
		}

		string replyText = reply.ToJsonString(ms_JsonOptions);
		_Log(path + (tokenMatched ? "" : " (old token)") + " <- " + json + " -> " + replyText);
		if (isCrypto)
		{
			_Write(context, 200, "application/crypto+json", Encrypt(replyText));
		}
		else
		{
			_Write(context, 200, "application/json", replyText);
		}
	}

	/// <summary>
	/// Unwraps the body, finds the account, checks the token, runs the handler and puts a new token
	/// in a successful reply.
	/// </summary>
	private JsonObject _Answer(string path, Route route, string json, out bool tokenMatched)
	{
		tokenMatched = true;
		JsonObject root;
		try
		{
			root = JsonNode.Parse(string.IsNullOrEmpty(json) ? "{}" : json) as JsonObject;
		}
		catch (JsonException)
		{
			root = null;
		}
		if (root == null)
		{
			return _Fail(ErrorBadRequest);
		}

		Request request = new Request();
		request.path = path;
		request.body = _Unwrap(path, root, route.m_Wrapper);

		if ((route.m_Flags & eRoute.NoSession) == 0)
		{
			request.account = m_Store.FindBySeq(request.GetLong("accountSeq"));
			if (request.account == null)
			{
				_Log(path + ": no account " + request.GetString("accountSeq"));
				return _Fail(ErrorNoAccount);
			}
			// A mismatch is only noted: the client has no handling for it, and a resend after a
			// transport error carries the token of the first try.
			if (request.Has("token") && request.GetLong("token") != request.account.token)
			{
				tokenMatched = false;
			}
		}

		JsonObject reply = route.m_Handler(request);
		bool success = reply["success"] != null && reply["success"].GetValue<bool>();
		if (success && request.account != null && reply.ContainsKey("token") == false)
		{
			if ((route.m_Flags & eRoute.KeepToken) == 0)
			{
				request.account.token = _NewToken();
			}
			reply["token"] = request.account.token;
		}
		return reply;
	}

	/// <summary>
	/// Returns the fields inside the wrapper object. A bare {} (or a missing wrapper) gives the root
	/// itself; a missing wrapper is logged, since the wrapper names are part of the wire format.
	/// </summary>
	private JsonObject _Unwrap(string path, JsonObject root, string wrapper)
	{
		if (wrapper == null)
		{
			return root;
		}
		JsonObject inner = root[wrapper] as JsonObject;
		if (inner != null)
		{
			return inner;
		}
		if (root.Count > 0)
		{
			_Log(path + ": expected the wrapper \"" + wrapper + "\"");
			foreach (KeyValuePair<string, JsonNode> pair in root)
			{
				if (pair.Value is JsonObject)
				{
					return (JsonObject)pair.Value;
				}
			}
		}
		return root;
	}

	private void _Record(string path, string json, bool isCrypto, bool tokenMatched)
	{
		ReceivedRequest record = new ReceivedRequest();
		record.path = path;
		record.json = json;
		record.isCrypto = isCrypto;
		record.tokenMatched = tokenMatched;
		lock (m_Lock)
		{
			m_Requests.Add(record);
		}
	}

	private static void _Write(HttpListenerContext context, int status, string contentType, string text)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(text);
		context.Response.StatusCode = status;
		context.Response.ContentType = contentType;
		context.Response.ContentLength64 = bytes.Length;
		context.Response.OutputStream.Write(bytes, 0, bytes.Length);
		context.Response.Close();
	}

	private void _Log(string line)
	{
		TextWriter writer = LogWriter;
		if (writer != null)
		{
			writer.WriteLine("[GameServer] " + line);
		}
	}

	protected long _NewToken()
	{
		m_NextToken += 1 + RandomNumberGenerator.GetInt32(1, 1000);
		return m_NextToken;
	}

	/// <summary>A number unique in this run: billing nonces, roulette results, race values.</summary>
	protected long _NextSerial()
	{
		return ++m_NextSerial;
	}

	private static string _RandomHex(int length)
	{
		return Convert.ToHexString(RandomNumberGenerator.GetBytes(length / 2));
	}

	protected static JsonObject _Ok()
	{
		JsonObject reply = new JsonObject();
		reply["success"] = true;
		return reply;
	}

	protected static JsonObject _Fail(string errorCode)
	{
		JsonObject reply = new JsonObject();
		reply["success"] = false;
		reply["errorCode"] = errorCode;
		return reply;
	}

	/// <summary>A record object (car, item, present, ...) as JSON; its field names are the wire keys.</summary>
	protected static JsonNode _ToNode(object value)
	{
		return JsonSerializer.SerializeToNode(value, value.GetType(), ms_JsonOptions);
	}

	/// <summary>A list of record objects as a JSON array.</summary>
	protected static JsonArray _ToArray<T>(IEnumerable<T> items)
	{
		JsonArray array = new JsonArray();
		if (items != null)
		{
			foreach (T item in items)
			{
				array.Add(_ToNode(item));
			}
		}
		return array;
	}

	/// <summary>Server time as the client parses it: "yyyy-MM-dd HH:mm:ss", UTC.</summary>
	protected static string _Now()
	{
		return DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss");
	}

	/// <summary>The start of next week (next Monday, 00:00), in the given format.</summary>
	protected static string _NextWeekStart(string format)
	{
		DateTime today = DateTime.Today;
		int days = ((int)DayOfWeek.Monday - (int)today.DayOfWeek + 7) % 7;
		if (days == 0)
		{
			days = 7;
		}
		return today.AddDays(days).ToString(format);
	}
}
