/*
 * Spawn point for an obstacle, holding a free flag and a number taken from a static counter.
 */
using UnityEngine;

public class ObstacleNode : MonoBehaviour {

	public bool isFree = true;
	public int index = -1;
	public Vector3 position {
		get {
			return transform.position;
		}
	}
	private static int _index = 0;

	// Use this for initialization
	void Start () {
		// The counter is shared by all nodes and never reset here, so numbers keep rising: the
		// first node to start gets 0, the next gets 1.
		index = _index++;
	}

	public static void IsNodeFree(ObstacleNode[] nodes, bool _isFree) {
		foreach (ObstacleNode node in nodes) {
			node.isFree = _isFree;
		}
	}
}
