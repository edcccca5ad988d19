/*
 * Holds one drag's x and y distance, measured in tenths of the screen.
 */
using UnityEngine;

public class MoveEvent
{
	public float xDistance;
	public float yDistance;
	
	public MoveEvent(float x, float y)
	{
		xDistance = x;
		yDistance = y;
	}
}
