// Stand-in for the Unity engine: WWW, real HTTP GET/POST over HttpClient (and local files), with a host map (DR_HOST_MAP) that points addresses elsewhere.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient();
		internal static int pending;

		// "host[:port]" -> "host:port"; filled from DR_HOST_MAP ("a[:p]=b:q,c[:p]=d:q"), and tests may change it
		public static readonly Dictionary<string, string> HostMap = ParseHostMap(Environment.GetEnvironmentVariable("DR_HOST_MAP"));

		readonly string m_url;
		volatile bool done;
		byte[] m_bytes;
		string m_error;
		AssetBundle m_assetBundle;

		public WWW(string url) : this(url, (byte[])null) { }

		public WWW(string url, byte[] postData)
		{
			m_url = url;
			Interlocked.Increment(ref pending);
			Task.Run(() => Fetch(postData));
		}

		/// <summary>
		/// The version is ignored and nothing is cached, where Unity keeps a downloaded bundle in
		/// its cache under that version.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

		public string url { get { return m_url; } }
		public bool isDone { get { return done; } }
		/// <summary>
		/// Progress jumps from 0 to 1, where Unity reports partial progress while the download
		/// runs.
		/// </summary>
		public float progress { get { return done ? 1f : 0f; } }
		public string error { get { return done ? m_error : null; } }
		public byte[] bytes { get { return done && m_bytes != null ? m_bytes : new byte[0]; } }
		public string text { get { return Decode(bytes); } }

		public Texture2D texture
		{
			get
			{
				Texture2D t = new Texture2D();
				t.LoadImage(bytes);
				return t;
			}
		}

		// what a bundle file holds is art: the bundle answers every asset with a blank one
		public AssetBundle assetBundle
		{
			get
			{
				if (!done || m_error != null) return null;
				return m_assetBundle ?? (m_assetBundle = new AssetBundle { name = Path.GetFileNameWithoutExtension(m_url) });
			}
		}

		/// <summary>
		/// Dispose does nothing here, where Unity aborts an unfinished download.
		/// </summary>
		public void Dispose() { }

		async Task Fetch(byte[] postData)
		{
			try
			{
				string path = LocalPath(m_url);
				if (path != null)
				{
					if (File.Exists(path)) m_bytes = File.ReadAllBytes(path);
					else m_error = "Couldn't open file " + path;
					return;
				}
				HttpResponseMessage response;
				string target = MapUrl(m_url);
				if (postData == null) response = await client.GetAsync(target);
				else
				{
					ByteArrayContent content = new ByteArrayContent(postData);
					content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
					response = await client.PostAsync(target, content);
				}
				m_bytes = await response.Content.ReadAsByteArrayAsync();
				if (!response.IsSuccessStatusCode) m_error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception ex)
			{
				m_error = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
			}
			finally
			{
				done = true;
				Interlocked.Decrement(ref pending);
			}
		}

		static string LocalPath(string url)
		{
			if (url.StartsWith("file://")) return url.Substring(7);
			if (url.StartsWith("jar:file://")) return url.Substring(11);
			return !url.Contains("://") && Path.IsPathRooted(url) ? url : null;
		}

		internal static string MapUrl(string url)
		{
			Uri uri;
			if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || (uri.Scheme != "http" && uri.Scheme != "https")) return url;
			string to;
			if (!HostMap.TryGetValue(uri.Host + ":" + uri.Port, out to) && !HostMap.TryGetValue(uri.Host, out to)) return url;
			UriBuilder b = new UriBuilder(uri);
			int colon = to.LastIndexOf(':');
			if (colon > 0)
			{
				b.Host = to.Substring(0, colon);
				b.Port = int.Parse(to.Substring(colon + 1));
			}
			else b.Host = to;
			return b.Uri.AbsoluteUri;
		}

		static Dictionary<string, string> ParseHostMap(string setting)
		{
			Dictionary<string, string> map = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			if (string.IsNullOrEmpty(setting)) return map;
			foreach (string pair in setting.Split(','))
			{
				int eq = pair.IndexOf('=');
				if (eq > 0) map[pair.Substring(0, eq).Trim()] = pair.Substring(eq + 1).Trim();
			}
			return map;
		}

		internal static string Decode(byte[] data)
		{
			string s = Encoding.UTF8.GetString(data);
			return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
		}
	}
}
