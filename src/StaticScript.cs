using UnityEngine;

/// <summary>
/// Base of the scripts that live for the whole run. Each one sits under the "StaticScripts"
/// GameObject, so destroying that object stops them all.
/// </summary>
public class StaticScript : MonoBehaviour {
	protected virtual void Awake() {
		var root = GameObject.Find("StaticScripts");
		if (root == null) {
			root = new GameObject("StaticScripts");
		}
		transform.parent = root.transform;
	}
}
