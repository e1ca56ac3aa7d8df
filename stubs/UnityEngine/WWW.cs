// Stand-in for the Unity engine (UnityEngine): WWW, a real HTTP request (HttpClient) started by the constructor.
// A coroutine that yields it resumes in the first frame after the answer came.
using System;
using System.Collections;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		/// <summary>
		/// Requests give up after 30 seconds here; Unity's WWW sets no such timeout.
		/// </summary>
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds (30) };
		readonly Task task;
		byte[] body = new byte[0];
		string failure;
		Texture2D tex;

		public WWW (string url) : this (url, null, null) { }
		public WWW (string url, byte[] postData) : this (url, postData, null) { }
		public WWW (string url, byte[] postData, Hashtable headers)
		{
			this.url = url;
			var request = new HttpRequestMessage (postData == null ? HttpMethod.Get : HttpMethod.Post, url);
			if (postData != null) {
				request.Content = new ByteArrayContent (postData);
				request.Content.Headers.TryAddWithoutValidation ("Content-Type", "application/x-www-form-urlencoded");
			}
			if (headers != null)
				foreach (DictionaryEntry h in headers) {
					string k = h.Key.ToString (), v = h.Value == null ? "" : h.Value.ToString ();
					if (request.Content != null && k.StartsWith ("Content-", StringComparison.OrdinalIgnoreCase)) {
						request.Content.Headers.Remove (k);
						request.Content.Headers.TryAddWithoutValidation (k, v);
					} else request.Headers.TryAddWithoutValidation (k, v);
				}
			task = Send (request);
		}
		async Task Send (HttpRequestMessage request)
		{
			try {
				using (HttpResponseMessage r = await client.SendAsync (request).ConfigureAwait (false)) {
					body = await r.Content.ReadAsByteArrayAsync ().ConfigureAwait (false);
					if (!r.IsSuccessStatusCode) failure = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
			} catch (Exception e) {
				failure = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
		}

		public string url { get; private set; }
		public bool isDone { get { return task.IsCompleted; } }
		public string error { get { return isDone ? failure : null; } }
		public byte[] bytes { get { return isDone ? body : new byte[0]; } }
		public string text { get { return isDone ? System.Text.Encoding.UTF8.GetString (body) : ""; } }
		// A Texture2D of the image's size (PNG, JPEG or GIF body), else an empty one.
		public Texture2D texture {
			get {
				// Unlike Unity, which decodes the image's pixels, this reads only the width and
				// height from the header.
				if (tex != null || !isDone) return tex ?? new Texture2D (0, 0);
				byte[] b = body;
				int w = 0, h = 0;
				if (b.Length > 24 && b[0] == 0x89 && b[1] == 'P') { w = ReadBigEndian (b, 16, 4); h = ReadBigEndian (b, 20, 4); }
				else if (b.Length > 10 && b[0] == 'G' && b[1] == 'I' && b[2] == 'F') { w = b[6] | b[7] << 8; h = b[8] | b[9] << 8; }
				else if (b.Length > 4 && b[0] == 0xFF && b[1] == 0xD8)
					for (int i = 2; i + 9 < b.Length && b[i] == 0xFF; i += 2 + ReadBigEndian (b, i + 2, 2))
						if (b[i + 1] >= 0xC0 && b[i + 1] <= 0xC3) { h = ReadBigEndian (b, i + 5, 2); w = ReadBigEndian (b, i + 7, 2); break; }
				return tex = new Texture2D (w, h);
			}
		}
		static int ReadBigEndian (byte[] b, int at, int n)
		{
			int v = 0;
			for (int i = 0; i < n; i++) v = v << 8 | b[at + i];
			return v;
		}
		public static string EscapeURL (string s) { return Uri.EscapeDataString (s); }
		/// <summary>
		/// Does nothing, whereas Unity's Dispose aborts a running download.
		/// </summary>
		public void Dispose () { }
	}
}
