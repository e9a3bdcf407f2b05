/*
 * Holds source textures and, at matching indices, their UV rectangles in offsets. Add and Remove
 * edit the texture array and then call CreateAtlas, which drops null entries and sorts the rest by
 * name, so a texture's index can shift after any edit.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ComplexSpriteAtlas : MonoBehaviour
{
	public int padding = 10;
	public enum TextureSize {
		Size_32 = 32, 
		Size_64 = 64, 
		Size_128 = 128,
		Size_256 = 256,
		Size_512 = 512,
		Size_1024 = 1024,
		Size_2048 = 2048,
		Size_4096 = 4096
	}
	
	public TextureSize atlasSize = TextureSize.Size_2048;
	
	public int largestOutput {
		get {
			// Enum values equal their pixel sizes, so Size_2048 yields 2048.
			return (int)atlasSize;
		}
	}
	
	public Texture2D[] textures;
	public List<Texture2D> mappedTextures = new List<Texture2D>();
	public Texture2D atlas;
	public Material material;
	public List<Material> mappedMaterials = new List<Material>();
	[HideInInspector]
	public Rect[] offsets;
	public bool readWriteEnabled = false;
	public bool enableMipmaps = false;
	public bool exportAsResource = false;
	public bool multiAtlas = false;
	public Material defaultMaterial;
	
	/// <summary>
	/// Returns the rectangle at the texture's index, or the whole-texture rect (0,0,1,1) when the
	/// texture is absent or offsets is missing or too short.
	/// </summary>
	public Rect Offset(Texture2D texture) {
		for (int i = 0; i < textures.Length; i++) {
			if (textures[i] == texture) {
				if (offsets != null && i < offsets.Length)
					return offsets[i];
				break;
			}
		}
		return new Rect(0, 0, 1, 1);
	}
	
	/// <summary>
	/// Nulls only the first match and lets Clean compact the array; returns false without
	/// rebuilding when the texture is absent.
	/// </summary>
	public bool Remove(Texture2D texture) {
		for (int i = 0; i < textures.Length; i++) {
			if (textures[i] == texture) {
				textures[i] = null;
				CreateAtlas();
				return true;
			}
		}
		return false;
	}
	
	public bool Add(Texture2D texture) {
		Debug.Log("Adding " + texture.name + " to " + name);
		List<Texture2D> t = new List<Texture2D>();
		t.AddRange(textures);
		// Duplicates are rejected before the array or atlas is touched.
		if (t.Contains(texture))
			return false;
		
		t.Add(texture);
		textures = t.ToArray();
		CreateAtlas();
		return true;
	}
	
	public bool Contains(Texture2D texture) {
		for (int i = 0; i < textures.Length; i++) {

			if (textures[i] == texture) {
				return true;
			}
		}
		return false;
	}

	void Clean()
	{
		List<Texture2D> textList = new List<Texture2D>();
		for (int i = 0; i < textures.Length; i++) {
			if (textures[i] != null)
				textList.Add(textures[i]);
		}
		textList.Sort((Texture2D x, Texture2D y) => { return x.name.CompareTo(y.name); });
		textures = textList.ToArray();
	}
	
	
	[ContextMenu("Create Atlas")]
	public void CreateAtlas()
	{
		Clean();
	}
}
