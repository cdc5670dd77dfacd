// Stand-in for UnityEngine (Unity engine): WWW, a download from a URL. file:// addresses are read
// from disk at once; http(s):// addresses are fetched in the background with System.Net.Http.
using System;
using System.Collections;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable, IEnumerator
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

		readonly string address;
		readonly CancellationTokenSource cancel = new CancellationTokenSource();
		readonly object gate = new object();
		bool done;
		byte[] data = new byte[0];
		string failure;

		public WWW(string url)
		{
			if (url == null)
				throw new ArgumentNullException("url");
			address = url;
			if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
				ReadFile(url);
			else if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
				Task.Run(() => Fetch(url));
			else
				Finish(new byte[0], "Unsupported URL: " + url);
		}

		// The path a file:// URL names (percent escapes decoded; on Windows "file:///C:/x" is "C:/x").
		static string LocalPath(string url)
		{
			string path = Uri.UnescapeDataString(url.Substring("file://".Length));
			if (path.StartsWith("localhost/", StringComparison.OrdinalIgnoreCase))
				path = path.Substring("localhost".Length);
			if (path.Length >= 3 && path[0] == '/' && path[2] == ':' && char.IsLetter(path[1]))
				path = path.Substring(1);
			return path;
		}

		void ReadFile(string url)
		{
			string path = LocalPath(url);
			try
			{
				Finish(File.ReadAllBytes(path), null);
			}
			catch (Exception e)
			{
				if (e is FileNotFoundException || e is DirectoryNotFoundException)
					Finish(new byte[0], "Couldn't open file " + path);
				else
					Finish(new byte[0], e.Message);
			}
		}

		async Task Fetch(string url)
		{
			try
			{
				using (HttpResponseMessage response = await client.GetAsync(url, cancel.Token).ConfigureAwait(false))
				{
					byte[] body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					string status = null;
					if (!response.IsSuccessStatusCode)
						status = (int)response.StatusCode + " " + response.ReasonPhrase;
					Finish(body, status);
				}
			}
			catch (OperationCanceledException)
			{
				Finish(new byte[0], cancel.IsCancellationRequested ? "Request aborted" : "Request timeout");
			}
			catch (Exception e)
			{
				Exception inner = e;
				while (inner.InnerException != null)
					inner = inner.InnerException;
				Finish(new byte[0], "Cannot connect to destination host: " + inner.Message);
			}
		}

		void Finish(byte[] body, string error)
		{
			lock (gate)
			{
				if (done)
					return;
				data = body ?? new byte[0];
				failure = error;
				done = true;
			}
		}

		public string url
		{
			get { return address; }
		}

		public bool isDone
		{
			get
			{
				lock (gate)
					return done;
			}
		}

		public float progress
		{
			get { return isDone ? 1 : 0; }
		}

		// Null while all is well; what went wrong otherwise (a missing file, a refused connection,
		// an HTTP status such as "404 Not Found").
		public string error
		{
			get
			{
				lock (gate)
					return failure;
			}
		}

		// What was downloaded (empty until done).
		public byte[] bytes
		{
			get
			{
				lock (gate)
					return done ? data : new byte[0];
			}
		}

		public int bytesDownloaded
		{
			get { return bytes.Length; }
		}

		// The download as UTF-8 text ("" until done).
		public string text
		{
			get
			{
				byte[] b = bytes;
				string s = Encoding.UTF8.GetString(b);
				return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
			}
		}

		// A coroutine waits on a WWW until it is done.
		public bool keepWaiting
		{
			get { return !isDone; }
		}

		object IEnumerator.Current
		{
			get { return null; }
		}

		bool IEnumerator.MoveNext()
		{
			return keepWaiting;
		}

		void IEnumerator.Reset()
		{
			// A download cannot be waited on again from the start: there is nothing to reset.
		}

		// Stops a download still under way.
		public void Dispose()
		{
			if (!isDone)
				cancel.Cancel();
			Finish(new byte[0], "Request aborted");
		}
	}
}
