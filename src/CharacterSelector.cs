/*
 * Hides every object in charList, then shows only the one at the player's saved character index,
 * so exactly one character stays active.
 */
using UnityEngine;

public class CharacterSelector : MonoBehaviour
{
	public GameObject[] charList;
	
	void Awake()
	{
		for(int i = 0; i < charList.Length; ++i)
		{
			charList[i].gameObject.SetActive(false);
		}
		
		charList[PlayerInfo.SharedInstance().characterIndex].gameObject.SetActive(true);
	}
}
