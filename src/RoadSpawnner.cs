/*
 * Lays the track one piece at a time from WM's theme roads, reusing the same GameObjects instead
 * of instantiating them. Awake picks the character's controller and places the home road at the
 * origin. SpawnNextRoad retires the old piece, picks a tunnel or random road, snaps it to a
 * current exit and fills it. GetPath then shifts the Previous, Current and Next window that the
 * lane getters read.
 */
using UnityEngine;

public class RoadSpawnner : MonoBehaviour
{
	public GameObject[] currentRoadArray;

	public Transform[] Path;
	public Transform[] PathLeftLane, PathRightLane;

	public Transform[] RightPath;
	public Transform[] RightPathLeftLane, RightPathRightLane;

	public Transform[] LeftPath;
	public Transform[] LeftPathLeftLane, LeftPathRightLane;

	public GameObject Exit;
	public GameObject ExitLeft;
	public GameObject ExitRight;
	public GameObject SpawnPoint;
	public GameObject PreviousRoad;
	public GameObject CurrentRoad;
	public GameObject NextRoad;
	
	public RoadScript CurrentRoadScript;
	public RoadScript NextRoadScript;
	public RoadScript NextRoadScriptProperty
	{
		get { return NextRoadScript; }
	}
	
	public GameObject HomeRoad;
	
	/// <summary>
	/// Only Straight, Left and Right move the new piece in SpawnNextRoad. Start and End leave it
	/// wherever it last stood.
	/// </summary>
	public enum PathDirection
	{
		Start = 0,
		Straight,
		Left,
		Right,
		End,
	}
	
	private PathDirection PlayerTurnDirection;
	
	public WorldManager WM;
	public ObstacleManager obstacleManagerGO;
	private ObstacleManager obstacleManager;
	float timeLastRoadSpawned;

	public PlayerController[] playerControlList;
	private GameObject currentTunnel;
	private PlayerController playerController;
	
	/// <summary>
	/// Index of the last road handed out. It starts at 0, so the first random pick skips road 0
	/// unless there is only one road.
	/// </summary>
	private int roadIndex;
	
	//for candy chains
	public GameObject leftCurvedCandyPrefab;
	public GameObject rightCurvedCandyPrefab;

	void Awake()
	{
		playerController = playerControlList[PlayerInfo.SharedInstance().characterIndex];
		currentRoadArray = WM.GetNewThemeRoads();
		SetFirstRoad();
		obstacleManager = Instantiate(obstacleManagerGO) as ObstacleManager;
	}
	// Update is called once per frame
	void Update ()
	{
		if(!NextRoad)
			return;
		
		// Refreshes the next piece's path shield every frame, so gaining or losing the powerup
		// shows on it at once.
		EnablePathShield();
	}
	
	void SetFirstRoad()
	{
		// Makes the home road current and copies its routes and exits into this spawner. Clearing
		// NextRoad keeps Update idle until the first spawn.
		CurrentRoad = HomeRoad;
		CurrentRoadScript = CurrentRoad.GetComponent<RoadScript>();
		CurrentRoad.transform.position = new Vector3(0.0f, 0.0f, 0.0f);
		CurrentRoad.SetActive(true);
		RoadScript rs = CurrentRoad.GetComponent<RoadScript>();
		
		Path = rs.Path;
		PathLeftLane = rs.PathLeftLane;
		PathRightLane = rs.PathRightLane;
		
		LeftPath = rs.LeftPath;
		LeftPathLeftLane = rs.LeftPathLeftLane;
		LeftPathRightLane = rs.LeftPathRightLane;
		RightPath = rs.RightPath;
		RightPathLeftLane = rs.RightPathLeftLane;
		RightPathRightLane = rs.RightPathRightLane;
		
		Exit = rs.Exit;
		ExitLeft = rs.ExitLeft;
		ExitRight = rs.ExitRight;
		
		NextRoad = null;
		
		timeLastRoadSpawned = Time.time;
	}

	GameObject GetStraightRoad()
	{
		GameObject theChosenRoad = null;
		for(int i = 0; i < currentRoadArray.Length; ++i)
		{
			if(currentRoadArray[i].CompareTag("StraightRoad"))
			{
				theChosenRoad = currentRoadArray[i];
				roadIndex = i;
				return theChosenRoad;
			}
		}

		return null;
	}

