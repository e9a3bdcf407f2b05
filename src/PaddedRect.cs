using UnityEngine;

/// <summary>
/// A rectangle of width by height round the object, with an amount of padding on each side, that
/// the layout reads back; the editor shows it as a gizmo.
/// </summary>
public class PaddedRect : MonoBehaviour {
	public float width;
	public float height;
	public float leftAmount;
	public float rightAmount;
	public float topAmount;
	public float bottomAmount;

	protected virtual void OnDrawGizmos() {
		Gizmos.color = Color.white;
		Gizmos.DrawWireCube(transform.position + new Vector3((rightAmount - leftAmount) / 2f, (topAmount - bottomAmount) / 2f, 0), new Vector3(width + leftAmount + rightAmount, height + topAmount + bottomAmount, 0.1f));
	}
}
