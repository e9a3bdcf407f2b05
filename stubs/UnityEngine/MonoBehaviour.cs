// Stand-in for the Unity engine's MonoBehaviour: its messages are found by name and its coroutines run on the frame loop.
using System.Collections;

namespace UnityEngine {
	/// <summary>
	/// Awake, OnEnable, Start, Update, LateUpdate, OnDisable and OnDestroy are called by name, private or public.
	/// </summary>
	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine(IEnumerator routine) {
			return EngineLoop.StartCoroutine(this, routine);
		}
	}
}
