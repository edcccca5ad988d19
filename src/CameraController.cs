/*
 * Drives the follow camera, the background music and the environment particles. Start picks the
 * player controller by the saved character index and starts the first track. Each Update eases the
 * field of view and a height value toward either effect or normal targets. LateUpdate, only while
 * switchCamera is true and the player isn't paused, puts the camera behind the player on a damped
 * yaw at that height. The music methods all return early when the music setting is 0.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

	public Transform target;
	public float distance = 0.0f;
	public float cameraX = 0.0f;
	
	public GameObject themeBG;

	public PlayerController[] playerControlList;
	PlayerController playerController;
		
	public AudioClip[] bgm;
	AudioSource audioSource;

	public bool switchCamera = false;

	public GameObject[] environmentParticles;

	// rotation
	public float rotationDamping = 3.0f;
	
	// camera	
	public float cameraDefaultHeight = 8.0f;
	public Vector3 offsetFromCenter = Vector3.zero;

	public int fov = 60;
	public int fovOnEffect = 75;

	public float moveDamping = 2.0f;
	
	// player
	public float defaultPlayerHeight = 6.0f;	// default 
	public float playerHeight = 6.0f;
	public float playerHeightOnEffect = 2.0f;
	
	public Color[] worldColor = new Color[2];
	
	
	void Start () {
		switchCamera = false;		// default
		playerController = playerControlList[PlayerInfo.SharedInstance().characterIndex];
		playerHeight = defaultPlayerHeight;
		// Overwrites any Inspector value: with the default height of 6, the effect target becomes
		// 8.
		playerHeightOnEffect = playerHeight + 2.0f;

		InitAudioSource();
	}

	// Move FOV and player height a step towards their targets 
	public void ChangeFOVOnEffect (int newFOV, float newPlayerHeight) {
		// Moves FOV and height a damped step toward newFOV and newPlayerHeight each frame.
		camera.fov = Mathf.Lerp(camera.fov, newFOV, moveDamping * Time.deltaTime );
		// Lerp with t = moveDamping * deltaTime closes a fixed share of the gap each frame, about
		// 3.3 percent at damping 2 and 60 fps, so the value approaches the target without exactly
		// reaching it.
		playerHeight = Mathf.Lerp(playerHeight, newPlayerHeight, moveDamping * Time.deltaTime );
	}

	void Update () {
		if (playerController.canChangeCameraFOV) {
			ChangeFOVOnEffect(fovOnEffect, playerHeightOnEffect);
		}
		else {
			// The height target here is the current height, so only the field of view moves back
			// to normal.
			ChangeFOVOnEffect(fov, playerHeight);
		}
	}

	void LateUpdate () {

		if (!playerController) {
			return;
		}

		if (playerController.bPauseMove) {
			return;
		}
		
		if (switchCamera) {
			float wantedRotationAngle = playerController.transform.eulerAngles.y;
			float currentRotationAngle = transform.eulerAngles.y;
			
			// LerpAngle takes the short way round 360, so easing from 350 to 10 degrees passes
			// through 0 rather than back through 180.
			currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
			Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
			
			// calc camera position
			transform.position = playerController.transform.position;
			// Uses the smoothed yaw, not the player's own, so during a turn the camera swings
			// round behind the player over several frames.
			transform.position -= currentRotation * Vector3.forward * distance;		// current rotation is used
			
			// height
			transform.position = new Vector3(transform.position.x, cameraDefaultHeight + playerHeight, transform.position.z); 
			
			// look at
			Vector3 lookAt = new Vector3(playerController.transform.position.x, cameraDefaultHeight + playerHeight, playerController.transform.position.z);
			transform.LookAt(lookAt);
		}
	}
	
	public void SetWorldColor(int index) {
	}


	//====================================
	// bgm audio source 
	//====================================
	
	void InitAudioSource () {
		// Returns before audioSource is fetched, and every later music method checks the same flag
		// before using it.
		if (PlayerInfo.SharedInstance().isMusicOn == 0) {
			return;
		}

		audioSource = GetComponent<AudioSource>();
		if (audioSource) {
			audioSource.enabled = true;
			audioSource.clip = bgm[0];
			audioSource.Play();
		}
	}

	
	public void ChangeBGMAndPlay (int worldIndex) {
		if (PlayerInfo.SharedInstance().isMusicOn == 0) {
			return;
		}
		audioSource.clip = bgm[worldIndex];
		audioSource.Play();
	}
	
	public void ChangeBGM (int worldIndex) {
		if (PlayerInfo.SharedInstance().isMusicOn == 0) {
			return;
		}
		audioSource.Stop();
		audioSource.clip = bgm[worldIndex];
		SetWorldColor(worldIndex);
	}

	public void StopBGM () {
		if (PlayerInfo.SharedInstance().isMusicOn == 0) {
			return;
		}
		audioSource.Stop();
	}
	
	public void ChangeBGM (int worldIndex, ulong delay) {
		if (PlayerInfo.SharedInstance().isMusicOn == 0) {
			return;
		}
		audioSource.clip = bgm[worldIndex];
		audioSource.Play(delay);
	}
	
	public void ResumePlay () {
		if (PlayerInfo.SharedInstance().isMusicOn == 0) {
			return;
		}
		audioSource.Play();
	}


	//====================================
	// environment particles
	//====================================

	public void SetEnvironmentParticles (int index) {
		// init
		for (int i = 0; i < 4; i++) {
			// Turns off the first four entries before enabling the chosen one, so only that one
			// stays on; the array needs at least four elements and index must lie inside it.
			environmentParticles[i].SetActive(false);
		}

		// set
		environmentParticles[index].SetActive(true);
	}

	public void StopEnvironmentParticles () {
		for (int i = 0; i < 4; i++) {
			environmentParticles[i].SetActive(false);
		}
	}
}
