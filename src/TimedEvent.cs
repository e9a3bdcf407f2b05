/*
 * Measures wall-clock seconds elapsed since construction, since a given start time, or since the
 * last Reset, all based on local DateTime.Now.
 */
using System;
using UnityEngine;

public class TimedEvent 
{
	DateTime lastTime = DateTime.Now;
	
	public TimedEvent () {
		Reset ();
	}

	public TimedEvent (DateTime lastTime) {
		this.lastTime = lastTime;
	}
	
	public double secondsSinceUpdate { get { return (DateTime.Now - lastTime).TotalSeconds; } }
	
	public void Reset () { lastTime = DateTime.Now; }
}
