/*
 * Jitters this transform randomly after Shake, and the jitter fades as shake counts down.
 */
using UnityEngine;

namespace BattleWindow {
	public class CameraShake : MonoBehaviour {
		public float shake;
		public float shakeAmount = 2f;
		public float decreaseFactor = 0.33f;
		void Update () {
			// With the defaults, strength stays at full for about 1.5 s, then falls to zero.
			transform.localPosition = Random.insideUnitSphere * Mathf.Clamp01(shake * shakeAmount);
			shake -= Time.deltaTime * decreaseFactor;
		}
		public void Shake () {
			shake = 1f;
		}
	}
}
