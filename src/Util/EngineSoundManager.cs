/*
 * Crossfades nine engine audio sources, one per unit class (air, light, heavy) and tier (1 to 3),
 * toward target volumes held in static fields. AllOff zeroes every target, and Play raises just
 * one target to the volume constant, so a caller wanting a single audible engine calls AllOff
 * before Play. Each frame, Update eases every source toward its target.
 */
using Client.Data;
using UnityEngine;

namespace Util
{
    public class EngineSoundManager : StaticScript
    {
        /// <summary>
        /// Target level that Play assigns; Update fades toward it instead of setting it directly.
        /// </summary>
        public const float volume = 0.9f;
        
        public AudioSource air1EngineSound;
        public AudioSource light1EngineSound;
        public AudioSource heavy1EngineSound;
        
        public AudioSource air2EngineSound;
        public AudioSource light2EngineSound;
        public AudioSource heavy2EngineSound;
        
        public AudioSource air3EngineSound;
        public AudioSource light3EngineSound;
        public AudioSource heavy3EngineSound;
        
        /// <summary>
        /// Divisor for the per-frame fade step; at 0 the step becomes infinite, which Mathf.Lerp
        /// clamps to 1, so volumes snap to their targets.
        /// </summary>
        public float crossFadeDuration = 1f;

        /// <summary>
        /// Static per-source targets written by AllOff and Play and only read by Update.
        /// </summary>
        public static float air1Shift, light1Shift, heavy1Shift;
        public static float air2Shift, light2Shift, heavy2Shift;
        public static float air3Shift, light3Shift, heavy3Shift;

        private static EngineSoundManager instance = null;
        protected override void Awake()
        {
            base.Awake();
            instance = this;
        }

        public static void AllOff()
        {
            heavy1Shift = light1Shift = air1Shift = 0;
            heavy2Shift = light2Shift = air2Shift = 0;
            heavy3Shift = light3Shift = air3Shift = 0;
        }

        /// <summary>
        /// Raises the matching target and leaves the other eight unchanged; a type outside the nine
        /// listed changes nothing.
        /// </summary>
        public static void Play(Unit.Type type)
        {
            if (type == Unit.Type.AirTier1)
            {
                air1Shift = volume;
            }
            else if (type == Unit.Type.HeavyTier1)
            {
                heavy1Shift = volume;
            }else if (type == Unit.Type.LightTier1)
            {
                light1Shift = volume;
            }
            else if (type == Unit.Type.AirTier2)
            {
                air2Shift = volume;
            }
            else if (type == Unit.Type.HeavyTier2)
            {
                heavy2Shift = volume;
            }else if (type == Unit.Type.LightTier2)
            {
                light2Shift = volume;
            }
            else if (type == Unit.Type.AirTier3)
            {
                air3Shift = volume;
            }
            else if (type == Unit.Type.HeavyTier3)
            {
                heavy3Shift = volume;
            }else if (type == Unit.Type.LightTier3)
            {
                light3Shift = volume;
            }
        }

        /// <summary>
        /// Each frame moves a volume by the fraction deltaTime / crossFadeDuration of its remaining
        /// gap. At 60 fps with a duration of 1, that is about 1.7% per frame, so the fade slows as
        /// it nears the target. All nine AudioSource fields must be assigned.
        /// </summary>
        private void Update()
        {
            air1EngineSound.volume = Mathf.Lerp(air1EngineSound.volume, air1Shift, Time.deltaTime / crossFadeDuration);
            heavy1EngineSound.volume = Mathf.Lerp(heavy1EngineSound.volume, heavy1Shift, Time.deltaTime / crossFadeDuration);
            light1EngineSound.volume = Mathf.Lerp(light1EngineSound.volume, light1Shift, Time.deltaTime / crossFadeDuration);
            
            air2EngineSound.volume = Mathf.Lerp(air2EngineSound.volume, air2Shift, Time.deltaTime / crossFadeDuration);
            heavy2EngineSound.volume = Mathf.Lerp(heavy2EngineSound.volume, heavy2Shift, Time.deltaTime / crossFadeDuration);
            light2EngineSound.volume = Mathf.Lerp(light2EngineSound.volume, light2Shift, Time.deltaTime / crossFadeDuration);
            
            air3EngineSound.volume = Mathf.Lerp(air3EngineSound.volume, air3Shift, Time.deltaTime / crossFadeDuration);
            heavy3EngineSound.volume = Mathf.Lerp(heavy3EngineSound.volume, heavy3Shift, Time.deltaTime / crossFadeDuration);
            light3EngineSound.volume = Mathf.Lerp(light3EngineSound.volume, light3Shift, Time.deltaTime / crossFadeDuration);
        }
    }
}
