using UnityEngine;

/// <summary>
/// A collectible candy that is eaten when it touches the player.
/// </summary>
[AddComponentMenu("Sam's Script/Candy")]
public class Candy : MonoBehaviour {

    private const float radius = 6;
    public AudioClip sound;
    bool move = false;
    public Transform candySlurp;
    float dist;
    float speed = 1;


    /// <summary>
    /// Initialises the game object.
    /// </summary>
    private void Start()
    {
        // Tilts the candy 45 degrees once about the world's left axis, regardless of its own
        // orientation.
        transform.Rotate(Vector3.left * 45, Space.World);
    }

   
    /// <summary>
    /// The candies will disappear when they enter the trigger (when the mouth of the hippo closes) and add to the total number of candies in the level.
    /// </summary>
    /// <param name="collider"></param>
    private void OnTriggerEnter(Collider collider)
    {
        
         if (collider.tag == "Player" || collider.tag == "CandySlurp") 
         {
             // Destroy takes effect at frame end, so the message below still goes out; the trigger
             // object needs a parent that handles AddCandies.
             Destroy(gameObject);
             collider.transform.parent.SendMessage("AddCandies", 1);
         }
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
    {
    }
}
