// Stands for UnityHTTP's HTTP.Request: a replacement of the UnityHTTP plugin's request over
// System.Net.Http, with only the members that AuthWWW uses.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace HTTP
{
	/// <summary>
	/// An HTTP request sent in the background through one shared HttpClient (which honours the
	/// http_proxy environment variable). isDone and response are set under lock (this); response
	/// stays null when the host could not be reached after maximumRetryCount retries.
	/// </summary>
	public class Request
	{
		static readonly HttpClient client = new HttpClient();

		readonly string method;
		readonly string uri;
		readonly byte[] data;
		readonly Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		public bool isDone { get; private set; }
		public Response response { get; private set; }
		/// <summary>Kept for the caller; this replacement never caches replies.</summary>
		public bool useCache;
		public int maximumRetryCount;

		public Request(string method, string uri, byte[] data)
		{
			this.method = method;
			this.uri = uri;
			this.data = data;
		}

		public void SetHeader(string name, string value)
		{
			headers[name] = value;
		}

		public void Send()
		{
			lock (this)
			{
				isDone = false;
				response = null;
			}
			Task.Run(Run);
		}

		async Task Run()
		{
			Response result = null;
			for (int attempt = 0; attempt <= maximumRetryCount && result == null; attempt++)
			{
				try
				{
					using (var message = Build())
					using (var reply = await client.SendAsync(message).ConfigureAwait(false))
					{
						result = new Response((int)reply.StatusCode, await reply.Content.ReadAsStringAsync().ConfigureAwait(false));
					}
				}
				catch (Exception)
				{
					// The host could not be reached (or the reply broke off): try again.
				}
			}
			lock (this)
			{
				response = result;
				isDone = true;
			}
		}

		HttpRequestMessage Build()
		{
			var message = new HttpRequestMessage(new HttpMethod(method), uri);
			if (data != null)
				message.Content = new ByteArrayContent(data);
			foreach (var header in headers)
			{
				// Content headers (Content-type among them) belong on the content.
				if (message.Content != null && header.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
				{
					message.Content.Headers.Remove(header.Key);
					message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
				}
				else
				{
					message.Headers.TryAddWithoutValidation(header.Key, header.Value);
				}
			}
			return message;
		}
	}
}
