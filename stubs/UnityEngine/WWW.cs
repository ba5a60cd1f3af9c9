// Stand-in for the Unity engine (UnityEngine): WWW and WWWForm. A WWW makes a real HTTP request
// (GET, or POST when it has a body) with HttpClient, started at construction and finished in the
// background; coroutines wait on it with `yield return www`.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
		readonly Hashtable m_Headers = new Hashtable();

		public WWWForm() => m_Headers["Content-Type"] = "application/x-www-form-urlencoded";
		public Hashtable headers => m_Headers;
		public void AddField(string fieldName, string value) => m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
		internal List<KeyValuePair<string, string>> fields => m_Fields;
	}

	public sealed class WWW
	{
		static readonly HttpClient ms_Client = new HttpClient(new SocketsHttpHandler { UseProxy = false, UseCookies = false })
		{
			Timeout = TimeSpan.FromSeconds(30),
		};

		readonly string m_Url;
		byte[] m_Bytes = new byte[0];
		string m_Error;
		volatile bool m_IsDone;
		readonly System.Threading.ManualResetEventSlim m_Done = new System.Threading.ManualResetEventSlim(false);
		Texture2D m_Texture;

		public WWW(string url)
		{
			m_Url = url;
			Start(HttpMethod.Get, null, null);
		}

		public WWW(string url, WWWForm form)
		{
			m_Url = url;
			Start(HttpMethod.Post, new FormUrlEncodedContent(form.fields), form.headers);
		}

		public WWW(string url, byte[] postData, Hashtable headers)
		{
			m_Url = url;
			Start(postData == null ? HttpMethod.Get : HttpMethod.Post, postData == null ? null : new ByteArrayContent(postData), headers);
		}

		public bool isDone => m_IsDone;

		// A frame of the real engine lasts a while: a coroutine waiting on the request gives it up
		// to one frame's real time (1/30 s) to finish before the frame goes on.
		internal void WaitOneFrame() => m_Done.Wait(33);

		// Null on a 2xx reply; the status ("404 Not Found") or the failure's message otherwise.
		public string error => m_IsDone ? m_Error : null;
		public byte[] bytes => m_IsDone ? m_Bytes : new byte[0];
		public string text => m_IsDone ? Encoding.UTF8.GetString(m_Bytes) : "";

		// A blank placeholder: images are not decoded.
		public Texture2D texture
		{
			get
			{
				if (m_Texture == null)
				{
					m_Texture = new Texture2D();
					m_Texture.name = m_Url ?? "";
				}
				return m_Texture;
			}
		}

		void Start(HttpMethod method, HttpContent content, Hashtable headers)
		{
			HttpRequestMessage request;
			try
			{
				request = new HttpRequestMessage(method, m_Url);
				request.Content = content;
				if (headers != null)
				{
					foreach (DictionaryEntry h in headers)
					{
						AddHeader(request, h.Key.ToString(), h.Value == null ? "" : h.Value.ToString());
					}
				}
			}
			catch (Exception e)
			{
				m_Error = e.Message;
				m_IsDone = true;
				return;
			}
			Task.Run(() => Send(request));
		}

		// Headers are passed on as given (no validation), content headers on the content.
		static void AddHeader(HttpRequestMessage request, string name, string value)
		{
			if (request.Content != null && name.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
			{
				request.Content.Headers.Remove(name);
				request.Content.Headers.TryAddWithoutValidation(name, value);
				return;
			}
			request.Headers.Remove(name);
			request.Headers.TryAddWithoutValidation(name, value);
		}

		async Task Send(HttpRequestMessage request)
		{
			try
			{
				using (HttpResponseMessage response = await ms_Client.SendAsync(request).ConfigureAwait(false))
				{
					m_Bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					if (!response.IsSuccessStatusCode)
					{
						m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			}
			catch (Exception e)
			{
				m_Error = e is TaskCanceledException ? "Request timeout" : e.Message;
			}
			finally
			{
				request.Dispose();
				m_IsDone = true;
				m_Done.Set();
			}
		}
	}
}
