// Stands in for the Unity engine: WWW and WWWForm, doing real HTTP through one shared HttpClient.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient();

		readonly CancellationTokenSource cancellation = new CancellationTokenSource();
		readonly Task fetch;
		byte[] received;
		string failure;
		Texture2D loadedTexture;

		public string url { get; private set; }
		public Dictionary<string, string> responseHeaders { get; private set; } = new Dictionary<string, string>();

		public WWW(string url) : this(url, null, null, null) { }

		public WWW(string url, WWWForm form) : this(url, form.data, form.headers, form) { }

		public WWW(string url, byte[] postData) : this(url, postData, null, null) { }

		public WWW(string url, byte[] postData, Hashtable headers) : this(url, postData, headers, null) { }

		WWW(string url, byte[] postData, IDictionary headers, WWWForm form)
		{
			this.url = url;
			fetch = Task.Run(() => Fetch(postData, headers, form));
		}

		async Task Fetch(byte[] postData, IDictionary headers, WWWForm form)
		{
			try
			{
				if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
				{
					received = File.ReadAllBytes(new Uri(url).LocalPath);
					return;
				}
				using (HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url))
				{
					if (postData != null)
						request.Content = form != null ? form.Content() : new ByteArrayContent(postData);
					if (headers != null)
						foreach (DictionaryEntry header in headers)
							if (!request.Headers.TryAddWithoutValidation(header.Key.ToString(), header.Value.ToString()) && request.Content != null)
							{
								request.Content.Headers.Remove(header.Key.ToString());
								request.Content.Headers.TryAddWithoutValidation(header.Key.ToString(), header.Value.ToString());
							}
					using (HttpResponseMessage response = await client.SendAsync(request, cancellation.Token))
					{
						foreach (KeyValuePair<string, IEnumerable<string>> header in response.Headers.Concat(response.Content.Headers))
							responseHeaders[header.Key.ToUpperInvariant()] = string.Join(",", header.Value);
						received = await response.Content.ReadAsByteArrayAsync(cancellation.Token);
						if (!response.IsSuccessStatusCode)
							failure = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			}
			catch (Exception exception)
			{
				failure = exception.Message;
			}
		}

		public bool isDone { get { return fetch.IsCompleted; } }
		/// <summary>
		/// Only 0 until the request completes, then 1, while Unity reports fractional download
		/// progress.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
		public string error { get { return isDone ? failure : null; } }
		public byte[] bytes { get { return isDone && received != null ? received : new byte[0]; } }
		public string text { get { return new UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF'); } }

		public Texture2D texture
		{
			get
			{
				if (loadedTexture == null)
				{
					loadedTexture = new Texture2D(2, 2);
					// This goes through the stub LoadImage, so only a PNG response sets the size.
					// Nothing is decoded, and other image data leaves a 2×2 texture, while Unity
					// decodes PNG and JPG.
					loadedTexture.LoadImage(bytes);
				}
				return loadedTexture;
			}
		}

		public void Dispose() { cancellation.Cancel(); }
	}

	public class WWWForm
	{
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		readonly List<Tuple<string, byte[], string, string>> files = new List<Tuple<string, byte[], string, string>>();
		readonly string boundary = "----StandInBoundary" + Guid.NewGuid().ToString("N");

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }

		public void AddField(string fieldName, int value) { AddField(fieldName, value.ToString()); }

		public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null)
		{
			files.Add(Tuple.Create(fieldName, contents, fileName ?? fieldName + ".dat", mimeType ?? "application/octet-stream"));
		}

		public Dictionary<string, string> headers
		{
			get { return new Dictionary<string, string> { { "Content-Type", files.Count == 0 ? "application/x-www-form-urlencoded" : "multipart/form-data; boundary=\"" + boundary + "\"" } }; }
		}

		public byte[] data
		{
			get
			{
				if (files.Count == 0)
					return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value))));
				return Content().ReadAsByteArrayAsync().Result;
			}
		}

		internal HttpContent Content()
		{
			if (files.Count == 0)
				return new FormUrlEncodedContent(fields);
			MultipartFormDataContent content = new MultipartFormDataContent(boundary);
			foreach (KeyValuePair<string, string> field in fields)
				content.Add(new StringContent(field.Value), field.Key);
			foreach (Tuple<string, byte[], string, string> file in files)
			{
				ByteArrayContent part = new ByteArrayContent(file.Item2);
				part.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(file.Item4);
				content.Add(part, file.Item1, file.Item3);
			}
			return content;
		}
	}
}
