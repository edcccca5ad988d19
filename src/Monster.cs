/*
 * Chaser that appears behind the current runner and trails it. SetActive picks the
 * PlayerController matching PlayerInfo's characterIndex, places the object behind it and sets
 * isMonsterActive. Update then keeps it just behind the target each frame. Once isMonsterActive
 * becomes false, from the optional timer or from outside, Update stops FOV changes on the target.
 * When the camera fov reaches 60 or more, Update drifts the object back and deactivates it.
 */
using UnityEngine;
using System.Collections;

public class Monster : MonoBehaviour {

	public float offset = 2;
	public float monsterFollowupDuration = 3;
	public float moveDamping = 2;

	private PlayerController target;

	private Animator animator;

	private bool hasMovedMonsterToPlayer;
	public bool isMonsterActive;

	public PlayerController[] playerControlList;

	public AudioClip clip;

	#region INTERNAL_METHODS
	// Use this for initialization
	void Start () {
		gameObject.SetActive (false);
		isMonsterActive = false;
		hasMovedMonsterToPlayer = false;
	}

	void Update() {
		if (!isMonsterActive) {
			target.GetComponent<PlayerController>().canChangeCameraFOV = false;
			if (target.GetComponent<PlayerController>().cameraController.fov >= 60) {
				MoveAwayFromTarget ();
				transform.rotation = target.transform.rotation;
				Deactivate();
			}
		} else {
			MoveTowardsTarget();
			transform.rotation = target.transform.rotation;
		}
	}

	public void SetActive(bool canDisappearExplicitly = false) {
		gameObject.SetActive (true);
		animator = GetComponent<Animator> ();
		// playerControlList is indexed by characterIndex, so it needs one entry per character. The
		// spawn point is 1.5 offsets behind the target: with offset 2, that is 3 units.
		target = playerControlList [PlayerInfo.SharedInstance ().characterIndex];
		transform.position = target.transform.position - target.transform.forward * offset * 1.5f;
		if (animator) {
			animator.enabled = true;
		}
		AudioManager.GetInstance ().PlaySoundOnce (clip);
		isMonsterActive  = true;
		// The monster ends itself only when canDisappearExplicitly is set, after
		// monsterFollowupDuration seconds.
		if (canDisappearExplicitly) {
			StartCoroutine (OnMonsterFollowupDurationExpiration ());
		}
	}

	public void Deactivate() {
		gameObject.SetActive (false);
		animator = GetComponent<Animator> ();
		if (animator) {
			animator.enabled = false;
		}
	}

	IEnumerator OnMonsterFollowupDurationExpiration() {
		yield return new WaitForSeconds(monsterFollowupDuration);
		isMonsterActive = false;
	}
	#endregion

	#region CUSTOM_METHODS
	// Hack to move monster to player when after he collides in front of the monster
	public void MoveTowardsTarget() {
		if (target.bPauseMove) {
			return;
		}
		Vector3 endPos = target.transform.position - target.transform.forward * offset;
		// The lerp starts from a fixed point three offsets behind, not from the current position.
		// With moveDamping 2 at 60 fps (t about 0.033), the result is about 2.93 offsets back
		// every frame: with offset 2, about 5.87 units.
		transform.position = Vector3.Lerp (target.transform.position - target.transform.forward * offset * 3, endPos, moveDamping * Time.deltaTime);
	}

	// Hack to move monster to player away from player when he collides on collision otherwise
	public void MoveAwayFromTarget() {
		// Two offsets behind the runner.
		Vector3 endPos = target.transform.position - target.transform.forward * offset * 2;
		// This lerp starts from the current position, so each frame closes the fraction
		// moveDamping * deltaTime of the gap to a point two offsets behind.
		transform.position = Vector3.Lerp (transform.position, endPos, moveDamping * Time.deltaTime);
	}
	#endregion
}
