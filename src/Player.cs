using UnityEngine;

/// <summary>
/// Root of the player; candies send AddCandies to it when its collider eats them.
/// </summary>
public class Player : MonoBehaviour
{
	void AddCandies(int candies)
	{
		PlayerInfo.SharedInstance().lolliesCount += candies;
	}
}
