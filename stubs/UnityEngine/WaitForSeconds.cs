// Stand-in for the Unity engine's WaitForSeconds: resumes the coroutine once game time has passed.
namespace UnityEngine {
	public class WaitForSeconds : YieldInstruction {
		readonly float until;

		public WaitForSeconds(float seconds) {
			until = Time.time + seconds;
		}

		internal override bool keepWaiting { get { return Time.time < until; } }
	}
}
