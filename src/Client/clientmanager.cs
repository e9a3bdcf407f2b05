/*
 * Keeps the client polling the server and reacting to session events. Init stores the client and
 * creates the component, whose Update sends an OutpostRequest as a ping every PingTime seconds
 * while logged in, plus at times queued through SchedulePing. It opens the username window when
 * logged out, shows a waiting window and retries when the server is offline, and leaves for a
 * separate scene when the client is out of date. OnGUI shows the server address when it is not an
 * api host.
 */
using UnityEngine;
using System.Collections.Generic;
using Client;


namespace Client
{
	public class ClientManager : StaticScript
	{
		public const float PingTime = 50.0f;
		public const int MinPingDistance = 2;

		public static LanmeLinClient client { get; private set; } 
		private static TimedEvent pingEvent = new TimedEvent();

		/// <summary>
		/// Future times to ping at; SchedulePing merges entries within MinPingDistance of each
		/// other.
		/// </summary>
		private static List<MongoDate> pings = new List<MongoDate>();
		
		/// <summary>
		/// client must be set before AddComponent, since Unity runs OnEnable during AddComponent
		/// and OnEnable subscribes to client events.
		/// </summary>
		public static void Init(LanmeLinClient clientInstance)
		{
			client = clientInstance;
			new GameObject("ClientManager").AddComponent<ClientManager>();
		}
		
		public static void SchedulePing(MongoDate date) {
			
			// Times already due or past are dropped.
			if (client.SecondsUntil(date) <= 0)
				return;
			
			// Merges with the first entry less than 2 seconds away, keeping the later time; e.g.
			// 100 and 101 merge to 101, while 100 and 102 both stay.
			var match = pings.Find(ping => Mathf.Abs(ping.sec - date.sec) < MinPingDistance);
			
			if (match != null) {
				pings.Remove(match);
				date = date.sec > match.sec ? new MongoDate(date.sec) : new MongoDate(match.sec);
			}
			
			pings.Add(date);
		}
		
		void Start()
		{
			if (client.isLoggedIn) {
				SendPing();
			}
		}
		
		void HandleServerOffline(string reason)
		{
			if (!client.isLoggedIn)
				return;
			
			Windows.LoadingWindow.Hide();
			Windows.WaitingWindow.Show(reason);
			
			// Queues a retry ping 20 seconds from now.
			SchedulePing(client.serverAdjustedUTC.AddSeconds(20));
		}
		
		void HanleClientOutOfDate(string message)
		{
			Windows.LoadingWindow.Hide();
			// Destroys the StaticScripts object before loading the out-of-date scene.
			var staticGo = GameObject.Find ("StaticScripts");
			if (staticGo != null) {
				Destroy(staticGo);
			}
			
			Application.LoadLevel("OldVersionWindow");
		}
		
		void SendPing() {
			
			// Restarts the periodic timer so the next regular ping is PingTime after this one.
			pingEvent.Reset();
			
			client.Send(new OutpostRequest());
		}

		void Update()
		{
			// All due entries are removed at once, so several due in one frame send a single ping.
			int expiredPings = pings.RemoveAll(ping => client.SecondsUntil(ping) <= 0);
			if (expiredPings > 0) {
				SendPing();
			}
			
			if (pingEvent.secondsSinceUpdate >= PingTime && client.isLoggedIn) {
				SendPing();
			} else if (pingEvent.secondsSinceUpdate >= PingTime && !client.isLoggedIn) {
				// While logged out the timer is reset without sending.
				pingEvent.Reset();
			}
				
			
			// Requests the window only when none is loading or open, so it is not requested every
			// frame.
			if (!client.isLoggedIn && 
				!WindowManager.defaultManager.isLoading && 
				WindowManager.defaultManager.getWindowOfType<Windows.UsernameWindow>() == null) {
				
				WindowManager.defaultManager.LoadWindow<Windows.UsernameWindow>("UsernameWindow", delegate(Windows.UsernameWindow newWindow) {
				});
			}
		}
		
		
		void OnEnable()
		{
			// Each subscription here is removed in OnDisable.
			SessionHandler.onNewSession += HandleNewSession;
			Notifications.OnNewToken += HandleNewNotificationToken;
			client.OnLogin += HandleClientLogin;
			client.OnLogout += HandleClientLogout;
			client.OnClientOutOfDate += HanleClientOutOfDate;
			client.OnServerOffline += HandleServerOffline;
		}

		void HandleClientLogout()
		{
			// Logout clears only the mail cache.
			CacheManager.ClearUserCaches();
		}

		void OnDisable()
		{
			SessionHandler.onNewSession -= HandleNewSession;
			Notifications.OnNewToken -= HandleNewNotificationToken;
			client.OnLogin -= HandleClientLogin;
			client.OnLogout -= HandleClientLogout;
			client.OnClientOutOfDate -= HanleClientOutOfDate;
			client.OnServerOffline -= HandleServerOffline;
		}
		
		private void HandleNewSession() {
			if (client.isLoggedIn) {
				SendPing();
			}
		}
		
		private void HandleClientLogin() {
			// Registers the current token at login, since a token may have arrived while logged
			// out.
			HandleNewNotificationToken(Notifications.GetToken());
		}
		
		void HandleNewNotificationToken (string token)
		{
			if (string.IsNullOrEmpty (token)) {
				return;
			}

			client.RegisterPushToken (token);

		}
		
		void OnGUI() {
			if (client.serverAddress.StartsWith("http://api") == false && client.serverAddress.StartsWith("https://api") == false) {
				GUILayout.BeginVertical();
				{
					GUILayout.Space(10);
					GUILayout.Box("ServerAddress: " + client.serverAddress);
				}
				GUILayout.EndVertical();
			}
		}
		
	}
}
