using UnityEngine;

namespace Windows {
	/// <summary>
	/// Shown while the server is offline, with the reason the server gave. A second Show while it
	/// is open only changes the reason; the window closes once a reply brings the outpost again.
	/// </summary>
	public class WaitingWindow : Window {
		public TextMesh messageText;

		public static void Show(string reason) {
			WaitingWindow open = WindowManager.defaultManager.getWindowOfType<WaitingWindow>();
			if (open != null) {
				open.messageText.text = reason.Wrap(30);
				return;
			}

			WindowManager.defaultManager.LoadWindow<WaitingWindow>("WaitingWindow", (window) => {
				window.messageText.text = reason.Wrap(30);
			});
		}

		void OnEnable() {
			Client.ClientManager.client.OnOutpostUpdated += Close;
		}

		void OnDisable() {
			Client.ClientManager.client.OnOutpostUpdated -= Close;
		}
	}
}
