/*
 * Holds two inspector-set values for an obstacle object: canSlowDown, which defaults to true, and
 * an ObstacleFunction that defaults to NONE.
 */
using UnityEngine;

public class EnvironmentObstacles : MonoBehaviour
{
	public bool canSlowDown = true;
	public Constants.ObstacleFunction funciton = Constants.ObstacleFunction.NONE;
}
