// Stand-in for the Unity engine's WaitForEndOfFrame: resumes the coroutine at the end of the frame.
namespace UnityEngine {
	public class WaitForEndOfFrame : YieldInstruction {
	}
}
