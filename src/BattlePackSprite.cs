/*
 * Shows a battle pack's tier on the attached GeekSprite by swapping to the matching ShopSprites
 * image, or tinting it red for an unknown tier. Awake applies the serialized currentType, callers
 * then use either Swap overload, and every swap ends by updating colours and rebuilding the mesh.
 */
using UnityEngine;
using Client.Data;
using Client;
using Windows;
using Client.Data.CodexData;

[RequireComponent(typeof(GeekSprite))]
public class BattlePackSprite : MonoBehaviour
{
	public enum PackType
	{
		Bronze = 1,
		Silver = 2,
		Gold = 3,
		Platinum = 4,
        Unknown
	}

	public PackType currentType;
	public GeekSprite sprite
	{
		get
		{
			return gameObject.GetComponent<GeekSprite>();
		}
	}
	
	// Use this for initialization
	void Awake ()
	{
		Swap(currentType);
	}

    public void Swap(int level)
    {
        // Converts a zero-based level to the enum: 0 gives Bronze (1), 3 gives Platinum (4) and 4
        // gives Unknown (5).
        Swap((PackType)level + 1);
    }

	public void Swap(PackType pack)
	{
		currentType = pack;

        // Resetting the tint first clears red left by an earlier Unknown swap; a value with no
        // case, such as 0, keeps the current image with a white tint.
        sprite.config.color = Color.white;

		switch(pack)
		{
			case PackType.Bronze:
			sprite.SwapSprite(new GeekSpriteReference("ShopSprites", "Battle_Pack_Bronze"));
			break;

			case PackType.Silver:
			sprite.SwapSprite(new GeekSpriteReference("ShopSprites", "Battle_Pack_Silver"));
			break;

			case PackType.Gold:
			sprite.SwapSprite(new GeekSpriteReference("ShopSprites", "Battle_Pack_Gold"));
			break;

			case PackType.Platinum:
			sprite.SwapSprite(new GeekSpriteReference("ShopSprites", "Battle_Pack_Platinum"));
			break;

            case PackType.Unknown:
            sprite.config.color = new Color(1.0f, 0.2f, 0.2f);
			break;
		}
        sprite.UpdateColors();
        sprite.RegenerateMesh();
	}
}
