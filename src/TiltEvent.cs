/*
 * Holds one pair of tilt readings, x and y, as plain fields.
 */
using UnityEngine;

public class TiltEvent {

	public float x;
	public float y;
	
	public TiltEvent(float _x, float _y) {
		x = _x;
		y = _y;
	}
}
