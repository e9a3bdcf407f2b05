// Stand-in for the Unity engine's TextureWrapMode.
namespace UnityEngine {
	public enum TextureWrapMode { Repeat, Clamp }
}
