/*
 * Marks a scene object with the powerup kind it carries, NONE by default.
 */
using UnityEngine;

public class Powerup : MonoBehaviour {

	public Constants.PowerUps powerupType = Constants.PowerUps.NONE;
}
