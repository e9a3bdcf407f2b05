// Stand-in for the Unity engine's Renderer: holds its materials; nothing is drawn.
namespace UnityEngine {
	public class Renderer : Component {
		public Material[] materials = new Material[] { new Material() };

		public Material material {
			get { return materials[0]; }
			set { materials[0] = value; }
		}
	}
}
