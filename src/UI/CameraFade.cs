/*
 * Renders the camera image through pass 0 of mat on every frame. Awake builds a one-pixel black,
 * point-filtered, repeating texture, and enabling the component resets alpha to 1 and, through
 * FadeIn, sets the fade direction to -1.
 */
using UnityEngine;

namespace UI
{
	[RequireComponent(typeof(Camera))]
	public class CameraFade : MonoBehaviour
	{
		public Camera camera
		{
			get
			{
				return GetComponent<Camera>();
			}
		}

		public Texture2D fadeOutTexture;
		public Material mat;
		public float fadeSpeed = 0.3f;

		float alpha = 1.0f;
		float fadeDir = -1;

		void Awake()
		{
			fadeOutTexture = new Texture2D(1, 1);
			fadeOutTexture.filterMode = FilterMode.Point;
			fadeOutTexture.wrapMode = TextureWrapMode.Repeat;
			fadeOutTexture.SetPixel(0, 0, Color.black);
			fadeOutTexture.Apply();
		}

		void OnRenderImage(RenderTexture src, RenderTexture dest)
		{
			Graphics.Blit(src, dest, mat, 0);
		}
		
		void OnGUI()
		{
		}
		
		void FadeIn()
		{
			fadeDir = -1;
		}
		
		void FadeOut()
		{
			fadeDir = 1;
		}
		
		void OnEnable()
		{
			alpha = 1f;
			FadeIn();
		}
	}
}
