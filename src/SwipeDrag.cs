/*
 * Declares a per-touch record of position, swipe state and start time, plus an empty component.
 */
using UnityEngine;

public class TouchInfo
{
	public Vector2 touchPosition;

	public bool swipeComplete;

	public float timeSwipeStarted;
}

public class SwipeDrag : MonoBehaviour
{
}
