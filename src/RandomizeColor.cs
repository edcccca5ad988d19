/*
 * Once more than 0.1 seconds have built up, gives the GUITexture a new random colour with each
 * channel between 0.1 and 0.9.
 */
using UnityEngine;

public class RandomizeColor : MonoBehaviour 
{
	private GUITexture me;
	private float count = 0;

	void Start () 
	{
		me = gameObject.GetComponent<GUITexture>();
	}
	
	void Update () 
	{
		if(me != null)
		{
			count += Time.deltaTime;
			if(count > 0.1f)
			{
				count = 0;
				me.color = new Color(Random.Range(0.1f, 0.9f), Random.Range(0.1f, 0.9f), Random.Range(0.1f, 0.9f));
			}
		}
	}
}
