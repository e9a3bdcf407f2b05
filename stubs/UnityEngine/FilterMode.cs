// Stand-in for the Unity engine's FilterMode.
namespace UnityEngine {
	public enum FilterMode { Point }
}
