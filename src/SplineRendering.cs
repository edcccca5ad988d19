/*
 * Empty component; Road has a method that adds it to a path object.
 */
using UnityEngine;

[AddComponentMenu("Renterix's Script/Spline Rendering")]
public class SplineRendering : MonoBehaviour
{
}
