using UnityEngine;

/// <summary>
/// Empty MonoBehaviour; attaching it adds no fields and runs no code.
/// </summary>
public class Player : MonoBehaviour
{
}
