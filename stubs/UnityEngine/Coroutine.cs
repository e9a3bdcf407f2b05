// Stand-in for the Unity engine's Coroutine: a running enumerator that another coroutine can wait for.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Coroutine : YieldInstruction {
		internal readonly MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitingFor;
		internal bool done;
		internal int lastStep;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
			this.owner = owner;
			stack.Push(routine);
		}

		internal override bool keepWaiting { get { return !done; } }
	}
}
