/*
 * Empty component listed in the menu as Coin Generator; it has no behaviour.
 */
using UnityEngine;

[AddComponentMenu("Renterix's Script/Coin Generator")]
public class ShotBox : MonoBehaviour
{
}
