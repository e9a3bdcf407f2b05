/*
 * Each frame, points the countdown text at the current world event's end date.
 */
using UnityEngine;

namespace Windows {
	public class CurrentEventButton : MonoBehaviour {

		public UI.CountDownText countDown;

		void Update() {
			Client.Data.WorldEvent currentEvent = Client.EventsManager.CurrentEvent();
			// With no current event, the countdown keeps its previous target.
			if (currentEvent != null) {
				countDown.CountTo(currentEvent.endDate);
			}
		}
	}
}
