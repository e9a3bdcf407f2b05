/*
 * Shows the league icon for a zero-based level on the attached GeekSprite, showing level 0 first
 * in Awake.
 */
using UnityEngine;
using Client.Data;
using Client.Data.CodexData;
using Client;
using Windows;

[RequireComponent(typeof(GeekSprite))]
public class LeagueIconSprite : MonoBehaviour
{
	public GeekSprite sprite
	{
		get
		{
			return gameObject.GetComponent<GeekSprite>();
		}
	}
	
	int _level = 0;

	// Use this for initialization
	void Awake ()
	{
		Swap(_level);
	}

	public void Swap(int level)
	{
		_level = level;
		// Level 0 looks up "UI_Icon_League_" plus "1" passed through ZeroPadLeft(2).
		sprite.SwapSprite(new GeekSpriteReference("LeagueSprites", "UI_Icon_League_"+(_level+1).ToString().ZeroPadLeft(2)));
        sprite.RegenerateMesh();
	}
}
