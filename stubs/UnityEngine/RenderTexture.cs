// Stand-in for the Unity engine's RenderTexture; nothing is rendered.
namespace UnityEngine {
	public class RenderTexture : Texture {
	}
}
