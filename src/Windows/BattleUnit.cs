/*
 * Drives one battle unit model. Each frame it idles around startPosition. FireAt plays its
 * optional effect, and missile effects also launch a missile, through a coroutine delay, that
 * flies to the target, explodes and cleans itself up.
 */
using UnityEngine;
using System;
using System.Collections;

namespace Windows {
	public class BattleUnit : MonoBehaviour {
		public Client.Data.Unit.Type unitType;
		public Vector3 startPosition;
		public float offset;

		public UnitBattleEffect battleEffect;

		void Start () {
			// A random phase per unit keeps a group from bobbing in step.
			offset = UnityEngine.Random.value;
		}
		void Update () {
			if (this.unitType == Client.Data.Unit.Type.AirTier1 || this.unitType == Client.Data.Unit.Type.AirTier2 || this.unitType == Client.Data.Unit.Type.AirTier3) { // helicopters
				// Air units bob on both axes, with a slower x sway. Amplitude scales with
				// localScale.y, so larger models move farther.
				transform.localPosition = startPosition + new Vector3(transform.localScale.y * Mathf.Sin(Time.time * 0.3f + Mathf.Pow(offset, 1.4f)) * 1f, transform.localScale.y * Mathf.Sin(Time.time + offset) * 1f, 0f);
			}
			else {
				// Ground units only sway sideways, at twice the amplitude.
				transform.localPosition = startPosition + new Vector3(transform.localScale.y * Mathf.Sin(Time.time + offset) * 2f, 0f, 0f);
			}
		}

		public void FireAt (BattleUnit target, float delay, float duration) {
			if (battleEffect != null) {
				// Only missile effects send a missile, and only after the delay. Other effect
				// types fire immediately and ignore the target.
				if (battleEffect.fireType == UnitBattleEffect.FireType.Missle) {
					Delay(() => {
						battleEffect.Fire();
						Missle(transform.position, target.transform.position, duration);
					}, delay);
				}
				else {
					battleEffect.Fire();
				}
			}
		}

		/// <summary>
		/// Runs action after delay seconds, using a coroutine on this component.
		/// </summary>
		void Delay(System.Action action, float delay) {
			StartCoroutine(Delayed(action, delay));
		}

		IEnumerator Delayed(System.Action action, float delay) {
			yield return new WaitForSeconds(delay);
			action();
		}
		/// <summary>
		/// Spawns a missile at fromT, flies it to toT and, on arrival, replaces it with an
		/// explosion that pops in and drifts on.
		/// </summary>
		void Missle (Vector3 fromT, Vector3 toT, float duration) {
			GameObject missile = Instantiate(Resources.Load("Missle")) as GameObject;
			missile.transform.position = fromT;
			var tween = missile.AddComponent<DMoveTween>();
			tween.onComplete += () => {
				Destroy(missile.gameObject);
				var explosion = Instantiate(Resources.Load("Missle_Explosion")) as GameObject;
				explosion.transform.position = missile.transform.position;
				var scale = explosion.AddComponent<DScaleTween>();
				scale.scaleFrom(Vector3.zero);
				scale.duration = 0.4f;
				scale.easing = DTween.Easing.EASEOUTBACK;
				
				var explosionMove = explosion.AddComponent<DMoveTween>();
				explosionMove.onComplete += explosionMove.completeDestroy;
				// The explosion keeps drifting 30 units in the missile's horizontal direction of
				// travel, then destroys itself.
				explosionMove.moveToRelative(new Vector3((fromT.x < toT.x ? 1f : -1f) * 30f, 0f, 0f));
				explosionMove.duration = 1f;
				explosionMove.delay = 0.07f;
				explosionMove.easing = DTween.Easing.EASEOUTSINE;

				explosion.SetActive(true);
			};
			tween.easing = DTween.Easing.LINEAR;
			// The flight time is duration - 0.2 plus a random start of up to 0.5 s. For duration
			// 3, the missile lands between 2.8 and 3.3 s after launch.
			tween.duration = duration - 0.2f;
			tween.delay = UnityEngine.Random.Range(0f, 0.5f);
			tween.moveTo(toT);


			// The prefab's first child gets the arc and facing behaviour, so the prefab must have
			// at least one child.
			var missileLight = missile.transform.GetChild(0).gameObject.AddComponent<global::BattleWindow.Missle>();
			missileLight.startPosition = fromT;
			missileLight.endPosition = toT;
			missile.SetActive(true);
		}
	}
}
