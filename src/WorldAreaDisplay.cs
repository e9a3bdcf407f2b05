/*
 * Shows or hides one world area's fog overlay, passing the edges and corners to clear on to
 * FogOfWarOverlay. Update copies fogAlphaTarget straight into fogAlpha every frame.
 */
using UnityEngine;

public class WorldAreaDisplay : MonoBehaviour {
	const float FogAlphaMax = 0.75f;
	const float FogFadeDuration = 1f;
	
	public int offsetX = 0;
	public int offsetY = 0;

	public FogOfWarOverlay fog;

	public float fogAlpha = 1f;
	public float fogAlphaTarget = 1f;

	void Update(){
		fogAlpha = fogAlphaTarget;
	}

	public void Show(bool left, bool right, bool top, bool bottom, bool TL, bool TR, bool BL, bool BR){
		fog.gameObject.SetActive (true);
		fog.Reveal (left, right, top, bottom, TL, TR, BL, BR);
		fogAlphaTarget = fogAlpha = FogAlphaMax; 
		
	}

	public void Hide(){
		fog.gameObject.SetActive (false);
		fogAlphaTarget = 0;
	}
}
