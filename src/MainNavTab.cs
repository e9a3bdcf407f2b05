/*
 * Each frame moves this transform a tenth of the remaining local distance toward the target given
 * to MoveTo, slowing as it nears.
 */
using UnityEngine;

public class MainNavTab : MonoBehaviour 
{
	Transform target = null;

	public void MoveTo(Transform target)
	{
		this.target = target;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(target == null)
			return;

		transform.localPosition -= (transform.localPosition - target.localPosition) * 0.1f;
	}
}
