/*
 * Tweens the bar's horizontal scale to a new value and keeps an icon riding the bar's moving end.
 * The icon is swapped when the value crosses one half.
 */
using UnityEngine;

namespace BattleWindow {
	public class BattleBarDisplay : MonoBehaviour {

		public GeekSprite progressBar;
		public GeekSprite icon;

		public void SetProgress (float value, float delay) {
			icon.SwapSprite(new GeekSpriteReference("LanmeLinUISprites", value <= 0.5f ? "UI_Icon_Flag" : "UI_Icon_Fist"));
			DScaleTween tween = progressBar.GetComponent<DScaleTween>();
			if (tween != null) {
				Destroy(tween);
			}
			tween = progressBar.gameObject.AddComponent<DScaleTween>();
			tween.scaleTo(new Vector3(value, 1f, 1f));
			tween.delay = delay;
			tween.duration = 0.5f;
			tween.easing = DTween.Easing.EASEOUTSINE;
		}

		void Update () {
			// Maps a bar scale of 0..1 to an icon x of -6..6, so a scale of 0.5 puts the icon at
			// 0.
			icon.transform.localPosition = new Vector3(-6f + 12f * progressBar.transform.localScale.x, 0f, 0f);
		}
	}
}
