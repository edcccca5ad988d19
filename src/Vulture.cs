using UnityEngine;


/// <summary>
/// Obstacle that stays still until the runner is within activation range, then glides toward the
/// runner.
/// </summary>
public class Vulture : Obstacle {

	float activateTime;
	Vector3 playerPositionOnActivation;

	public float lerpTime = 10.0f;


	// Use this for initialization
	void Start () {

		base.Start();
		// The animation stays off until activation, so the vulture is idle before the runner
		// arrives.
		animator.enabled = false;

		// add offset to the back of platform
		transform.position -= transform.forward * offset;
	}


	public override void Update () {

		if (canActivatePlayerAtDistance(playerController.transform)) {


			//============ activate vulture
			if (animator) {
				if (animator.enabled == false) {
					animator.enabled = true;
				}
			}
			//============

			if (bHasPlayedClipOnce == false) {
				bHasPlayedClipOnce = true;
				playerPositionOnActivation = playerController.transform.position;	// store player position once, on activation
				if (clip) {
					AudioManager.GetInstance().PlaySoundOnce(clip);
				}
			}

			Move();
		}
	}


	void Move () {
		// Lerping by lerpTime * deltaTime closes a fixed fraction of the gap each frame. At 10 and
		// 60 fps, that is about 17% per frame.
		transform.position = Vector3.Lerp(transform.position, playerPositionOnActivation, lerpTime * Time.deltaTime);
	}

}
