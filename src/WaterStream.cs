/*
 * Spawns a tree-monkey copy at this obstacle's position and rotation with its animator off. Once
 * the player is within activation distance and this obstacle has an animator, it enables both
 * animators.
 */
using UnityEngine;

public class WaterStream : Obstacle {

	public GameObject treeMonkeyGO;
	GameObject treeMonkey;
	Animator treeMonkeyAnimator;
	
	// Use this for initialization
	void Start () {
		base.Start();
		treeMonkey = Instantiate(treeMonkeyGO, transform.position, transform.rotation) as GameObject;
		treeMonkeyAnimator = treeMonkey.GetComponent<Animator>();
		treeMonkeyAnimator.enabled = false;
	}

	public override void Update () {

		if(canActivatePlayerAtDistance(playerController.transform)) {
			if (animator) {
				animator.enabled = true;
				treeMonkeyAnimator.enabled = true;
			}
		}
	}
}
