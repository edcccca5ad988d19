using UnityEngine;


/// <summary>
/// Host of the game.
/// </summary>
public class MainGameScript : MonoBehaviour
{
    // Handle to the main camera
	public GameObject MainCameraPrefab;
	private GameObject mainCamera;
    public static MainGameScript Instance;

	// Player character
	public GameObject PlayerPrefab;
	private GameObject Player;
    
	// The level prefabs
	public GameObject[] RoadPiecesPrefabs = new GameObject[6];
	public GameObject HomePrefab;
	private GameObject currentRoad;
	private RoadType currentRoadType;
	private GameObject nextRoad;
	private RoadType nextRoadType;
	private GameObject[] RoadPieces; //Array for instantiating the different road pieces

	// Sound managers    
    private AudioManager audioManager;
    public InputManager InputManager;
    public AudioClip CandyCollectedClip;
    public AudioClip JumpStartedClip;
    public AudioClip SlideStartedClip;

    /// <summary>
    /// Start and Left both have the value 0, so they compare equal; LeftCurved is 1 and End is 6.
    /// </summary>
    public enum RoadType{Start, Left = 0, LeftCurved, Right, RightCurved, Straight, TJunction, End}        
    
    
    private void Start()
    {
        // The static handle is only assigned in Start, so other scripts reading it earlier will
        // see null.
        Instance = this;

        audioManager = AudioManager.GetInstance();
        // Creating a new InputManager here replaces any value assigned to the public field in the
        // editor.
        InputManager = new InputManager();
        Initialize();
    }

    private void Initialize()
    {
        //***********CAMERA CODE********//
        //Set the camera in the screen instantiate
		mainCamera = Instantiate(MainCameraPrefab) as GameObject;
		SmoothFollow smoothFollow = mainCamera.GetComponent<SmoothFollow>();

        //Set the player
		Player = Instantiate(PlayerPrefab) as GameObject;
		// The camera exists before the player, so its follow target is set right after the player
		// is created.
		smoothFollow.target = Player.transform;

        //***********ROAD CODE********//
		int counter = 0;
		// Sized from the prefab array so each prefab gets exactly one hidden copy.
		RoadPieces = new GameObject[RoadPiecesPrefabs.Length];

        //This instantiates the possible road pieces array
		foreach(GameObject go in RoadPiecesPrefabs)
		{
			// counter is advanced only after SetActive, so both lines touch the same slot; copies
			// keep the prefab order.
			RoadPieces[counter] = Instantiate(RoadPiecesPrefabs[counter]) as GameObject;
			// Copies stay inactive so they take no part in the scene until a road is chosen from
			// them.
			RoadPieces[counter++].SetActive(false);
		}
        
		currentRoad = Instantiate(HomePrefab) as GameObject;
		Road road = currentRoad.GetComponent<Road>();

		//Setting up the next road after this road
		nextRoad = road.nextRoad.gameObject;
		nextRoad.SetActive(true);

        //***********POWERUP MANAGER CODE********//
		PowerupManager powerupManager = Instantiate(Resources.Load("PowerupManager")) as PowerupManager;
    }
    
    //Update
    private void Update()
    {
    
    }

    #region Roads
    //The following sections deal with the spawning of roads    
    public void UpdateWorld()
    {
    
    }
    
    public void UpdateRoad()
    {
    
    }
    #endregion

    
    #region Obstacles

    //Update objects in the list, mainly to be used to manage Obstacles/Candies etc.
    //since the MainGameScript allows us to avoid implementing things inside of the
    //player class itself
    public void UpdateObstacle()
    {
        
    }

    #endregion

    #region Events
    //Invoked when the player collects a candy, can be used for increasing the score
    public void OnCandyCollected()
    {
        // Each event plays its clip once through the shared audio manager.
        audioManager.PlaySoundOnce(CandyCollectedClip);
    }


    //Invoked when he player starts a jump
    public void OnJumpStarted()
    {
        audioManager.PlaySoundOnce(JumpStartedClip);
    }


    //Invoked when the player starts sliding
    public void OnSlideStarted()
    {
        audioManager.PlaySoundOnce(SlideStartedClip);
    }


    //Invoked when the candy is collected
    public void OnCandyCollected(int num)
    {
    }

    //Invoked when the obstacle is hit by the player
    public void OnPlayerDies()
    {
        // A death always ends the round through the same path as any other round end.
        OnRoundOver();
    }


    public void OnRoundOver()
    {

    }
    
    #endregion

    #region GETTERS
    //Return reference to the road pieces to the Home class
    public GameObject GetStartingPath()
    {
        return null;
    }


    public GameObject GetNextPath()
    {
        // Returns the field as is, with no copy and no null check.
        return nextRoad;
    }
    #endregion

    //Invoked when the camera passes the trigger
    public void OnCameraTriggerHit()
    {
        
    }
}
