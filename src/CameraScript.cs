/*
 * Declares a target transform and timing fields; the Start and OnTriggerEnter bodies are empty.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour
{
	private Vector3 pos;

	public Transform target;

	private float savedTime;

	private float nextTime;

	private float timeGap = 0.01f;

	private void Start()
	{
	}

	private void OnTriggerEnter()
	{
	}
}
