/*
 * Holds one road piece's obstacle nodes, which ObstacleManager reads when placing obstacles.
 */
using UnityEngine;

public class ObstacleNodesManager : MonoBehaviour {

	public ObstacleNode[] obstacleNode;
}
