/*
 * Draws a small wire sphere gizmo at the object's position.
 */
using UnityEngine;

public class ComplexSpriteDisplayVert : MonoBehaviour
{
	private void OnDrawGizmos() {
		Gizmos.DrawWireSphere(transform.position, 0.05f);
	}
}
