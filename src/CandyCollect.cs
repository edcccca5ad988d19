using UnityEngine;

public class CandyCollect : MonoBehaviour
{

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Runs every frame, re-scheduling destruction for half a second after the particle
		// duration.
		Destroy(gameObject, particleSystem.duration + 0.5f);
	}
}
