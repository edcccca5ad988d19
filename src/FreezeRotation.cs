using UnityEngine;

public class FreezeRotation : MonoBehaviour {
 
	Transform myTransform;
	private Quaternion rotation;
	   //information about camera's rotation
	private Vector3 frd;
	 
	void Awake() 
	{
		// The camera rotation is captured on wake.
		rotation = Camera.main.transform.rotation;
	}	
	// Use this for initialization
	void Start () 
	{
		
	}

	void LateUpdate() 
	{
		// Gives back the camera rotation captured on wake each late update.
		transform.rotation = rotation;
	}
}
