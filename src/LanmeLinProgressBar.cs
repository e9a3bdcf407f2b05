/*
 * Draws a horizontal bar whose fill and highlight widths are a clamped fraction of the background
 * width; while selected in the editor, the background width follows the width field.
 */
using UnityEngine;

public class LanmeLinProgressBar : MonoBehaviour 
{
	public GeekSprite background;
	public GeekSprite highlight;
	public GeekSprite fill;
    public TextMesh leftLabel;
	public TextMesh rightLabel;
	public float width;
	
	public float fillValue
	{
		set
		{
			// A background width of 4 and a value of 0.25 give a fill width of 1; values outside 0
			// to 1 are clamped first.
			fill.config.scaleX = background.config.scaleX * Mathf.Clamp01(value);
			fill.RegenerateMesh();
		}
	}

	public float highlightValue
	{
		set
		{
			highlight.config.scaleX = background.config.scaleX * Mathf.Clamp01(value);
			highlight.RegenerateMesh();
		}
	}
	
	void OnDrawGizmosSelected () 
	{
		if(!background.config.scaleX.Approximately(width))
		{
			background.config.scaleX = width;
			background.RegenerateMesh();
		}
	}
}
