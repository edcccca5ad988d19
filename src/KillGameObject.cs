/*
 * Destroys the GameObject it is attached to lifeTime seconds (3 by default) after Awake.
 */
using UnityEngine;

public class KillGameObject : MonoBehaviour {

	//Inspector
	public float lifeTime = 3.0f;

	//private
	void Awake ()
	{
		Destroy (gameObject, lifeTime);
	}
}
