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

		public void Invoke(string methodName, float time) {
			StartCoroutine(InvokeLater(methodName, time));
		}

		IEnumerator InvokeLater(string methodName, float time) {
			yield return new WaitForSeconds(time);
			Messages.Send(this, methodName);
		}
	}
}
