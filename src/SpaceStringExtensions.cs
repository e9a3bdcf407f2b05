/*
 * String extensions that wrap text in rich-text size and colour tags, and that replace bracketed
 * icon tokens with quad tags pointing into an icon sheet, switching a renderer's materials so the
 * quads have a material to draw with.
 */
using UnityEngine;
using Util;

public static class SpaceStringExtensions {
	public static string SetSize (this string text, int size) {
		return "<size=" + size + ">" + text + "</size>";
	}
	
	public static string SetRed (this string text) {
		return "<color=\"#FF0000\">" + text + "</color>";
	}
	
	public static string SetGreen (this string text) {
		return "<color=\"#00FF00\">" + text + "</color>";
	}

    public static string SetOrange(this string text)
    {
		return "<color=\"#ff8000\">" + text + "</color>";
	}
	
	public static string SetYellow (this string text) {
		return "<color=\"#fff000\">" + text + "</color>";
	}

	public static string SetWhite (this string text) {
		return "<color=\"#FFFFFF\">" + text + "</color>";
	}
	
	public static string SetBlack (this string text) {
		return "<color=\"#000000\">" + text + "</color>";
	}
	
	public static string SetHex (this string text, string hex) {
		return "<color=\"#" + hex + "\">" + text + "</color>";
	}
	
	public static string ToIconString(this string original, Renderer renderer)
	{
		string org = original;
		
		original = original.Replace("[mail]", Icon(0, 0));
		original = original.Replace("[win]", Icon(1, 0));
		original = original.Replace("[bomb]", Icon(1, 1));
		original = original.Replace("[heart]", Icon(0, 1));
		original = original.Replace("[alliance]", Icon(2, 0));
		original = original.Replace("[star]", Icon(2, 1));
		original = original.Replace("[rating]", Icon(3, 1));
		original = original.Replace("[titanium]", Icon(4, 1));
		original = original.Replace("[power]", Icon(0, 2));
		original = original.Replace("[gold]", Icon(1, 2));
		original = original.Replace("[plasma]", Icon(2, 2));
		
		// Comparing with the untouched copy tells whether any token was replaced; if so, the icon
		// material becomes the second material, which the quads' material=1 selects, otherwise any
		// extra materials are dropped.
		if(original != org)
		{
			renderer.materials = new Material[] {renderer.materials[0], Resources.Load("IconMaterial") as Material};
		}
		else
		{
			renderer.materials = new Material[] {renderer.materials[0]};
		}
		
		return original;
	}
	
	private static string Icon(int x, int y)
	{
		return Icon (x, y, 1);
	}
	
	private static string Icon(int x, int y, int width)
	{
		// x and y are cell indexes that Convert turns into index*40/256, and y is written as 1
		// minus the cell's lower edge; for example Icon(1, 2) gives x=0.15625,
		// y=1-0.46875=0.53125, width and height 0.15625.
		return SetWhite ("<quad material=1 size=30 x=" 
		                + Convert (x) + " y=" 
		                + (1 - Convert (y + 1)) + " width=" 
		                + (Convert (1) * width) + " height=" 
		                + Convert (1) + " />");
	}
	
	private static float Convert (int index)
	{
		return ((float) index) * 40f/256f;
	}
}
