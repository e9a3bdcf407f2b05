using System;
using DravaRel.Requests;

namespace DravaRel {
	/// <summary>
	/// The game server's client. Each request is posted through AuthWWW to serverAddress: form "cmd"
	/// is the request's command, then its own fields, and "key" the logged-in user's auth key (empty
	/// when logged out). A reply goes to the request's OnResult, then to ProcessResult, then to the
	/// caller's callback, so the callback sees the reply fully processed. ProcessResult reads:
	/// - "time": the server's clock in seconds since 1970 UTC (serverAdjustedUTC, SecondsUntil);
	/// - "user": the player, which logs the client in (kept in storage, so a new client starts
	///   logged in);
	/// - "error" {code, desc}: 401 logged out, 426 client out of date, 503 server offline (as is
	///   AuthWWW's connection error 900); desc is the message handed on.
	/// </summary>
	public class GameClient<T> where T : GameClientUser, new() {
		/// <summary>
		/// Only the live server exists; the mode changes nothing.
		/// </summary>
		public enum ServerMode {
			Live
		}

		const int LoggedOutCode = 401;
		const int OutOfDateCode = 426;
		const int ServerOfflineCode = 503;
		const string SessionKey = "session";

		public event Action OnLogin;
		public event Action OnLogout;
		public event Action<string> OnClientOutOfDate;
		public event Action<string> OnServerOffline;

		public string serverAddress { get; private set; }
		/// <summary>
		/// Values kept across launches for this server.
		/// </summary>
		public FileKeyStore storage { get; private set; }
		public T User { get; private set; }

		public bool isLoggedIn {
			get { return User != null; }
		}

		public string Username {
			get { return User == null ? null : User.username; }
		}

		/// <summary>
		/// Now on the server's clock: the local clock plus the offset of the last reply's "time".
		/// </summary>
		public MongoDate serverAdjustedUTC {
			get { return NTPDate.Now; }
		}

		public GameClient(string serverHost, ServerMode mode) {
			serverAddress = serverHost;
			storage = FileKeyStore.Get("GameClient." + serverHost, FileKeyStore.StorageType.PlayerPrefs);
			string session = storage.GetValue(SessionKey);
			if (session != null) {
				User = new T();
				User.PopulateFromJSON(new JSONWrapper(session));
			}
		}

		/// <summary>
		/// Seconds from the server's now to the date; negative once it has passed.
		/// </summary>
		public float SecondsUntil(MongoDate d) {
			return d.sec - serverAdjustedUTC.sec;
		}

		/// <summary>
		/// The same instant on the local clock.
		/// </summary>
		public MongoDate ServerToLocal(MongoDate d) {
			return d - (serverAdjustedUTC - MongoDate.NowUTC);
		}

		public void RegisterPushToken(string token) {
			Send(new PushTokenRequest(token));
		}

		public void Send(ClientRequest r) {
			Send<ClientRequest>(r, null);
		}

		public void Send<R>(R r, Action<R, AuthWWW.Result> onComplete) where R : ClientRequest {
			MongoDate requestStartTime = MongoDate.NowUTC;
			var www = new AuthWWW(serverAddress, isLoggedIn ? User.key : string.Empty);
			www.form.Add("cmd", r.GetCommand());
			r.Populate(www.form);
			Send(www);
			// Posted only now, so the fields that an override of Send(AuthWWW) adds go with it.
			www.Send(result => {
				r.OnResult(result);
				ProcessResult(result, requestStartTime);
				if (onComplete != null) {
					onComplete(r, result);
				}
			});
		}

		/// <summary>
		/// Prepares a request before it is posted; a client adds the fields every request carries.
		/// </summary>
		protected virtual void Send(AuthWWW www) {
		}

		protected virtual void ProcessResult(AuthWWW.Result result, MongoDate requestStartTime) {
			MongoDate serverTime = null;
			if (result.json != null && result.json.Get("time", ref serverTime)) {
				NTPDate.Refresh(requestStartTime, serverTime);
			}
			if (result.error == null) {
				var user = new JSONWrapper();
				if (result.json.Get("user", ref user)) {
					LogIn(user);
				}
				return;
			}
			int code = result.error.code;
			if (code == LoggedOutCode) {
				LogOut();
			} else if (code == OutOfDateCode) {
				if (OnClientOutOfDate != null) {
					OnClientOutOfDate(result.error.desc);
				}
			} else if (code == ServerOfflineCode || result.error.IsConnectionError()) {
				if (OnServerOffline != null) {
					OnServerOffline(result.error.desc);
				}
			}
		}

		/// <summary>
		/// Fills the user held, if any, so a "user" without a key keeps the key.
		/// </summary>
		void LogIn(JSONWrapper json) {
			bool wasLoggedIn = isLoggedIn;
			if (User == null) {
				User = new T();
			}
			User.PopulateFromJSON(json);
			storage.SetValue(SessionKey, User.ConvertToJSON());
			if (!wasLoggedIn && OnLogin != null) {
				OnLogin();
			}
		}

		void LogOut() {
			bool wasLoggedIn = isLoggedIn;
			User = null;
			storage.SetValue(SessionKey, null);
			if (wasLoggedIn && OnLogout != null) {
				OnLogout();
			}
		}
	}
}
