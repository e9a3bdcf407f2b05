/*
 * Clears the time label whenever the outpost build queue is empty, and otherwise leaves the label
 * and bar as they are.
 */
using UnityEngine;

namespace Windows {
	public class BuildCurrentTimer : MonoBehaviour {

		public TextMesh timeText;
		public GeekSprite progressBar;
		
		void Update () {
			Client.Data.BuildQueueItem nextItem = Client.ClientManager.client.outpost.queue.Count > 0 ? Client.ClientManager.client.outpost.queue[0] : null;
			if (nextItem == null) {
				timeText.text = string.Empty;
			}
		}
	}
}
