using UnityEngine;

namespace Windows {
	public class CurrentEventButton : MonoBehaviour {

		public UI.CountDownText countDown;

		void Update() {
			Client.Data.WorldEvent e = Client.EventsManager.CurrentEvent();
			// With no current event, the countdown keeps whatever target it last had.
			if (e != null) {
				countDown.CountTo(e.endDate);
			}
		}
	}
}