	public void SpawnNextRoad(PathDirection direction)
	{
		if(PreviousRoad != null)
		{
			// Frees nodes before deactivating, since GetComponentsInChildren skips inactive
			// objects by default.
			MakeNodeFree(PreviousRoad);
			PreviousRoad.SetActive(false);
		}

		// Tunnels skip the random pick, the powerup cleanup and obstacle placement. roadIndex is
		// left unchanged for them.
		if(WorldManager.canSpawnTunnel)
		{
			NextRoad = WM.GetNextTunnel();
		}
		else
		{
			NextRoad = GetNextRoad();
			try{
				PowerupManager.SharedInstance.RemoveUnusedPowerup();
			}
			catch{}
		}
		
		CurrentRoadScript = CurrentRoad.GetComponent<RoadScript>();
		
		switch(direction)
		{
		case PathDirection.Straight:
			// Only the straight case is guarded. If its Exit placement throws, the current piece's
			// name is logged and the method returns before the new piece is activated or filled.
			try{
			NextRoad.transform.position = CurrentRoadScript.Exit.transform.position;
			NextRoad.transform.rotation = CurrentRoadScript.Exit.transform.rotation;
			}
			catch
			{
				Debug.Log(CurrentRoadScript.gameObject.name);
				return;
			}
			break;
		case PathDirection.Left:
			NextRoad.transform.position = CurrentRoadScript.ExitLeft.transform.position;
			NextRoad.transform.rotation = CurrentRoadScript.ExitLeft.transform.rotation;
			break;
		case PathDirection.Right:
			NextRoad.transform.position = CurrentRoadScript.ExitRight.transform.position;
			NextRoad.transform.rotation = CurrentRoadScript.ExitRight.transform.rotation;
			break;
			
		}

		NextRoad.SetActive(true);
		// Runs after activation for the same inactive-object reason. It clears taken flags left on
		// the reused piece before obstacles are placed.
		MakeNodeFree();
		if(!WorldManager.canSpawnTunnel && obstacleManagerGO)
		{
			obstacleManager.PlacePrefabOnNextRoad(this, WM.CurrentWorldType);
		}
		
		PowerupManager.SharedInstance.OnSpawn();

		CandyGeneration[] candyGenScripts = NextRoad.GetComponentsInChildren<CandyGeneration>();
		if(candyGenScripts.Length < 1)
			return;

		for(int i = 0; i < candyGenScripts.Length; ++i)
		{
			candyGenScripts[i].SpawnCandiesOnRoad();
		}
	}
	
	void EnablePathShield()
	{
		
		if (NextRoad)
		{
		
			RoadScript rs = NextRoad.GetComponent<RoadScript>();
		
			// The invisible path is shown only while the player holds PATHSHIELD and hidden
			// otherwise. Pieces without one are skipped.
			if((int)playerController.powerupType == (int)Constants.PowerUpType.PATHSHIELD)
			{
				if(rs.InvisiblePath)
				{
					rs.InvisiblePath.gameObject.SetActive(true);
				}
			}
			else
			{
				if(rs.InvisiblePath)
				{
					rs.InvisiblePath.gameObject.SetActive(false);
				}
			}
		
		}
		
	}
	
	void MakeNodeFree()
	{
		ObstacleNode[] obNodes = NextRoad.GetComponentsInChildren<ObstacleNode>();
		if(obNodes.Length < 1)
			return;

		for(int i = 0; i < obNodes.Length; ++i)
		{
			obNodes[i].isFree = true;
		}
	}

	void MakeNodeFree(GameObject _road)
	{
		ObstacleNode[] obNodes = _road.GetComponentsInChildren<ObstacleNode>();
		if(obNodes.Length < 1)
			return;

		for(int i = 0; i < obNodes.Length; ++i)
		{
			obNodes[i].isFree = true;
		}
	}

	GameObject GetNextRoad()
	{
		// The int overload of Random.Range excludes the max, so one of Length - 1 values is drawn;
		// draws from the last road's index up step over it, so each other road is equally likely.
		// With 4 roads and road 1 last, 0..2 gives 0, 2 or 3.
		int randomInt = Random.Range(0, currentRoadArray.Length - 1);
		// With a single road, Range(0, 0) gives 0 and the wrap sends it back to 0, so that road
		// repeats.
		if(randomInt >= roadIndex)
		{
			randomInt = (randomInt + 1) % currentRoadArray.Length;
		}
		
		roadIndex = randomInt;
		return currentRoadArray[roadIndex];

	}
	
	GameObject GetNextTunnel()
	{
		currentTunnel = WM.GetNextTunnel();
		return currentTunnel;
	}
	
	public void GetNewWorldRoads()
	{
		// Swaps in a new theme's roads but keeps roadIndex, which then refers to the old array
		// until the next pick.
		currentRoadArray = WM.GetNewThemeRoads();
	}

	public Transform[] GetPath()
	{
		// Must follow SpawnNextRoad. With no NextRoad, CurrentRoad becomes null and the
		// GetComponent call fails.
		PreviousRoad = CurrentRoad;
		CurrentRoad = NextRoad;
		CurrentRoadScript = CurrentRoad.GetComponent<RoadScript>();
		NextRoad = null;	// Reset so we can continue to use Update
		return CurrentRoadScript.Path;
	}
	public Transform[] GetPathLeftLane()
	{
		// Lane getters advance nothing, so call them after GetPath to get lanes of the same piece.
		return CurrentRoadScript.PathLeftLane;
	}
	public Transform[] GetPathRightLane()
	{
		return CurrentRoadScript.PathRightLane;
	}

	public Transform[] GetLeftPath()
	{
		PlayerTurnDirection = PathDirection.Left;
		return CurrentRoadScript.LeftPath;
	}
	public Transform[] GetLeftPathLeftLane()
	{
		return CurrentRoadScript.LeftPathLeftLane;
	}
	public Transform[] GetLeftPathRightLane()
	{
		return CurrentRoadScript.LeftPathRightLane;
	}

	public Transform[] GetRightPath()
	{
		PlayerTurnDirection = PathDirection.Right;
		return CurrentRoadScript.RightPath;
	}
	public Transform[] GetRightPathLeftLane()
	{
		return CurrentRoadScript.RightPathLeftLane;
	}
	public Transform[] GetRightPathRightLane()
	{
		return CurrentRoadScript.RightPathRightLane;
	}
}
