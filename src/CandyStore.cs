/*
 * On Awake, picks 0 or 1 (the int Range excludes 2) and hides this object on 0, so about half of
 * instances stay active.
 */
using System;
using UnityEngine;

public class CandyStore : MonoBehaviour
{
	private int rand;

	private void Awake()
	{
		rand = UnityEngine.Random.Range(0, 2);
		if (rand == 0)
		{
			base.gameObject.SetActive(false);
		}
	}
}
