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
	public class WWW : CustomYieldInstruction, IDisposable
	{
		const string ServerBase = "https://game-server.example";
		static readonly HttpClient s_client = new HttpClient();

		string m_text;
		string m_error;
		volatile bool m_isDone;

		public WWW(string url, WWWForm form)
		{
			Start(() => new HttpRequestMessage(HttpMethod.Post, MapUrl(url)) { Content = new FormUrlEncodedContent(form.m_fields) });
		}

		// The only caller sends no body: a GET with these headers.
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			Start(() =>
			{
				HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, MapUrl(url));
				foreach (KeyValuePair<string, string> h in headers)
					request.Headers.TryAddWithoutValidation(h.Key, h.Value ?? "");
				return request;
			});
		}

		// The response body (also on an error status); null until done.
		public string text { get { return m_text; } }
		// Null on success; the status line or the failure message otherwise.
		public string error { get { return m_error; } }

		public override bool keepWaiting { get { return !m_isDone; } }

		// The request is released when it ends; this drops the response kept for the caller.
		public void Dispose() { m_text = null; m_error = null; }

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
