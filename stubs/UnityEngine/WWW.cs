// Stand-in for UnityEngine.WWW: a real HTTP GET in the background, polled by coroutines.
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		/// <summary>Stand-in setting: when set (e.g. "http://127.0.0.1:5000"), every request goes to that host, keeping path and query.</summary>
		public static string redirectHost;

		readonly Task<byte[]> request;
		string failure;

		public WWW(string url)
		{
			request = Fetch(Redirect(url));
		}

		public bool isDone { get { return request.IsCompleted; } }
		public string error { get { return isDone ? failure : null; } }
		public byte[] bytes { get { return isDone && failure == null ? request.Result : new byte[0]; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
		/// <summary>
		/// Gives a blank 2x2 texture whenever any bytes arrived and never decodes them, whereas
		/// Unity's WWW builds the texture from the downloaded image data.
		/// </summary>
		public Texture2D texture { get { return bytes.Length > 0 ? new Texture2D(2, 2) : null; } }

		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }

		static string Redirect(string url)
		{
			Uri uri;
			if (string.IsNullOrEmpty(redirectHost) || !Uri.TryCreate(url, UriKind.Absolute, out uri)) return url;
			return redirectHost.TrimEnd('/') + uri.PathAndQuery;
		}

		async Task<byte[]> Fetch(string address)
		{
			try
			{
				using (var response = await client.GetAsync(address))
				{
					if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
					return await response.Content.ReadAsByteArrayAsync();
				}
			}
			catch (Exception e)
			{
				failure = e.Message;
				return new byte[0];
			}
		}
	}
}
