/*
 * Slides the popup to (0, -5, 0) to hide it and back to the origin to show it, each call adding a
 * new 0.4-second sine-eased move tween.
 */
using UnityEngine;

public class MenuPopup : MonoBehaviour 
{
	public void Hide()
	{
		DMoveTween tweener = gameObject.AddComponent<DMoveTween>();
		tweener.moveTo(new Vector3(0f, -5f, 0f));
		tweener.easing = DTween.Easing.EASEOUTSINE;
        tweener.duration = 0.4f;
	}
	
	public void Show()
	{
		DMoveTween tweener = gameObject.AddComponent<DMoveTween>();
		tweener.moveTo(Vector3.zero);
		tweener.easing = DTween.Easing.EASEOUTSINE;
        tweener.duration = 0.4f;
	}
}
