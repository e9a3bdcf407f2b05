// Stand-in for the Unity engine's WWW: posts its form through System.Net.Http (which honours the
// http_proxy environment variable); a coroutine that yields it waits until the reply is in.
using System;
using System.Net.Http;

namespace UnityEngine {
	public class WWW : YieldInstruction {
		static readonly HttpClient client = new HttpClient();
		volatile bool done;

		public string text { get; private set; }
		/// <summary>
		/// Null after a reply of status 200 to 399.
		/// </summary>
		public string error { get; private set; }

		public WWW(string url, WWWForm form) {
			var content = new ByteArrayContent(form.data);
			content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
			client.PostAsync(url, content).ContinueWith(task => {
				try {
					var reply = task.Result;
					text = reply.Content.ReadAsStringAsync().Result;
					if ((int)reply.StatusCode >= 400) error = (int)reply.StatusCode + " " + reply.ReasonPhrase;
				} catch (Exception e) {
					text = "";
					error = e.GetBaseException().Message;
				}
				done = true;
			});
		}

		internal override bool keepWaiting { get { return !done; } }
	}
}
