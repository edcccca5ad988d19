/*
 * Swaps the material on the tunnel body to match a world type number from 0 to 3.
 */
using UnityEngine;

public class TunnelTexture : MonoBehaviour
{
    public Material countrySide;
    public Material deepForest;
    public Material desert;
    public Material snow;
    public GameObject tunnelTextureBody;
	
    public void SetTunnelTexture(int worldType)
    {
        // WorldManager passes its world type cast to int; values outside 0 to 3 match no case and
        // leave the current material in place.
        switch (worldType)
        {
            case 0:             //country side
                tunnelTextureBody.renderer.material = countrySide;
                break;

            case 1:             //deep forest
                tunnelTextureBody.renderer.material = deepForest;
                break;

            case 2:             //desert
                tunnelTextureBody.renderer.material = desert;
                break;

            case 3:             //snow
                tunnelTextureBody.renderer.material = snow;
                break;
        }
    }
}
