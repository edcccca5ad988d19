/*
 * Empty component registered under the Spline Move menu entry.
 */
using UnityEngine;

[AddComponentMenu("Renterix's Script/Spline Move")]
public class SplineMove : MonoBehaviour
{
}
