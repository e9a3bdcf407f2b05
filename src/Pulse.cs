/*
 * Fades a sprite's alpha between 0 and 1 and back, a two-second cycle at speed 1; enabling shows
 * it opaque, disabling hides it.
 */
using UnityEngine;

[RequireComponent(typeof(GeekSprite))]
public class Pulse : MonoBehaviour
{
    public float time;
    public float speed = 1;
    public GeekSprite sprite { get { return GetComponent<GeekSprite>(); } }
    
    protected void Awake()
    {
        SetAlpha(enabled ? 1 : 0);
    }

    protected virtual void Update()
    {
        time += Time.deltaTime * speed;
        SetAlpha(Mathf.PingPong(time, 1));
    }

    protected void SetAlpha(float a)
    {
        // Same white on all four corners, so only transparency changes.
        sprite.config.colors = new Color[] { new Color(1, 1, 1, a), new Color(1, 1, 1, a), new Color(1, 1, 1, a), new Color(1, 1, 1, a) };
        sprite.UpdateColors();
    }

    protected virtual void OnDisable()
    {
        SetAlpha(0);
    }

    protected virtual void OnEnable()
    {
        SetAlpha(1);
    }
}
