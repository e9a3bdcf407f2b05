/*
 * Slides the object in a straight line from start to end, relative to its parent, then wraps back
 * to start; it also runs in the editor.
 */
using UnityEngine;
using System;

[ExecuteInEditMode]
public class Cloud : MonoBehaviour {
	public Vector3 end;
	public Vector3 start;
	public float speed;
	public float position;

	private long last = System.DateTime.UtcNow.Ticks;

	void Update () {
		// A tick is 100 ns, so one second is 10,000,000 ticks and adds speed × 10: speed 0.1
		// covers the whole path each second.
		position += speed * ((System.DateTime.UtcNow.Ticks - last) * 0.000001f);
		if(position >= 1){
			position %= 1;
		}
		transform.localPosition = start + (end-start)*position;
		last = System.DateTime.UtcNow.Ticks;
	}

	void OnEnable(){
		// Starts somewhere random along the path.
		position = UnityEngine.Random.value;
		transform.localPosition = start + (end-start)* position;
	}

	void OnDisable(){

	}

	void OnDrawGizmos(){

		Debug.DrawLine(transform.parent.position + start, transform.parent.position + end);
	}
}
