/*
 * Builds every road set and one tunnel ahead of time, out of sight, then rotates the active world
 * type on a timer. LateUpdate counts whole seconds. When the countdown runs out it picks the next
 * world, points roadArray at that world's roads and raises canSpawnTunnel. Other code then calls
 * GetNextTunnel to activate the tunnel and GetNewThemeRoads to fetch the roads, and
 * GetNewThemeRoads also restarts the countdown. World types are drawn without repeats from a list
 * that follows the unlock flags in PlayerInfo.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WorldManager : MonoBehaviour
{

    public GameObject[] 		countrySideRoadsPrefab;
    public GameObject[] 		deepForestRoadsPrefab;
    public GameObject[] 		desertRoadsPrefab;
    public GameObject[] 		snowRoadsPrefab;
    public GameObject[] 		skyboxPrefab;
    public Texture[] 			bgTexture = new Texture[2];
    public Material[]			tunnelMaterial = new Material[4];

    private GameObject[] 		countrySideRoadsClone;
    private GameObject[] 		deepForestRoadsClone;
    private GameObject[] 		desertRoadsClone;
    private GameObject[] 		snowRoadsClone;
    private GameObject[]		skyboxClone;

    [SerializeField]
    private Constants.WorldType
    worldType;

    private GameObject[] 		roadArray;

    private int					newWorldTimeRemain ;
    private bool 				canLoadNewWorld;

    public int 					newWorldIntervelinSeconds = 90;

    public PlayerController[] 	playerControlList;
    private PlayerController 	playerController;

    public GameObject BG;

    private GameObject 			tunnelClone;
    public GameObject 			tunnel;
    /// <summary>
    /// Static flag that is set when a world switch is due and cleared by GetNextTunnel.
    /// </summary>
    public static bool 			canSpawnTunnel = false;
    /// <summary>
    /// Gates the countdown: it stays false from a switch until GetNewThemeRoads is called.
    /// </summary>
    public bool 				isTimeLeft= true;

    private int 				seconds ;
    private int 				usedSecond;

    public Transform			RoadSpawnner;

    [SerializeField]
    private List<int>	_worldIndexList = new List<int> ();

    public Constants.WorldType CurrentWorldType
    {
        get {
            return worldType;
        }
    }

    void Awake ()
    {
        newWorldTimeRemain = newWorldIntervelinSeconds;

        // Order matters: the road arrays must exist before GetInitialRoadArray reads them, and the
        // index list must be filled before the first world is drawn.
        GenerateAllRoads ();
        GenerateTunnel();
        RefillWorldIndexList ();
        worldType = GetNewWorldType ();
        GetInitialRoadArray ();
        ChangeForegroundSkyMaterial();

        canLoadNewWorld = false;

        canSpawnTunnel = false;
        isTimeLeft = true;
    }

    // Use this for initialization
    void Start ()
    {
        // characterIndex must be a valid index into playerControlList.
        playerController = playerControlList [PlayerInfo.SharedInstance ().characterIndex];
    }

    void GetInitialRoadArray ()
    {
        switch (worldType) {
        case Constants.WorldType.COUNTRY_SIDE:
            roadArray = countrySideRoadsClone;
            break;
        case Constants.WorldType.DEEP_FOREST:
            roadArray = deepForestRoadsClone;
            break;
        case Constants.WorldType.DESERT:
            roadArray = desertRoadsClone;
            break;
        case Constants.WorldType.SNOW:
            roadArray = snowRoadsClone;
            break;
        }
    }

    void GenerateTunnel ()
    {
        // Placed far below the scene and deactivated so it stays hidden until GetNextTunnel reuses
        // it.
        tunnelClone = Instantiate (tunnel, new Vector3 (0, -50000, 0), Quaternion.identity) as GameObject;
        tunnelClone.transform.parent = this.RoadSpawnner;
        tunnelClone.SetActive (false);
    }

    void GenerateAllRoads ()
    {
        // Sized here before GenerateRoads fills them by index.
        countrySideRoadsClone = new GameObject[countrySideRoadsPrefab.Length];
        deepForestRoadsClone = new GameObject[deepForestRoadsPrefab.Length];
        desertRoadsClone = new GameObject[desertRoadsPrefab.Length];
        snowRoadsClone = new GameObject[snowRoadsPrefab.Length];

        GenerateRoads (countrySideRoadsPrefab, 0);
        GenerateRoads (deepForestRoadsPrefab, 1);
        GenerateRoads (desertRoadsPrefab, 2);
        GenerateRoads (snowRoadsPrefab, 3);
    }

    void GenerateRoads (GameObject[] roadPrefab, int ArrayIndex)
    {
        for (int i = 0; i < roadPrefab.Length; i++) {
            GameObject inst = Instantiate (roadPrefab [i], new Vector3 (0, -50000, 0), Quaternion.identity) as GameObject;
            inst.transform.parent = this.RoadSpawnner;
            inst.SetActive (false);
            // ArrayIndex picks the target array: 0 country side, 1 deep forest, 2 desert, 3 snow;
            // any other value leaves the instance stored nowhere here.
            if (ArrayIndex == 0) {
                countrySideRoadsClone [i] = inst;
            } else if (ArrayIndex == 1) {
                deepForestRoadsClone [i] = inst;
            } else if (ArrayIndex == 2) {
                desertRoadsClone [i] = inst;
            } else if (ArrayIndex == 3) {
                snowRoadsClone [i] = inst;
            }
        }
    }

    public GameObject[] GetNewThemeRoads ()
    {
        isTimeLeft = true;
        return roadArray;
    }

    void LateUpdate()
    {
        seconds = (int)Time.time;

        // Runs at most once per whole second of Time.time, because usedSecond records the last
        // second handled.
        if(isTimeLeft  && usedSecond != seconds)
        {
            // With an interval of 90, the counter goes from 90 to 0 over 90 ticks, and the switch
            // happens on the 91st tick, which also resets it to 90.
            if (newWorldTimeRemain <= 0 && !canLoadNewWorld) {
                isTimeLeft = false;
                canLoadNewWorld = true;

                canSpawnTunnel = true;
                newWorldTimeRemain = newWorldIntervelinSeconds;
                SetNewRoads ();
            } else {
                newWorldTimeRemain--;
            }
            usedSecond = seconds;
        }
    }

    //tunnel-texture;
    public GameObject GetNextTunnel ()
    {
        // The material comes from the current worldType, which SetNewRoads has already updated by
        // the time canSpawnTunnel is raised.
        SetTunnelMaterial ();
        tunnelClone.SetActive (true);
        canSpawnTunnel = false;

        return tunnelClone;
    }

    void RefillWorldIndexList ()
    {	
        _worldIndexList.Clear ();

        for (int i=0; i < 4; i++) {
            // Indices 2 and 3 are left out while their unlock flags are 0; with both locked the
            // list is {0, 1}.
            if (PlayerInfo.SharedInstance ().isSeanUnlocked == 0 && i == 2) {
                continue;
            }
            if (PlayerInfo.SharedInstance ().isSarahUnlocked == 0 && i == 3) {
                continue;
            }
            _worldIndexList.Add (i);
        }
    }

    Constants.WorldType GetNewWorldType ()
    {
        Constants.WorldType worldType = Constants.WorldType.NONE;
		
        // Draws without replacement: with {0, 1}, a draw of 1 leaves {0}; the next call returns 0
        // and refills the list, so it starts over.
        if (_worldIndexList.Count == 1) {
            worldType = (Constants.WorldType)_worldIndexList [_worldIndexList.Count - 1];
            RefillWorldIndexList ();
        } else {
            int randomIndex = Random.Range (0, _worldIndexList.Count);
            worldType = (Constants.WorldType)_worldIndexList [randomIndex];
            _worldIndexList.RemoveAt (randomIndex);
        }

        return worldType;
    }

    void SetNewRoads ()
    {
        worldType = GetNewWorldType ();
			
        // Maps a COUNT value back to country side.
        if (worldType == Constants.WorldType.COUNT) {
            worldType = Constants.WorldType.COUNTRY_SIDE;
        }

        // The obstacle stack is updated for the new type before the roads are switched.
        ObstacleManager.SharedInstance.UpdateObstacleStack (worldType);

        switch (worldType) {

        case Constants.WorldType.COUNTRY_SIDE:
            roadArray = countrySideRoadsClone;
            break;
        case Constants.WorldType.DEEP_FOREST:
            roadArray = deepForestRoadsClone;
            break;
        case Constants.WorldType.DESERT:

            roadArray = desertRoadsClone;
            break;
        case Constants.WorldType.SNOW:
            roadArray = snowRoadsClone;
            break;
        }

        // canLoadNewWorld stays true for two seconds, which blocks another switch during that
        // window.
        StartCoroutine (resetLoadNewWorld ());
    }

    public void ChangeForegroundSkyMaterial ()
    {
    }

    IEnumerator resetLoadNewWorld ()
    {
        yield return new WaitForSeconds (2.0f);
        canLoadNewWorld = false;
    }

    void SetTunnelMaterial ()
    {
        tunnelClone.GetComponent<TunnelTexture> ().SetTunnelTexture ((int)worldType);
    }

}
