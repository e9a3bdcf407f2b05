/*
 * Shows an item image from ItemSprites by numeric id, and gives items of level 80 or more a shared
 * shine material.
 */
using UnityEngine;
using Client.Data;
using Client.Data.CodexData;
using Client;
using Windows;

[RequireComponent(typeof(GeekSprite))]
public class IventoryItemSprite : MonoBehaviour
{
	public GeekSprite sprite
	{
		get
		{
			return gameObject.GetComponent<GeekSprite>();
		}
	}
	
	static Material shine = null;
	
	public void Swap(string id, int level)
	{
		int itemCount = GeekSpriteIndex.GetCollection("ItemSprites").sprites.Count;
		// Ids above the collection size are clamped to it: with 50 sprites, id "73" becomes "50".
		if (int.Parse (id) > itemCount) {
			id = "" + itemCount;
		}
		
		sprite.SwapSprite(new GeekSpriteReference("ItemSprites", id));
        sprite.RegenerateMesh();
		
		if(level >= 80)
		{
			// Kept static and made once, so all item sprites share it and the texture of whichever
			// sprite created it.
			if(shine == null)
			{
				shine = Instantiate(Resources.Load("ItemShine")) as Material;
				shine.mainTexture = sprite.renderer.material.mainTexture;
			}
			sprite.renderer.material = shine;
		}
	}
}
