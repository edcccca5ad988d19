/*
 * Shifts the object sideways once at start, along its own right axis, to the left or right as
 * allignment says.
 */
using UnityEngine;

public class NodeFixer : MonoBehaviour {

	public enum Allignment {
		Left,
		Right
	}

	public Allignment allignment;

	public float offset = 2f;

	// Use this for initialization
	void Start () {
		// This overwrites any inspector value, so the shift is always 2 units.
		offset = 2f;
		if (allignment == Allignment.Left) {
			transform.position = transform.position - transform.right * offset;
		} else {
			transform.position = transform.position + transform.right * offset;
		}
	}
}
