/*
 * Attaches as a Unity component but defines no members or behaviour.
 */
using UnityEngine;

public class PlayerCollision : MonoBehaviour {
}
