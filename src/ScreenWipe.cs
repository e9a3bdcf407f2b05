/*
 * Runs one full-screen cloud transition loaded from Resources. Show spawns it, grows the clouds in
 * from random offsets and calls back once they settle; Hide shrinks them away and hands the object
 * to completeDestroy. The static instance allows one wipe at a time, so Show does nothing while
 * one exists and Hide does nothing without one.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScreenWipe : MonoBehaviour 
{
	const float Depth = 1f;
	const float Duration = 0.75f;

	static ScreenWipe instance;

	public List<Transform> clouds = new List<Transform>();

	public static void Show(System.Action callBack)
	{
        if (instance != null) return;

		var wipe = GameObject.Instantiate(Resources.Load("ScreenWipe")) as GameObject;
		instance = wipe.GetComponent<ScreenWipe>();

		instance.clouds.ForEach(cloud => {
			var scale = cloud.gameObject.AddComponent<DScaleTween>();
			scale.scaleFrom(Vector3.zero);
			scale.easing = DTween.Easing.EASEOUTSINE;
            scale.duration = Duration;
			
			var move = cloud.gameObject.AddComponent<DMoveTween>();
			// Each cloud starts up to 5 units off in x and y and Depth off in z, then moves to its
			// place in the prefab.
			move.moveFromRelative(new Vector3(UnityEngine.Random.Range(-5f, 5f), UnityEngine.Random.Range(-5f, 5f), Depth));
			move.easing = DTween.Easing.EASEOUTSINE;
            move.duration = Duration;
		});
		
		// This tween has no movement set and serves only as a timer that calls callBack after
		// Duration.
		var timer = instance.gameObject.AddComponent<DMoveTween>();
        timer.duration = Duration;
        timer.onComplete += () =>
        {
            callBack();
        };
	}
	
	public static void Hide()
	{
        if (instance == null) return;

		instance.clouds.ForEach(cloud => {
			var scale = cloud.gameObject.AddComponent<DScaleTween>();
			scale.scaleTo(Vector3.zero);
			scale.easing = DTween.Easing.EASEOUTSINE;
            scale.duration = Duration;
			
			var move = cloud.gameObject.AddComponent<DMoveTween>();
			move.moveToRelative(new Vector3(UnityEngine.Random.Range(-5f, 5f), UnityEngine.Random.Range(-5f, 5f), Depth));
			move.easing = DTween.Easing.EASEOUTSINE;
            move.duration = Duration;
		});
		
		var timer = instance.gameObject.AddComponent<DMoveTween>();
        timer.duration = Duration;
		timer.onComplete += timer.completeDestroy;
		
		// Cleared at once, so a new Show can begin while this wipe is still animating out.
		instance = null;
	}
}
