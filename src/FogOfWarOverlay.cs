/*
 * Keeps an 8x8 alpha texture on this overlay's own copy of the fog material. Reveal repaints every
 * pixel opaque black, clears the chosen edge rows, columns and corners to transparent, then
 * uploads the result.
 */
using UnityEngine;

public class FogOfWarOverlay : MonoBehaviour {
	public Texture2D alphaTexture;
	
	public Renderer fogRenderer;
	public Material fogMaterial;
	
	void Awake(){
		alphaTexture = new Texture2D(8,8);
		alphaTexture.wrapMode = TextureWrapMode.Clamp;
		
		// Instantiating gives this overlay its own material, so setting mainTexture leaves the
		// shared asset and other overlays untouched.
		fogMaterial = Instantiate(fogMaterial) as Material;
		
		fogRenderer.material = fogMaterial;
		fogMaterial.mainTexture = alphaTexture;
	}
	
	void Clear(){
		for(int x = 0; x < alphaTexture.width; x++){
			for(int y = 0; y < alphaTexture.height; y++){
				alphaTexture.SetPixel(x, y, new Color(0,0,0,1));
			}
		}
	}
	
	void Reveal(int x, int y){
        alphaTexture.SetPixel(x, y, new Color(0, 0, 0, 0));
	}
	
	public void Reveal(bool left, bool right,bool top,bool bottom,bool TL, bool TR, bool BL, bool BR){
		Clear ();
		
		if(top){
			for(int x = 0; x < alphaTexture.width; x++){
				Reveal(x, 0);
			}
		}
		if(bottom){
			for(int x = 0; x < alphaTexture.width; x++){
				// Width also indexes rows here; this works because the 8x8 texture is square, so
				// both run 0 to 7.
				Reveal(x, alphaTexture.width-1);
			}
		}
		if(left){
			for(int x = 0; x < alphaTexture.width; x++){
				Reveal(0, x);
			}
		}
		if(right){
			for(int x = 0; x < alphaTexture.width; x++){
				Reveal(alphaTexture.width-1, x);
			}
		}
		
		if(TL)Reveal(0, 0);
		if(TR)Reveal(alphaTexture.width-1, 0);
		if(BL)Reveal(0, alphaTexture.width-1);
		if(BR)Reveal (alphaTexture.width-1, alphaTexture.width-1);
		
		// SetPixel changes only the CPU copy, and Apply uploads all of those changes to the GPU in
		// one call.
		Apply ();
	}
	
	void Apply(){
		alphaTexture.Apply();
	}
	
	/// <summary>
	/// The copy and the texture are this overlay's own, so they go with it.
	/// </summary>
	void OnDestroy(){
		Destroy(fogMaterial);
		Destroy(alphaTexture);
	}
}
