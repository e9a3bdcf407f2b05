// Stands for the game server: a small HTTP server that records each request and answers each
// command with a set JSON reply. It holds no game rules.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace GameServer {
	/// <summary>
	/// Answers a command with the JSON that SetReply set for it, else the file "command.json" of the
	/// replies folder, else {}. Each request is added to requests before it is answered.
	/// </summary>
	public class Server : IDisposable {
		readonly HttpListener listener = new HttpListener();
		readonly string repliesFolder;
		readonly ConcurrentDictionary<string, string> replies = new ConcurrentDictionary<string, string>();

		public readonly ConcurrentQueue<RecordedRequest> requests = new ConcurrentQueue<RecordedRequest>();

		/// <summary>
		/// prefix as HttpListener takes it, such as http://127.0.0.1:8080/ or http://+:8080/.
		/// </summary>
		public Server(string prefix, string repliesFolder) {
			listener.Prefixes.Add(prefix);
			this.repliesFolder = repliesFolder;
		}

		public void Start() {
			listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		public void SetReply(string command, string json) {
			replies[command] = json;
		}

		public void Stop() {
			listener.Close();
		}

		public void Dispose() {
			Stop();
		}

		void Serve() {
			try {
				while (true) {
					Answer(listener.GetContext());
				}
			} catch (Exception) {
				// The listener was closed.
			}
		}

		void Answer(HttpListenerContext context) {
			string body;
			using (var reader = new StreamReader(context.Request.InputStream)) {
				body = reader.ReadToEnd();
			}
			var request = new RecordedRequest(ParseForm(body));
			requests.Enqueue(request);
			Console.WriteLine(request);

			var bytes = Encoding.UTF8.GetBytes(Reply(request.command ?? ""));
			context.Response.ContentType = "application/json";
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}

		string Reply(string command) {
			string json;
			if (replies.TryGetValue(command, out json)) {
				return json;
			}
			string file = Path.Combine(repliesFolder, command + ".json");
			return File.Exists(file) ? File.ReadAllText(file) : "{}";
		}

		static Dictionary<string, string> ParseForm(string body) {
			var fields = new Dictionary<string, string>();
			foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries)) {
				int equals = pair.IndexOf('=');
				string name = equals < 0 ? pair : pair.Substring(0, equals);
				string value = equals < 0 ? "" : pair.Substring(equals + 1);
				fields[WebUtility.UrlDecode(name)] = WebUtility.UrlDecode(value);
			}
			return fields;
		}
	}
}
