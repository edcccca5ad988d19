/*
 * Spawns candy prefabs at this spawner, moves each one at random to a left, centre or right lane
 * at a fixed height, and destroys it after a fixed delay. As a Lolly subclass it also gets the
 * magnet and pickup behaviour. The public road spawn runs only when at least two ObstacleNode
 * children exist and the second one is free.
 */
using UnityEngine;
using System.Collections;

public class CandyGeneration : Lolly
{
	public GameObject slidingCandies;
	private GameObject CandyPrefab;
	public Constants.ObstacleType obstacleType;
	public Constants.ObstacleFunction obstacleFunction;

	public enum Allignment
	{
		Left,
		Center,
		Right,
		/// <summary>
		/// Sentinel used as the exclusive upper bound when picking a random alignment; it is never
		/// returned.
		/// </summary>
		Count
	}

	//     constants values;
	public Constants.CandyHost candyHost = Constants.CandyHost.ROAD;

	private Allignment allignment = Allignment.Center;
	private float offset = 2.0f;

	//fixedValues
	private float candiesHeight = 1.25f;
	private float candyPrefabDeletionTime = 25f;

	// Use this for initialization
	void Start ()
	{
		// Required because this Start hides Lolly.Start; without it the flags and the shared
		// player lookup would never be set up.
		base.Start();
	}

	Allignment GetAllignment()
	{
		// Random.Range with int arguments excludes the maximum, so Range(0, 3) gives 0, 1 or 2.
		Allignment candyAllignment = (Allignment) Random.Range(0, (int) Allignment.Count);
		return candyAllignment;
	}

	public Vector3 GetCandyPosition(Transform prefabTransform)
	{
		// The transform passed in is moved in place: Left shifts it 2 units along its -right axis,
		// Right along +right, and Center leaves it unchanged.
		switch (GetAllignment()) {
			case Allignment.Left:
				prefabTransform.transform.position -= prefabTransform.right * offset;
				break;
			case Allignment.Right:
				prefabTransform.transform.position += prefabTransform.right * offset;
				break;
		}

		// Height is forced to candiesHeight (1.25) whatever the spawner's y; x and z come from the
		// shifted transform.
		return new Vector3 (prefabTransform.transform.position.x, candiesHeight, prefabTransform.transform.position.z);
	}

	// candy to be spawned on obstacle;
	void SpawnCandiesOnObstacle (GameObject candyPrefab)
	{
		Obstacle _obstacle = transform.root.GetComponent<Obstacle> ();
			
		GameObject ClonedCandyPrefab =  Instantiate (candyPrefab, transform.position, _obstacle.transform.rotation * candyPrefab.transform.rotation) as GameObject;
		ClonedCandyPrefab.transform.position = GetCandyPosition(ClonedCandyPrefab.transform);
		Destroy (ClonedCandyPrefab, candyPrefabDeletionTime);
	}

	/// candies to be spawned on road
	void SpawnCandiesOnRoad (GameObject candyPrefab)
	{
		ObstacleNode[] obstacleNodes = this.gameObject.GetComponentsInChildren<ObstacleNode>();
		Debug.Break();

		if(obstacleNodes.Length < 1)
		{
			return;	
		}

		GameObject ClonedCandyPrefab = Instantiate (candyPrefab, transform.position, transform.rotation * candyPrefab.transform.rotation) as GameObject;
		ClonedCandyPrefab.transform.position = GetCandyPosition (ClonedCandyPrefab.transform);
		Destroy (ClonedCandyPrefab, candyPrefabDeletionTime);

		obstacleNodes = null;
	}
		
	//public
	public void SpawnCandiesOnRoad ()
	{
		ObstacleNode[] obstacleNodes = this.gameObject.GetComponentsInChildren<ObstacleNode>();

		// Returns early unless there are at least two nodes, so indexing element 1 below stays in
		// range.
		if(obstacleNodes.Length < 2)
		{
			return;	
		}

		if(!obstacleNodes[1].isFree)
		{
			return;	
		}

		GameObject ClonedCandyPrefab = Instantiate (slidingCandies, transform.position, transform.rotation * slidingCandies.transform.rotation) as GameObject;
		ClonedCandyPrefab.transform.position = GetCandyPosition (ClonedCandyPrefab.transform);
		Destroy (ClonedCandyPrefab, candyPrefabDeletionTime);

		obstacleNodes = null;
	}

	private IEnumerator DestroyCandiesAndMakeNodeFree (ObstacleNode[] _obstacleNodes)
	{
		yield return new WaitForSeconds (candyPrefabDeletionTime);
		ObstacleNode.IsNodeFree (_obstacleNodes, true);
	}
}
