// Stand-in for the Android player's `plugins` object and the native Kakao, FenretoS360 and in-app-purchase plugins.
// EngineHost.androidPlugin points at Answer: every AndroidJavaObject.Call on the plugins object
// lands here, is recorded in `calls`, answers at once what the Java method returns, and calls back
// as the real plugins do, with EngineHost.UnitySendMessage (delivered on a later frame) to the
// objects "Kakao", "FenretoS", "IAP" or the dialog's return object. Sign-in answers success with
// the user and friends of stubs/accounts.json; every purchase and gift answers unpaid (the store's
// "cancelled" code) unless a test sets `paid`.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
	public static class AndroidPlugins
	{
		// One call made on the plugins object: the Java method name and its arguments.
		public sealed class Call
		{
			public readonly string name;
			public readonly object[] args;

			public Call(string name, object[] args)
			{
				this.name = name;
				this.args = args;
			}

			public override string ToString() => name + "(" + string.Join(", ", args) + ")";
		}

		// Every call made since the start or the last Clear, in order.
		public static readonly List<Call> calls = new List<Call>();

		// The userId (of stubs/accounts.json) that signs in to Kakao and FenretoS360; null: the first account.
		public static string signInUserId;

		// Whether the store answers purchases and gifts as paid. Only a test sets it; the default is
		// unpaid ("R_2001" to IAP, "PURCHASE_CANCELD" to FenretoS).
		public static bool paid;

		static bool ms_KakaoSignedIn;
		static bool ms_FenretoSSignedIn;
		static JsonElement? ms_Accounts;

		static readonly JsonSerializerOptions ms_JsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		// Forgets the recorded calls and the sign-ins of this run, and puts the settings back to
		// their defaults (first account, unpaid).
		public static void Clear()
		{
			calls.Clear();
			signInUserId = null;
			paid = false;
			ms_KakaoSignedIn = false;
			ms_FenretoSSignedIn = false;
		}

		// The last call of that method name, or null.
		public static Call Last(string name)
		{
			for (int i = calls.Count - 1; i >= 0; i--)
			{
				if (calls[i].name == name)
				{
					return calls[i];
				}
			}
			return null;
		}

		// Answers one call on the plugins object; the result is what Call<T> returns.
		public static object Answer(string method, object[] args)
		{
			calls.Add(new Call(method, args));
			string userId = _UserId();
			switch (method)
			{
			// The player and the device.
			case "getUUID":
				return "00000000-0000-4000-8000-000000000001";
			case "getAppVersion":
				return "1.0.0";
			case "getSystemSecretKey":
				// Nothing in the client calls it; the editor build derives a 20-byte SHA-1, so the same length here.
				return new byte[] { 0x53, 0x74, 0x61, 0x6e, 0x64, 0x2d, 0x69, 0x6e, 0x20, 0x73, 0x65, 0x63, 0x72, 0x65, 0x74, 0x20, 0x6b, 0x65, 0x79, 0x21 };
			case "checkHack":
				return string.Empty;
			case "systemAlertDialog":
				// (title, message, okButton, okReturnObject, okReturnMethod, cancelButton, ...): the user presses OK.
				EngineHost.UnitySendMessage((string)args[3], (string)args[4], string.Empty);
				return null;
			case "createWebView":
			case "destroyWebView":
			case "showBanner":
			case "hideBanner":
			case "showExitPop":
				return null;

			// Kakao, on the object "Kakao".
			case "getKakaoAccessToken":
				return "kakao-token-" + userId;
			case "getKakaoClientID":
				return "kakao-client-" + userId;
			case "initializeKakao":
				_Send("Kakao", ms_KakaoSignedIn ? "AreadyKakaoLogin" : "SetKakaoLogin", string.Empty);
				return null;
			case "loginKakao":
				ms_KakaoSignedIn = true;
				_Send("Kakao", "SucceedLogin", string.Empty);
				return null;
			case "localUserKakao":
				_Send("Kakao", "CompletedRecvLocalUser", _Json(_KakaoUser(_Account(userId), userId)));
				return null;
			case "friendsKakao":
				_Send("Kakao", "CompletedRecvFriends", _Json(_KakaoFriends()));
				return null;
			case "sendMessageKakao":
				_Send("Kakao", "SucceedSendMessage", string.Empty);
				return null;
			case "logoutKakao":
				ms_KakaoSignedIn = false;
				_Send("Kakao", "SucceedLogout", string.Empty);
				return null;
			case "unregisterKakao":
				ms_KakaoSignedIn = false;
				_Send("Kakao", "SucceedUnregister", string.Empty);
				return null;
			case "sendPaymentInfoKakao":
				_Send("Kakao", "SucceedSendPaymentInfo", string.Empty);
				return null;

			// The in-app-purchase plugin, on the object "IAP".
			case "initializeIAP":
				_Send("IAP", "InitializedIAP", string.Empty);
				return null;
			case "purchaseIAP":
				// (token, accountSeq, itemId)
				if (paid)
				{
					_Send("IAP", "SucceedPurchase", (string)args[2]);
				}
				else
				{
					_Send("IAP", "ErrorPurchase", "R_2001");
				}
				return null;
			case "sendPresentIAP":
				// (token, accountSeq, itemId, receiverAccountSeq)
				if (paid)
				{
					_Send("IAP", "SucceedSendPresent", _Json(new { itemId = (string)args[2], receiverAccountSeq = Convert.ToInt64(args[3]) }));
				}
				else
				{
					_Send("IAP", "ErrorPurchase", "R_2001");
				}
				return null;

			// FenretoS360, on the object "FenretoS".
			case "GetFenretoSAccessToken":
				return "fenretos-token-" + userId;
			case "GetFenretoSClientID":
				return "fenretos-client-" + userId;
			case "InitializeFenretoS":
				_Send("FenretoS", ms_FenretoSSignedIn ? "AreadyLogin" : "DoLogin", string.Empty);
				return null;
			case "Login":
				ms_FenretoSSignedIn = true;
				_Send("FenretoS", "SucceedLogin", string.Empty);
				return null;
			case "LocalUser":
				{
					JsonElement? user = _Account(userId);
					_Send("FenretoS", "SucceedGetUserInfo", _Json(new { id = userId, cn = userId, name = _Text(user, "nickname"), nick = _Text(user, "nickname"), avatar = _Text(user, "pictureUrl") }));
				}
				return null;
			case "AppFriendList":
				_Send("FenretoS", "SuccessAppFriendList", _Json(_FenretoSAppFriends()));
				return null;
			case "NoneAppFriendList":
				_Send("FenretoS", "SuccessNoneAppFriendList", _Json(_FenretoSNoneAppFriends()));
				return null;
			case "SendMessage":
				_Send("FenretoS", "SuccessSendMessage", string.Empty);
				return null;
			case "InviteFriend":
				_Send("FenretoS", "SuccessInviteFriend", string.Empty);
				return null;
			case "SendGameScore":
				return null;
			case "Logout":
				ms_FenretoSSignedIn = false;
				_Send("FenretoS", "SucceedLogout", string.Empty);
				return null;
			case "unregister":
				ms_FenretoSSignedIn = false;
				_Send("FenretoS", "SuccessUnregister", string.Empty);
				return null;
			case "InitializeIAP":
				_Send("FenretoS", "SuccessInitializedIAP", string.Empty);
				return null;
			case "Purchase":
				// (itemCode, itemName, price*100, appName, nick, rate, userID, appID, notifyURL, transactionID)
				if (paid)
				{
					_Send("FenretoS", "SuccessPurchase", _Json(new { ItemID = (string)args[0] }));
				}
				else
				{
					_Send("FenretoS", "FailPurchase", "PURCHASE_CANCELD");
				}
				return null;
			case "PurchaseSendPresent":
				// (itemCode, itemName, price*100, itemCode, appName, nick, rate, userID, appID, notifyURL, transactionID, receiverAccountSeq).
				// The client reads the item code from "userId" (src/FenretoS.cs SuccessPurchaseSendPresent).
				if (paid)
				{
					_Send("FenretoS", "SuccessPurchaseSendPresent", _Json(new { rcvAcountSeq = Convert.ToString(args[11]), userId = (string)args[0] }));
				}
				else
				{
					_Send("FenretoS", "FailPurchaseSendPresent", "PURCHASE_CANCELD");
				}
				return null;
			}
			Debug.LogWarning("AndroidPlugins: no stand-in answer for " + method);
			return null;
		}

		static void _Send(string objectName, string method, string text) => EngineHost.UnitySendMessage(objectName, method, text);

		static string _Json(object value) => JsonSerializer.Serialize(value, ms_JsonOptions);

		// The Kakao user_id is a number on the wire (the client reads it with GetLong).
		static object _KakaoId(string userId) => long.TryParse(userId, out long n) ? (object)n : userId;

		static object _KakaoUser(JsonElement? account, string userId) => new
		{
			user_id = _KakaoId(userId),
			nickname = _Text(account, "nickname"),
			friend_nickname = _Text(account, "nickname"),
			profile_image_url = _Text(account, "pictureUrl"),
			supported_device = true,
			message_blocked = false
		};

		static object _KakaoFriends()
		{
			List<object> app = new List<object>();
			foreach (string friendId in _FriendIds())
			{
				app.Add(_KakaoUser(_Account(friendId), friendId));
			}
			List<object> other = new List<object>();
			foreach (JsonElement friend in _NoneAppFriends())
			{
				other.Add(_KakaoUser(friend, _Text(friend, "userId")));
			}
			return new { app_friends_info = app, friends_info = other };
		}

		static object _FenretoSAppFriends()
		{
			List<object> data = new List<object>();
			foreach (string friendId in _FriendIds())
			{
				JsonElement? friend = _Account(friendId);
				data.Add(new { id = friendId, cn = friendId, nick = _Text(friend, "nickname"), avatar = _Text(friend, "pictureUrl") });
			}
			return new { app_friends_info = new[] { new { data = data } } };
		}

		static object _FenretoSNoneAppFriends()
		{
			List<object> data = new List<object>();
			foreach (JsonElement friend in _NoneAppFriends())
			{
				string friendId = _Text(friend, "userId");
				// accounts.json has no phone numbers: a fixed one made from the userId.
				string digits = friendId.Length > 8 ? friendId.Substring(friendId.Length - 8) : friendId.PadLeft(8, '0');
				data.Add(new { qid = friendId, phone = "138" + digits, nick = _Text(friend, "nickname"), is_invited = false });
			}
			return new { data = data };
		}

		// The userId that signs in: the setting, or the first account's.
		static string _UserId()
		{
			if (!string.IsNullOrEmpty(signInUserId))
			{
				return signInUserId;
			}
			foreach (JsonElement account in _Accounts())
			{
				return _Text(account, "userId");
			}
			return string.Empty;
		}

		static List<string> _FriendIds()
		{
			List<string> ids = new List<string>();
			JsonElement? user = _Account(_UserId());
			if (user.HasValue && user.Value.TryGetProperty("friends", out JsonElement friends) && friends.ValueKind == JsonValueKind.Array)
			{
				foreach (JsonElement id in friends.EnumerateArray())
				{
					ids.Add(id.ToString());
				}
			}
			return ids;
		}

		static List<JsonElement> _NoneAppFriends()
		{
			List<JsonElement> list = new List<JsonElement>();
			JsonElement? user = _Account(_UserId());
			if (user.HasValue && user.Value.TryGetProperty("nonAppFriends", out JsonElement friends) && friends.ValueKind == JsonValueKind.Array)
			{
				list.AddRange(friends.EnumerateArray());
			}
			return list;
		}

		// The account of that userId, or null (a friend missing from the file has only its id).
		static JsonElement? _Account(string userId)
		{
			foreach (JsonElement account in _Accounts())
			{
				if (_Text(account, "userId") == userId)
				{
					return account;
				}
			}
			return null;
		}

		static string _Text(JsonElement? element, string key)
		{
			if (element.HasValue && element.Value.ValueKind == JsonValueKind.Object && element.Value.TryGetProperty(key, out JsonElement value) && value.ValueKind != JsonValueKind.Null)
			{
				return value.ToString();
			}
			return string.Empty;
		}

		// The "accounts" array of accounts.json beside the program, read once.
		static IEnumerable<JsonElement> _Accounts()
		{
			if (!ms_Accounts.HasValue)
			{
				string path = Path.Combine(AppContext.BaseDirectory, "accounts.json");
				using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(path)))
				{
					ms_Accounts = document.RootElement.GetProperty("accounts").Clone();
				}
			}
			return ms_Accounts.Value.EnumerateArray();
		}
	}
}
