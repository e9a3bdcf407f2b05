/*
 * Shows a commander portrait on the attached GeekSprite, taking the image from CharacterSprites by
 * id and cropping it for a profile or full view. Ids with no commander info are ignored and change
 * nothing.
 */
using UnityEngine;
using Client.Data;
using Client.Data.CodexData;
using Client;
using Windows;

[RequireComponent(typeof(GeekSprite))]
public class CommanderSprite : MonoBehaviour
{
    public enum ViewType { Profile, Full }

    public ViewType viewType;

    public GeekSprite sprite
    {
        get
        {
            return gameObject.GetComponent<GeekSprite>();
        }
    }

    public void Swap(string id)
    {
        var info = Codex.instance.GetCommanderInfo(id);
  		
        if (info == null)
            return;

        // The sprite name is the id after ZeroPadLeft(2).
        var spriteRef = new GeekSpriteReference("CharacterSprites", id.ZeroPadLeft(2));

		// Ids 0 to 3 get their own full-width crop, with a height fraction of 0.38 to 0.4 for
		// Profile and 0.915 to 1 for Full; any other id keeps the crop already in the config.
		if (id == "0")
			sprite.config.crop = viewType == ViewType.Profile
				? new Rect(0, 0, 1f, 0.4f)
				: new Rect(0, 0, 1f, 0.915f);
		else if (id == "1")
			sprite.config.crop = viewType == ViewType.Profile
				? new Rect(0, 0, 1f, 0.4f)
				: new Rect(0, 0, 1f, 0.933f);
		else if (id == "2")
			sprite.config.crop = viewType == ViewType.Profile
				? new Rect(0, 0, 1f, 0.38f)
				: new Rect(0, 0, 1f, 1f);
		else if(id == "3")
			sprite.config.crop = viewType == ViewType.Profile
				? new Rect(0, 0, 1f, 0.39f)
				: new Rect(0, 0, 1f, 0.965f);

        sprite.SwapSprite(spriteRef, sprite.config);
        sprite.RegenerateMesh();
    }
}
