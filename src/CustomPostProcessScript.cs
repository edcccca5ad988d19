/*
 * Defines a Unity component that can attach to GameObjects but declares no members.
 */
using UnityEngine;


public class CustomPostProcessScript: MonoBehaviour {
}
