/*
 * An obstacle that creates a separate pole object in Start. Once the player comes within the
 * activation distance it moves down its own up axis every frame. When it is placed in the world,
 * the pole is set below it, and 30 seconds later both are parked far out of view so they can be
 * reused.
 */
using UnityEngine;
using System.Collections;

public class Icicle : Obstacle
{
	public GameObject 	poleGO;
	private GameObject 	pole;
	
	void Start () 
	{
		base.Start();
		// The pole's rotation combines the icicle's rotation with the prefab's own rotation.
		pole = Instantiate(poleGO, transform.position, this.transform.rotation * poleGO.transform.rotation) as GameObject;
	}

	public override void Update ()
	{
		if(canActivatePlayerAtDistance(playerController.transform))
		{
			// The icicle moves speed units per second along its negative up axis, for as long as
			// the distance check holds.
			transform.position += transform.up * (-speed) * Time.deltaTime;
		}
	}
	
	public override void MoveToWorld(Vector3 position)
	{
		this.transform.position = position;
		
		// The pole keeps the icicle's x and z but is set at height 0.
		pole.transform.position = new Vector3(this.transform.position.x, 0, this.transform.position.z);
		// Set as in Start, from the icicle's rotation and the prefab's own.
		pole.transform.rotation = this.transform.rotation * poleGO.transform.rotation;
		// The delayed coroutine hides the obstacle and marks it free for reuse.
		StartCoroutine (MoveOutOfView ());
	}

	protected override IEnumerator MoveOutOfView()
	{
		// After 30 seconds the flags are reset, the nodes are freed, and both objects are moved to
		// y 99999 instead of being destroyed.
		yield return new WaitForSeconds (30);
		
		bHasPlayedClipOnce = false;
		
		isInUse = false;
		
		ObstacleNode.IsNodeFree(obstacleNodes, true);
		
		transform.rotation = defaultRotation;
		transform.position = new Vector3(0, 99999, 0);
		
		pole.transform.rotation = defaultRotation;
		pole.transform.position = new Vector3(0, 99999, 0);
	}
	
	public override IEnumerator DestoryObstacleAfterDelay()
	{
		yield return new WaitForSeconds(10.0f);
		Destroy(gameObject);
		// The pole is its own instantiated object, so it has to be destroyed separately from the
		// icicle.
		Destroy(pole);
	}
}
