// Stands in for the Unity engine's WWW, WWWForm and Caching. Requests are real HTTP, made at once
// (so runs repeat exactly); file:// reads the file. Asset bundles are blank placeholders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		private static readonly HttpClient _client = new HttpClient(new SocketsHttpHandler { UseCookies = false, UseProxy = false }) { Timeout = TimeSpan.FromSeconds(30) };

		private byte[] _bytes = new byte[0];
		private string _error;
		private readonly Dictionary<string, string> _responseHeaders = new Dictionary<string, string>();
		private AssetBundle _assetBundle;

		public WWW(string url) : this(url, null, null)
		{
		}

		/// <summary>
		/// POSTs postData when there is some, else GETs; the headers go with the request.
		/// </summary>
		public WWW(string url, byte[] postData, Hashtable headers)
		{
			this.url = url;
			if (url.StartsWith("file://")) ReadFile(url.Substring("file://".Length));
			else Send(postData, headers);
		}

		private WWW()
		{
		}

		private string url;

		public bool isDone
		{
			// Always true here because the constructor finishes the request before it returns,
			// while in Unity the request runs in the background and isDone turns true only when it
			// ends.
			get { return true; }
		}

		/// <summary>Null on success; a message when the request failed or the server answered an HTTP error.</summary>
		public string error
		{
			get { return _error; }
		}

		public string text
		{
			get { return System.Text.Encoding.UTF8.GetString(_bytes); }
		}

		public string data
		{
			get { return text; }
		}

		public byte[] bytes
		{
			get { return _bytes; }
		}

		/// <summary>Header names in capitals, as Unity gives them.</summary>
		public Dictionary<string, string> responseHeaders
		{
			get { return _responseHeaders; }
		}

		public AssetBundle assetBundle
		{
			get { return _assetBundle; }
		}

		public ThreadPriority threadPriority { get; set; }

		/// <summary>
		/// A blank bundle, whether or not a file is there.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			WWW www = new WWW();
			www.url = url;
			www._assetBundle = new AssetBundle(url);
			return www;
		}

		public static string EscapeURL(string s)
		{
			return WebUtility.UrlEncode(s);
		}

		public static string UnEscapeURL(string s)
		{
			return WebUtility.UrlDecode(s);
		}

		/// <summary>
		/// Does nothing in this stub, while Unity's Dispose stops the request and frees it.
		/// </summary>
		public void Dispose()
		{
		}

		private void ReadFile(string path)
		{
			try
			{
				_bytes = File.ReadAllBytes(path);
			}
			catch (Exception)
			{
				_error = "Couldn't open file " + path;
			}
		}

		private void Send(byte[] postData, Hashtable headers)
		{
			try
			{
				HttpRequestMessage request = new HttpRequestMessage(postData is null ? HttpMethod.Get : HttpMethod.Post, url);
				if (postData is not null)
				{
					request.Content = new ByteArrayContent(postData);
					request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
				}
				if (headers is not null)
				{
					foreach (DictionaryEntry entry in headers)
					{
						string name = entry.Key.ToString(), value = entry.Value?.ToString() ?? "";
						if (request.Headers.TryAddWithoutValidation(name, value) || request.Content is null) continue;
						request.Content.Headers.Remove(name);
						request.Content.Headers.TryAddWithoutValidation(name, value);
					}
				}
				using HttpResponseMessage response = _client.Send(request);
				using MemoryStream body = new MemoryStream();
				response.Content.ReadAsStream().CopyTo(body);
				_bytes = body.ToArray();
				_responseHeaders["STATUS"] = "HTTP/" + response.Version + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
				foreach (KeyValuePair<string, IEnumerable<string>> header in response.Headers) AddHeader(header);
				foreach (KeyValuePair<string, IEnumerable<string>> header in response.Content.Headers) AddHeader(header);
				if (!response.IsSuccessStatusCode) _error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				_error = e.InnerException?.Message ?? e.Message;
			}
		}

		private void AddHeader(KeyValuePair<string, IEnumerable<string>> header)
		{
			string name = header.Key.ToUpperInvariant();
			if (_responseHeaders.ContainsKey(name)) return;
			foreach (string value in header.Value)
			{
				_responseHeaders[name] = value;
				break;
			}
		}
	}

	public class WWWForm
	{
		public byte[] data
		{
			// Always empty in this stub, while Unity's WWWForm.data gives the form's encoded
			// fields.
			get { return new byte[0]; }
		}

		public Hashtable headers
		{
			get
			{
				Hashtable table = new Hashtable();
				table["Content-Type"] = "application/x-www-form-urlencoded";
				return table;
			}
		}
	}

	public static class Caching
	{
		public static bool ready
		{
			get { return true; }
		}

		public static bool CleanCache()
		{
			// Returns true without clearing anything, while Unity's CleanCache deletes the cached
			// asset bundles.
			return true;
		}
	}
}
