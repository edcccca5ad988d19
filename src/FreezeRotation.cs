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
		// Reassigns the transform's own current rotation each late update.
		transform.rotation = new Quaternion (transform.rotation.x, transform.rotation.y, transform.rotation.z, transform.rotation.w);
	}
}
