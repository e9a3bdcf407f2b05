/*
 * Each frame, shows the outpost's current rating formatted by ThousandSeperate, or "0" while
 * logged out.
 */
using UnityEngine;

namespace Windows.Game {
	public class RatingDisplay : MonoBehaviour {
		public TextMesh ratingText;

		void Update() {
			ratingText.text = Client.ClientManager.client.isLoggedIn ? Client.ClientManager.client.outpost.rank.currentRating.ThousandSeperate() : "0";
		}
	}
}
