// Stand-in for the Unity engine's Texture: holds its size and sampling settings; nothing is drawn.
namespace UnityEngine {
	public class Texture : Object {
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public FilterMode filterMode;
		public TextureWrapMode wrapMode;
	}
}
