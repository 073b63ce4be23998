// Stand-in for Unity's WWW and WWWForm (the engine is not available here): real HTTP through HttpClient.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	// Fields for a POST body, sent form-urlencoded.
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> m_fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { m_fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
	}

	// The request starts at once; a coroutine that yields it waits until it is done.
	public class WWW : CustomYieldInstruction
	{
		const string ServerBase = "https://game-server.example";
		static readonly HttpClient s_client = new HttpClient();

		string m_text;
		string m_error;
		volatile bool m_isDone;

		public WWW(string url) : this(url, (WWWForm)null) { }

		public WWW(string url, WWWForm form)
		{
			Start(() =>
			{
				HttpRequestMessage request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, MapUrl(url));
				if (form != null)
					request.Content = new FormUrlEncodedContent(form.m_fields);
				return request;
			});
		}

		// A null body makes a GET; the headers go on the request.
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			Start(() =>
			{
				HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, MapUrl(url));
				if (postData != null)
					request.Content = new ByteArrayContent(postData);
				if (headers != null)
					foreach (KeyValuePair<string, string> h in headers)
						if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value ?? "") && request.Content != null)
							request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value ?? "");
				return request;
			});
		}

		public bool isDone { get { return m_isDone; } }
		// The response body (also on an error status); null until done.
		public string text { get { return m_text; } }
		// Null on success; the status line or the failure message otherwise.
		public string error { get { return m_error; } }

		public override bool keepWaiting { get { return !m_isDone; } }

		// The game's server base URL goes to GAME_SERVER_URL when that is set.
		static string MapUrl(string url)
		{
			string server = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
			if (!string.IsNullOrEmpty(server) && url.StartsWith(ServerBase, StringComparison.OrdinalIgnoreCase))
				return server.TrimEnd('/') + url.Substring(ServerBase.Length);
			return url;
		}

		// A bad URL ends the request at once with an error, like a failed connection.
		void Start(Func<HttpRequestMessage> makeRequest)
		{
			Task.Run(async () =>
			{
				HttpRequestMessage request = null;
				try
				{
					request = makeRequest();
					using (HttpResponseMessage response = await s_client.SendAsync(request).ConfigureAwait(false))
					{
						m_text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
						if (!response.IsSuccessStatusCode)
							m_error = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
				catch (Exception e)
				{
					m_error = e.Message;
				}
				finally
				{
					if (request != null)
						request.Dispose();
					m_isDone = true;
				}
			});
		}
	}
}
