/*
 * Empty marker component added through the Way Point menu entry.
 */
using UnityEngine;

[AddComponentMenu("Renterix's Script/Way Point")]
public class WayPoint : MonoBehaviour
{
}
