/*
 * Play puts the player's rigidbody to sleep and runs a named iTween event on the player object,
 * and ReenableRigidbody wakes the body again. Both methods depend on Start having found the
 * PlayerController first.
 */
using UnityEngine;

public class EagleFlightController : MonoBehaviour
{
	public PlayerController playerController;
	public string tweenName;
	
	void Start ()
	{
		playerController = FindObjectOfType(typeof(PlayerController)) as PlayerController;
	}
	
	public void Play()
	{
		playerController.gameObject.rigidbody.Sleep ();
		iTweenEvent.GetEvent(playerController.gameObject, tweenName).Play();
	}
	
	public void ReenableRigidbody()
	{
		playerController.gameObject.rigidbody.WakeUp ();
	}
}
