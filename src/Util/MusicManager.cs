/*
 * Crossfades between background and battle music. The static PlayBackground and PlayBattle only
 * set a target through the instance that Awake stores, so Awake must have run first. Update then
 * eases backgroundShift toward that target each frame and gives battle music 0.7 minus that value,
 * so the two volumes always sum to 0.7.
 */
using UnityEngine;

namespace Util {
    public class MusicManager : StaticScript {
        private static MusicManager instance;

        public AudioSource backgroundMusic;
        public AudioSource battleMusic;

        public float crossFadeDuration = 3f;

        private float backgroundShift = 1f;
        private float backgroundShiftTarget = 1f;

        protected override void Awake() {
            base.Awake();

            instance = this;

            LanmeLinNotificationManager.soundOn = LanmeLinNotificationManager.soundOn;
        }

        void Update() {
            // Lerp by deltaTime/crossFadeDuration closes a fixed share of the gap each frame, so
            // the shift approaches its target gradually rather than arriving in exactly
            // crossFadeDuration seconds.
            backgroundShift = Mathf.Lerp(backgroundShift, backgroundShiftTarget, Time.deltaTime / crossFadeDuration);

            backgroundMusic.volume = backgroundShift;
            battleMusic.volume = 0.7f - backgroundShift;
        }

        public static void PlayBackground() {
            instance.backgroundShiftTarget = 0.7f;
        }

        public static void PlayBattle() {
            instance.backgroundShiftTarget = 0f;
        }

    }
}
