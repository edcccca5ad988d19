/*
 * Loads the scene named "First_Screen" when a mouse click is released over this object's collider.
 */
using UnityEngine;

public class tmpScript : MonoBehaviour
{

    void OnMouseUp()
    {
        Application.LoadLevel("First_Screen");
    }
}
