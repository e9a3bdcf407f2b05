/*
 * Scatters each direct child across a square from 0 to bounds on its local X and Z axes, with Y
 * set to zero, when Randomise is chosen from the component's context menu.
 */
using UnityEngine;

public class EditorRandomPosition : MonoBehaviour {
    public float bounds = 5f;

    [ContextMenu("Randomise")]
    void RandomPosition() {
        var coms = transform.GetComponentsInChildren<Transform>();

        foreach (Transform child in transform) {
            child.localPosition = new Vector3(Random.Range(0f, bounds), 0, Random.Range(0f, bounds));
        }
    }
}
