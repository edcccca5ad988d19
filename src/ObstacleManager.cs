/*
 * Keeps a pool of obstacle copies for the current world and places random ones on each new road
 * piece. UpdateObstacleStack picks the prefab array for a world type, and InstantiateObstacles
 * replaces the pool. Idle copies are destroyed, in-use ones get a delayed destroy, and new copies
 * are parked at height 99999. obstaclesStack holds every pooled copy, and obstaclesStackList is a
 * draw bag. PlaceObstacle draws from the bag without replacement and refills it from the stack
 * when it runs empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObstacleManager : MonoBehaviour {

	public Obstacle[] obstacleCountrySide;
	public Obstacle[] obstacleDeepForest;
	public Obstacle[] obstacleDesert;
	public Obstacle[] obstacleSnow;

	[SerializeField]
	private GameObject[] obstaclesStack;

	[SerializeField]
	private List<GameObject> obstaclesStackList = new List<GameObject>();

	private PlayerController playerController;

	/// <summary>
	/// Upper bound on obstacles per road piece. Fewer are placed when the road has fewer nodes or a
	/// drawn copy is already in use.
	/// </summary>
	[RangeAttribute (0, 6)]
	[SerializeField]
	private int obstacleCountLimit = 2;

	private static ObstacleManager instance;
	public static ObstacleManager SharedInstance {
		get {
			return instance;
		}
	}
	// Use this for initialization
	void Start () {
		instance = this;
		playerController = FindObjectOfType (typeof(PlayerController)) as PlayerController;
		// The pool is first filled for the world that is current when the scene starts.
		UpdateObstacleStack(playerController.RoadSpawnner.WM.CurrentWorldType);
	}

	public void UpdateObstacleStack(Constants.WorldType worldType) {
		switch (worldType) {
		case Constants.WorldType.COUNTRY_SIDE:
			InstantiateObstacles (obstacleCountrySide);
			break;
		case Constants.WorldType.DEEP_FOREST:
			InstantiateObstacles (obstacleDeepForest);
			break;
		case Constants.WorldType.DESERT:
			InstantiateObstacles (obstacleDesert);
			break;
		case Constants.WorldType.SNOW:
			InstantiateObstacles (obstacleSnow);
			break;
		// World types not listed above use the country side set.
		default:
			InstantiateObstacles (obstacleCountrySide);
				break;
		}
	}

	private void InstantiateObstacles(Obstacle[] _obstacles) {
		if (obstaclesStack.Length > 0) {
			for (int i = 0; i < obstaclesStack.Length; i++) {
				if (obstaclesStack [i].gameObject.GetComponent<Obstacle> ().isInUse) {
					// Temporary fix to avoid case where player are behind a obstacle which is in use that obstacle never gets destroyed
					Obstacle inUseObstacle = obstaclesStack [i].gameObject.GetComponent<Obstacle> ();
					inUseObstacle.StartCoroutine (inUseObstacle.DestoryObstacleAfterDelay ());
				} else {
					Destroy (obstaclesStack [i].gameObject);
				}
			}
		}
		obstaclesStack = null;
		obstaclesStack = new GameObject[_obstacles.Length];
		obstaclesStackList.Clear ();
		int tempIndex = 0;
		foreach (Obstacle _obstacle in _obstacles) {
			// An entry without a game object is skipped; tempIndex counts the copies made, and
			// the stack is cut to them below so no slot stays empty.
			if (!_obstacle.gameObject) {
				continue;
			}
			// The prefab's own flag is cleared so its copies start out free.
			_obstacle.isInUse = false;
			// Each copy keeps the prefab's rotation and starts parked at height 99999, the same
			// spot MoveOutOfView uses.
			GameObject temp = Instantiate (_obstacle.gameObject, new Vector3(0,99999,0), Quaternion.identity * _obstacle.transform.rotation) as GameObject;
			obstaclesStack [tempIndex] = temp;
			RefillObstacleList(temp);
			tempIndex++;
		}
		System.Array.Resize (ref obstaclesStack, tempIndex);
	}

	/// <summary>
	/// Refills the bag with every pooled copy, including ones still in use; PlaceObstacle skips
	/// those when they are drawn.
	/// </summary>
	private void RefillObstacleList() {
		foreach (GameObject obj in obstaclesStack) {
			obstaclesStackList.Add (obj);
		}
	}

	private void RefillObstacleList(GameObject _obstacleGO) {
		obstaclesStackList.Add (_obstacleGO);
	}

	public void PlacePrefabOnNextRoad(RoadSpawnner roadSpawnner, Constants.WorldType currentWorldType)
	{
		if (roadSpawnner.NextRoad.GetComponent<RoadScript> ().roadType == Constants.RoadType.NONE) {
			return;
		}
		
		ObstacleNodesManager obstacleNodesManager = roadSpawnner.NextRoad.GetComponentInChildren<ObstacleNodesManager>();
		if (!obstacleNodesManager) {
			return;
		}
		
		if (obstacleNodesManager.obstacleNode.Length > 0) {
			PlaceObstacle (obstacleNodesManager.obstacleNode);
		}
	}

	private void PlaceObstacle(ObstacleNode[] obstacleNodes) {
		// Nothing is placed when the pool or the bag is empty or the road has no nodes.
		if (obstaclesStack == null || obstacleNodes.Length < 1 || obstaclesStackList.Count < 1) {
			return;
		}
		
		// Node i gets the i-th draw. With a limit of 2 and three nodes, nodes 0 and 1 can be
		// filled; with one node, the loop ends after node 0. A drawn copy that is in use leaves
		// its node empty.
		for (int i = 0; i < obstacleCountLimit; i++) {
			if (i >= obstacleNodes.Length) {
				return;
			}
			int randomIndex = Random.Range (0, obstaclesStackList.Count);
			Obstacle obstacle = obstaclesStackList[randomIndex].GetComponent<Obstacle>();
			// The drawn entry is removed, so that copy cannot be drawn again until the bag empties
			// and is refilled.
			obstaclesStackList.RemoveAt(randomIndex);
			if (obstaclesStackList.Count < 1) {
				RefillObstacleList();
			}

			if (obstacle.isInUse){
				continue;
			}
			
			obstacleNodes[i].isFree = false;
			// The one node is repeated to fill the three-slot array, so freeing them later sets
			// the same node three times.
			ObstacleNode[] nodes = new ObstacleNode[] { obstacleNodes[i], obstacleNodes[i], obstacleNodes[i] };
			obstacle.isInUse = true;
			obstacle.obstacleNodes = nodes;

			// The node's rotation is added on top of the copy's current rotation; MoveOutOfView
			// restores the default rotation before reuse.
			obstacle.transform.rotation = obstacle.transform.rotation * obstacleNodes[i].transform.rotation;

			obstacle.gameObject.SetActive(true);
			obstacle.MoveToWorld(new Vector3(obstacleNodes[i].position.x, obstacle.customHeightValue, obstacleNodes[i].position.z));

			// This must come after MoveToWorld, which overwrites the position; the final height is
			// the copy's customHeightValue.
			obstacle.RepositionObstacle();
		}
	}
}
