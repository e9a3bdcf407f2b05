// Stand-in for the Unity engine's AsyncOperation: this machine loads no scenes, so it is done at once.
namespace UnityEngine {
	public class AsyncOperation : YieldInstruction {
	}
}
