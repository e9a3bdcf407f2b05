// Stand-in for the Unity engine's Texture2D: holds its pixels; Apply uploads nothing.
namespace UnityEngine {
	public class Texture2D : Texture {
		readonly Color[] pixels;

		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public void SetPixel(int x, int y, Color color) {
			if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color;
		}

		public void Apply() {
		}
	}
}
