/*
 * Displays a commander sprite chosen by _id once the item starts.
 */
using UnityEngine;

public class CommanderScrollerItem : MonoBehaviour 
{
	public string _id;
    public CommanderSprite sprite;

	void Start () 
	{
        sprite.Swap(_id);
	}
}
