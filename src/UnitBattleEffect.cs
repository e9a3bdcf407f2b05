/*
 * Flashes the sprites in the list on and off for about four seconds after Fire is called. Update
 * lowers a countdown each frame and shows the sprites when the rounded countdown is even. It hides
 * them when it is odd, and hides them all once the countdown drops below zero.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Script created to add effect when creature fire a battle in the battle field
/// </summary>
public class UnitBattleEffect : MonoBehaviour
{
    public enum FireType{
        Missle,
        Bullet
    }

    public List<GameObject> flashSprites;

    private float countdown;

    public FireType fireType;
    public float speed = 10f;

    public void Fire()
    {
        // Update subtracts speed per second, so this lasts 4 + Random.value/speed seconds whatever
        // the speed.
        countdown = 4 * speed + Random.value;
    }

    void Update()
    {
        
        // The countdown goes below zero only once. Resetting it to zero lets the next check idle
        // until Fire runs again.
        if (countdown < 0)
        {
            countdown = 0;
            flashSprites.ForEach(
                delegate (GameObject obj) {
                    obj.gameObject.SetActive(false);
                }
            );
            return;
        }

        if (countdown <= 0)
        {
            return;
        }

        // Each integer step of the countdown takes 1/speed seconds, so at speed 10 the sprites
        // toggle every 0.1 seconds.
        if (Mathf.RoundToInt(countdown)%2==0)
        {
            flashSprites.ForEach(
                delegate (GameObject obj) {
                    obj.gameObject.SetActive(true);
                }
            );
        }
        else
        {
            flashSprites.ForEach(
                delegate (GameObject obj) {
                    obj.gameObject.SetActive(false);
                }
            );
        }



        countdown -= Time.deltaTime * speed;
    }

}
