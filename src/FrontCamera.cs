using UnityEngine;

public class FrontCamera : MonoBehaviour {
	
	public PlayerController[] playerControlList;
	private PlayerController playerController;
	
	// Use this for initialization
	void Start () {
		// characterIndex picks which player controller this camera follows and must be in range.
		playerController = playerControlList[PlayerInfo.SharedInstance().characterIndex];
	}
	
	// Update is called once per frame
	void Update () {

	}
}
