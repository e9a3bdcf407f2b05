/*
 * Plays back a battle report turn by turn. ShowBattle stores the report, fills in the player
 * headers and starts turn 0. Each turn keeps the still-enabled units of that turn's types,
 * destroys the rest, spawns any extra units, and moves each camera by unit class. Through
 * coroutines it schedules firing, knock-outs, label countdowns and criticals, then queues the next
 * turn eight seconds later. Past the last turn it leaves for the region or planet view and closes.
 * attackerUnits and defenderUnits are shared state, rebuilt on every turn.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Client.Data;
using Client.Data.CodexData;

namespace Windows {
	public class BattleWindow : Window {

		public InputElement skipButton;
		public Transform attackerHolder;
		public Transform defenderHolder;
		public Transform attackerCamera;
		public Transform defenderCamera;
		public global::BattleWindow.CameraShake attackerShake;
		public global::BattleWindow.CameraShake defenderShake;
		public List<BattleUnit> attackerUnits = new List<BattleUnit>();
		public List<BattleUnit> defenderUnits = new List<BattleUnit>();
		public GameObject attackerCritical;
		public GameObject defenderCritical;
		private Client.Battle.BattleResult report;
		public Material attackerBackground;
		public Material defenderBackground;
		public TextMesh attackerName;
		public TextMesh attackerRating;
		public TextMesh defenderName;
		public TextMesh defenderRating;
		public global::BattleWindow.BattleBarDisplay battleBar;
		public global::BattleWindow.CameraShake attackerUnitNameShake;
		public TextMesh attackerUnitName;
		public global::BattleWindow.CameraShake defenderUnitNameShake;
		public TextMesh defenderUnitName;
		public Material scrollThis;

		/// <summary>
		/// The subscribe here and the unsubscribe in OnDisable must stay paired, or the handler
		/// would be added twice.
		/// </summary>
		void OnEnable () {
			this.skipButton.inputAction += HandleSkipButtonAction;
		}
		void OnDisable () {
			this.skipButton.inputAction -= HandleSkipButtonAction;
		}

		void HandleSkipButtonAction (InputElement element, InputElement.InputAction action, IInput input) {
			if (action != InputElement.InputAction.Down) {
				return;
			}
			if (!input.IsConsideredClick()) {
				return;
			}
			// Int32.MaxValue is always past the last turn, so skipping jumps straight to the end
			// branch of ShowTurn.
			this.ShowTurn(System.Int32.MaxValue);
		}
		void Update () {
			// The two backgrounds scroll in opposite directions. The % keeps each offset between
			// -1 and 1.
			attackerBackground.mainTextureOffset = new Vector2((attackerBackground.mainTextureOffset.x - Time.deltaTime) % 1f, 0f);
			defenderBackground.mainTextureOffset = new Vector2((defenderBackground.mainTextureOffset.x + Time.deltaTime) % 1f, 0f);
			scrollThis.mainTextureOffset = new Vector2((scrollThis.mainTextureOffset.x - Time.deltaTime) % 1f, 0f);

		}

		/// <summary>
		/// This must run before any ShowTurn call, because ShowTurn reads report.
		/// </summary>
		public void ShowBattle(Client.Battle.BattleResult report) {
			this.report = report;
			attackerName.text = report.attackerInfo.username;
			attackerRating.text = report.attackerInfo.rating.ThousandSeperate();
			defenderName.text = report.defenderInfo.username;
			defenderRating.text = report.defenderInfo.rating.ThousandSeperate();
			ShowTurn(0);
			battleBar.SetProgress(0.5f, 0f);
		}

		/// <summary>
		/// Places a newly spawned unit. A higher count puts it deeper and spreads it wider: count 3
		/// gives z = 19.5 and an x between -6 and 6. Air units sit 30 higher.
		/// </summary>
		void Position(BattleUnit unit, int count, bool isAttacker) {

			Vector3 position = Vector3.zero;
			Vector3 scale = Vector3.one;
			float size = (float)count;
			float range = 2f;

			position = new Vector3(Random.Range(-size * range, size * range), 0, 3f + size * 5.5f);

			if (unit.unitType == Unit.Type.AirTier1 || unit.unitType == Unit.Type.AirTier2 || unit.unitType == Unit.Type.AirTier3) {
				position += new Vector3(0f, 30f, 0f);
			}

			scale = Vector3.one;
			// Defenders are mirrored by a negative x scale. The entry tween below uses that sign
			// too, so each side slides in from its own edge, 50 units out.
			if (!isAttacker) {
				scale = new Vector3(-scale.x, scale.y, scale.z);
			}

			unit.transform.localPosition = position;
			unit.transform.localScale = scale;
			// BattleUnit.Update bobs around startPosition, so it has to match the placed position.
			unit.startPosition = position;

			DMoveTween moveTween = unit.gameObject.AddComponent<DMoveTween>();
			moveTween.moveFromRelative(new Vector3(unit.transform.localScale.x * -50f, 0f, 0f));
			moveTween.duration = 0.7f;
			moveTween.easing = DTween.Easing.EASEOUTSINE;
		}

		/// <summary>
		/// Pops the critical banner in over 0.5 s, holds it for 3 s, shrinks it over 0.5 s and then
		/// hides it.
		/// </summary>
		void ShowCrit (GameObject go) {
			go.SetActive(true);
			DScaleTween tween = go.AddComponent<DScaleTween>();
			tween.scaleTo(Vector3.one);
			tween.duration = 0.5f;
			tween.easing = DTween.Easing.EASEOUTBACK;
			tween.onComplete += () => {
				DScaleTween shrinkTween = go.AddComponent<DScaleTween>();
				shrinkTween.scaleTo(Vector3.zero);
				shrinkTween.duration = 0.5f;
				shrinkTween.delay = 3f;
				shrinkTween.easing = DTween.Easing.EASEOUTSINE;
				shrinkTween.onComplete += () => {
					go.SetActive(false);
				};
			};
		}

		private void PlaySound(Unit.Type type)
		{
			Util.EngineSoundManager.Play(type);
		}

		void ShowTurn(int turnIndex) {

			// Any index at or past the end of the turns ends the battle.
			if(report.turns.Count <= turnIndex) {
				// An NPC defender returns to the alliance's region view when the client has an
				// alliance. Every other case returns to the planet view.
				if (Outpost.IsNPC(report.defenderInfo.username) && Client.ClientManager.client.alliance != null) {
					GameWindow.gameWindow.ShowRegionView(Client.ClientManager.client.alliance);
				}
				else {
					GameWindow.gameWindow.ShowPlanetView();
				}

				GameWindow.gameWindow.CloseView();
				Util.EngineSoundManager.AllOff();
				return;
			}

			Client.Battle.BattleTurn turn = report.turns[turnIndex];

			// play units sound
			Util.EngineSoundManager.AllOff();
			Util.EngineSoundManager.Play(turn.defenderType);
			Util.EngineSoundManager.Play(turn.attackerType);

			// Criticals appear 2 s into the turn, together with a shake of that side's camera.
			if (turn.attackerCritical) {
				Delay(() => {
					attackerShake.Shake();
					ShowCrit(attackerCritical);
				}, 2f);
			}
			if (turn.defenderCritical) {
				Delay(() => {
					defenderShake.Shake();
					ShowCrit(defenderCritical);
				}, 2f);
			}

			// Cameras rise to height 30 for air units and stay at 8 for everything else.
			DMoveTween attackerTween = attackerCamera.gameObject.AddComponent<DMoveTween>();
			if (turn.attackerType == Unit.Type.AirTier1 || turn.attackerType == Unit.Type.AirTier2 || turn.attackerType == Unit.Type.AirTier3) { // air
				attackerTween.moveTo(new Vector3(0,30,-20));
			}
			else {
				attackerTween.moveTo(new Vector3(0,8,-20));
			}

			DMoveTween defenderTween = defenderCamera.gameObject.AddComponent<DMoveTween>();
			if (turn.defenderType == Unit.Type.AirTier1 || turn.defenderType == Unit.Type.AirTier2 || turn.defenderType == Unit.Type.AirTier3) { // air
				defenderTween.moveTo(new Vector3(0,30,-20));
			}
			else {
				defenderTween.moveTo(new Vector3(0,8,-20));
			}
			attackerTween.easing = defenderTween.easing = DTween.Easing.EASEOUTBACK;
			attackerTween.duration = defenderTween.duration = 1f;


			// Units of this turn's type that are still enabled are carried over. Every other unit
			// is destroyed, including those knocked out last turn. The list is then cleared and
			// refilled below.
			List<BattleUnit> usedAttackers = attackerUnits.FindAll((unit) => {
				return (unit.unitType == turn.attackerType && unit.enabled);
			});
			attackerUnits.FindAll((unit) => {
				return usedAttackers.Find((t) => {
					return t == unit;
				}) == null;
			}).ForEach((unit) => {
				Destroy(unit.gameObject);
			});
			attackerUnits.Clear();
			List<BattleUnit> usedDefenders = defenderUnits.FindAll((unit) => {
				return (unit.unitType == turn.defenderType && unit.enabled);
			});
			defenderUnits.FindAll((unit) => {
				return usedDefenders.Find((t) => {
					return t == unit;
				}) == null;
			}).ForEach((unit) => {
				Destroy(unit.gameObject);
			});
			defenderUnits.Clear();

			// The bar shows progress for the local player's username and animates after 1.5 s.
			battleBar.SetProgress(report.GetProgressFor(Client.ClientManager.client.Username, turnIndex), 1.5f);

			Debug.Log("Reusing " + usedAttackers.Count + " attackers and " + usedDefenders.Count + " defenders");
			// Carried-over units are taken from the end first, and only the shortfall is spawned.
			// For example, with 2 reused units and attackerCount 4, the new units get counts 3 and
			// 4 and stand deeper.
			for(int i = 0; i < turn.attackerCount; i++) {
				BattleUnit newUnit;
				if(usedAttackers.Count > 0) {
					newUnit = usedAttackers[usedAttackers.Count - 1];
					usedAttackers.Remove(newUnit);
				}
				else {
					newUnit = LoadUnit(turn.attackerType, "BattleLeft");
					newUnit.transform.parent = attackerHolder;
					Position(newUnit, attackerUnits.Count + 1, true);
				}
				attackerUnits.Add(newUnit);
			}
			for(int i = 0; i < turn.defenderCount; i++) {
				BattleUnit newUnit;
				if(usedDefenders.Count > 0) {
					newUnit = usedDefenders[usedDefenders.Count - 1];
					usedDefenders.Remove(newUnit);
				}
				else {
					newUnit = LoadUnit(turn.defenderType, "BattleRight");
					newUnit.transform.parent = defenderHolder;
					Position(newUnit, defenderUnits.Count + 1, false);
				}
				defenderUnits.Add(newUnit);
			}
			// Here the plural "s" is always added. The countdown below drops it once the count is
			// 1 or less.
			attackerUnitName.text = turn.attackerCount.ThousandSeperate() + " " + Codex.instance.Get(turn.attackerType).name + "s";
			defenderUnitName.text = turn.defenderCount.ThousandSeperate() + " " + Codex.instance.Get(turn.defenderType).name + "s";

			// All the delayed callbacks share this one captured counter. With attackerCount 5 and
			// defenderKilled 2, the label goes to 4 and then 3, in orange.
			var countDownFrom = turn.attackerCount;
			for(int i = 0; i < turn.defenderKilled; i++) {
				Delay(() => {
					countDownFrom --;
					attackerUnitName.text = countDownFrom.ThousandSeperate() + " " + Codex.instance.Get(turn.attackerType).name + (countDownFrom > 1 ? "s" : string.Empty);
					// Reaching zero turns the label red and adds a shake and the crit sound.
					if (countDownFrom == 0) {
						attackerUnitNameShake.Shake();
						AudioSource.PlayClipAtPoint(Resources.Load("Sound_Battle_Crit") as AudioClip, Vector3.zero);
						attackerUnitName.text = attackerUnitName.text.SetRed();
					}
					else {
						attackerUnitName.text = attackerUnitName.text.SetOrange();
					}
				}, 4.5f + Random.value * 1f);
			}
			var countDownFromDef = turn.defenderCount;
			for(int i = 0; i < turn.attackerKilled; i++) {
				Delay(() => {
					countDownFromDef --;
					defenderUnitName.text = countDownFromDef.ThousandSeperate() + " " + Codex.instance.Get(turn.defenderType).name + (countDownFromDef > 1 ? "s" : string.Empty);
					if (countDownFromDef == 0) {
						defenderUnitNameShake.Shake();
						AudioSource.PlayClipAtPoint(Resources.Load("Sound_Battle_Crit") as AudioClip, Vector3.zero);
						defenderUnitName.text = defenderUnitName.text.SetRed();
					}
					else {
						defenderUnitName.text = defenderUnitName.text.SetOrange();
					}
				}, 4.5f + Random.value * 1f);
			}

			float firstFireDuration = 6f;
			for(int i = 0; i < attackerUnits.Count && defenderUnits.Count > 0; i++) {
				BattleUnit unit = attackerUnits[i];
				// Targets are taken from the far end of the enemy list, wrapping with a modulo. With
				// no enemy units left, no one fires.
				BattleUnit destroyableUnit = GetDestroyable(defenderUnits, defenderUnits.Count - 1 - i % defenderUnits.Count);
				// Each shot launches at delay - 3 with a 3 s flight, so it arrives about when
				// DestroySoon pushes the target away at delay.
				float delay = 4.5f + Random.value * 1f;
				unit.FireAt(destroyableUnit, delay - 3, 3f);
				firstFireDuration = delay - 3 < firstFireDuration ? delay - 3 : firstFireDuration;

				// Only the first attackerKilled attackers knock out their target.
				if (i < turn.attackerKilled) {
					StartCoroutine(DestroySoon(destroyableUnit, unit, delay));
				}
			}
			Delay(() => {
				PlayBattleSound(turn.attackerType);
			}, 0f);
			firstFireDuration = 6f;
			for(int i = 0; i < defenderUnits.Count && attackerUnits.Count > 0; i++) {
				BattleUnit unit = defenderUnits[i];
				BattleUnit destroyableUnit = GetDestroyable(attackerUnits, attackerUnits.Count - 1 - i % attackerUnits.Count);
				float delay = 4.5f + Random.value * 1f;
				unit.FireAt(destroyableUnit, delay - 3, 3f);
				firstFireDuration = delay - 3 < firstFireDuration ? delay - 3 : firstFireDuration;

				if (i < turn.defenderKilled) {
					StartCoroutine(DestroySoon(destroyableUnit, unit, delay));
				}
			}
			Delay(() => {
				PlayBattleSound(turn.defenderType);
			}, 0f);


			// Each turn queues the next one, so the chain runs on until ShowTurn reaches its end
			// branch.
			StartCoroutine(ShowTurnSoon(turnIndex + 1));
		}

		/// <summary>
		/// Types outside these groups play no firing sound.
		/// </summary>
		void PlayBattleSound(Unit.Type type)
		{
			if (type == Unit.Type.JunkTier1 || type == Unit.Type.LightTier1 || type == Unit.Type.LightTier2 || type == Unit.Type.LightTier3) { // light class
				AudioSource.PlayClipAtPoint(Resources.Load("Sound_Battle_HugeMG") as AudioClip, Vector3.zero);
			}
			else if (type == Unit.Type.HeavyTier1 || type == Unit.Type.HeavyTier2 || type == Unit.Type.HeavyTier3) {
				AudioSource.PlayClipAtPoint(Resources.Load("Sound_Battle_HugeCannon") as AudioClip, Vector3.zero);
			}
			else if (type == Unit.Type.AirTier2 || type == Unit.Type.AirTier3) { // missles
				AudioSource.PlayClipAtPoint(Resources.Load("Sound_Battle_HugeRocket") as AudioClip, Vector3.zero);
			}
			else if (type == Unit.Type.AirTier1) {
				AudioSource.PlayClipAtPoint(Resources.Load("Sound_Battle_HugeAir") as AudioClip, Vector3.zero);
			}
		}

		/// <summary>
		/// Searches down from startAt for an enabled unit, then up from startAt. With flags [off,
		/// off, off, on] and startAt 2, it returns index 3. If no unit is enabled it returns
		/// units[0]. units must be non-empty and startAt in range.
		/// </summary>
		BattleUnit GetDestroyable(List<BattleUnit> units, int startAt) {
			for(int i =startAt; i >= 0; i--) {
				if (units[i].enabled) {
					return units[i];
				}
			}
			for(int i =startAt; i < units.Count; i++) {
				if (units[i].enabled) {
					return units[i];
				}
			}
			return units[0];
		}

		void Delay(System.Action action, float delay) {
			StartCoroutine(Delayed(action, delay));
		}

		IEnumerator Delayed(System.Action action, float delay) {
			yield return new WaitForSeconds(delay);
			action();
		}

		/// <summary>
		/// Slides the unit 500 units back toward its own side. Disabling the component stops
		/// BattleUnit.Update from overriding that move. It also lets GetDestroyable skip the unit
		/// and leaves it out of the carry-over check next turn.
		/// </summary>
		IEnumerator DestroySoon(BattleUnit unit, BattleUnit attackedBy, float duration) {
			yield return new WaitForSeconds(duration);
			DMoveTween moveTween = unit.gameObject.AddComponent<DMoveTween>();
			moveTween.moveToRelative(new Vector3(unit.transform.localScale.x * -500f, 0f, 0f));
			moveTween.duration = 1.5f;
			moveTween.easing = DTween.Easing.EASEOUTSINE;

			unit.enabled = false;
		}

		IEnumerator ShowTurnSoon(int turn) {
			yield return new WaitForSeconds(8f);
			ShowTurn(turn);
		}

		/// <summary>
		/// The prefab name is the enum name. The layer is set on every child, including inactive
		/// ones. The effect prefab is optional, and without it battleEffect stays null and FireAt
		/// does nothing.
		/// </summary>
		public BattleUnit LoadUnit(Unit.Type type, string layer) {
			GameObject model = Instantiate(Resources.Load<GameObject>(type.ToString())) as GameObject;
			foreach (Transform child in model.transform.GetComponentsInChildren<Transform>(true)) {
				child.gameObject.layer = LayerMask.NameToLayer(layer);
			}
			BattleUnit unit = model.AddComponent<BattleUnit>();

			Object effectPrefab = Resources.Load(type.ToString() + "_BattleEffect_High");
			if (effectPrefab != null) {
				GameObject effect = Instantiate(effectPrefab) as GameObject;
				effect.transform.parent = model.transform;
				effect.transform.localPosition = Vector3.zero;
				unit.battleEffect = effect.GetComponent<UnitBattleEffect>();
			}

			unit.unitType = type;
			return unit;
		}

		IEnumerator CloseSoon() {
			yield return new WaitForSeconds(4f);
		}
	}
}
