// Stand-in for the iTween plug-in's iTweenEvent: a named tween that moves its object by an offset
// over a time, run when the component is enabled or Play() is called.
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTweenEvent : MonoBehaviour
{
	public string tweenName = string.Empty;
	public Vector3 offset;
	public float time = 1f;

	public static iTweenEvent GetEvent(GameObject obj, string name)
	{
		return obj.GetComponents<iTweenEvent>().FirstOrDefault(e => e.tweenName == name);
	}

	void OnEnable()
	{
		Play();
	}

	public void Play()
	{
		StartCoroutine(Tween());
	}

	IEnumerator Tween()
	{
		for (float elapsed = 0f; elapsed < time; elapsed += Time.deltaTime)
		{
			transform.position += offset * (Mathf.Min(Time.deltaTime, time - elapsed) / time);
			yield return null;
		}
	}
}
