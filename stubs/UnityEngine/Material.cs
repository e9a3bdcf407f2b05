// Stand-in for the Unity engine's Material: holds the values that the game reads back.
namespace UnityEngine {
	public class Material : Object {
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
	}
}
