/*
 * Lifts a child into an arc over its parent's straight flight and turns it along its travel
 * direction.
 */
using UnityEngine;

namespace BattleWindow {
	public class Missle : MonoBehaviour {

		public Vector3 startPosition;
		public Vector3 endPosition;
		public Vector3 lastPosition;

		void LateUpdate () {

			// n is the share of the path still ahead. It is 1 at the start, 0.5 midway (peak
			// height 10) and 0 at the end.
			float n = Vector3.Distance(transform.parent.position, endPosition) / Vector3.Distance(startPosition, endPosition);
			transform.localPosition = new Vector3(0,Mathf.Sin(n*Mathf.PI) * 10f, 0);

			transform.forward = transform.position - lastPosition;
			lastPosition = transform.position;

		}
	}
}
