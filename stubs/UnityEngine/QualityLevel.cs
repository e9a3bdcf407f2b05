// Stand-in for the Unity engine's QualityLevel.
namespace UnityEngine {
	public enum QualityLevel {
		Good
	}
}
