/*
 * Obstacle variant made of three penguins: this object plus two companions created in Start, one
 * penguinOffset to each side along its right axis. When the player is in range, Update moves the
 * group forward and snaps both companions to the leader's sides and rotation each frame. Placement
 * and recycling work as in Obstacle but also move the companions, and recycling deactivates the
 * leader. The delayed destroy removes the companions too.
 */
using UnityEngine;
using System.Collections;

public class Penguins : Obstacle {

	public GameObject[] otherPenguinsGO = new GameObject[2];
	private GameObject[] otherPenguins = new GameObject[2];

	public float penguinOffset = 1.0f;

	void Start() {
		base.Start();

		otherPenguins [0] = Instantiate (otherPenguinsGO [0].gameObject, GetOtherPenguinPosition (-penguinOffset), transform.rotation) as GameObject;
		otherPenguins [1] = Instantiate (otherPenguinsGO [1].gameObject, GetOtherPenguinPosition (penguinOffset), transform.rotation) as GameObject;
	}
	
	public override void Update() {
		base.Update();

		if (canActivatePlayerAtDistance (playerController.transform)) {
			if (animator) {
				if (animator.enabled != true) {
					animator.enabled = true;
				}
			}
			
			// The companions are placed after the leader moves, so they stay level with it in this
			// frame.
			transform.position += transform.forward * speed * Time.deltaTime;
			
			PlaceOtherPenguins(ref otherPenguins[0], -penguinOffset);
			PlaceOtherPenguins(ref otherPenguins[1], penguinOffset);
		}
	}
	
	/// <summary>
	/// Positive offsets go to the leader's right and negative ones to its left: with penguinOffset
	/// 1, the companions sit one unit to each side.
	/// </summary>
	private Vector3 GetOtherPenguinPosition(float offset) {
		Vector3 position = transform.position;
		position += transform.right * offset;
		return position;
	}
	
	private void SetOtherPenguinRotation(ref GameObject penguin) {
		penguin.transform.rotation = transform.rotation;
	}
	
	private void PlaceOtherPenguins(ref GameObject penguin, float offset) {
		penguin.transform.position = GetOtherPenguinPosition(offset);
		SetOtherPenguinRotation(ref penguin);
	}

	/// <summary>
	/// Unlike the base version, this does not rewind a legacy Animation or clear hasPlayedOnce.
	/// </summary>
	public override void MoveToWorld(Vector3 position) {
		if (animator) {
			animator.enabled = false;
			animator.ForceStateNormalizedTime(0);
		}

		transform.position = position;

		PlaceOtherPenguins (ref otherPenguins[0], -penguinOffset);
		PlaceOtherPenguins (ref otherPenguins[1], penguinOffset);

		StartCoroutine(MoveOutOfView());
	}
	
	protected override IEnumerator MoveOutOfView() {
		yield return new WaitForSeconds(30);
		
		bHasPlayedClipOnce = false;
		isInUse = false;	
		
		ObstacleNode.IsNodeFree(obstacleNodes, true);
		transform.rotation = defaultRotation;
		transform.position = new Vector3(0, 99999, 0);
		// Deactivating stops Update, so the group stays parked until PlaceObstacle activates it
		// again; the companions are moved to the parking spot with it.
		gameObject.SetActive(false);
		if (animator) {
			animator.enabled = false;
			animator.StopPlayback();
		}

		PlaceOtherPenguins (ref otherPenguins[0], -penguinOffset);
		PlaceOtherPenguins (ref otherPenguins[1], penguinOffset);
	}

	/// <summary>
	/// The companions are separate root objects, not children of the leader, so they are destroyed
	/// explicitly.
	/// </summary>
	public override IEnumerator DestoryObstacleAfterDelay() {
		yield return new WaitForSeconds(10);
		Destroy(gameObject);
		Destroy (otherPenguins [0].gameObject);
		Destroy (otherPenguins [1].gameObject);
	}
}
