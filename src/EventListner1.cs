using UnityEngine;

/// <summary>
/// Demo listener. Started is wired to test, so the text shows "Count : -1" rather than OnStart's
/// text.
/// </summary>
public class EventListner1 : MonoBehaviour {

	TextMesh textMesh;

	void Start()
	{
		//Register the call back delegates and set functions we want to run

		EventHandler.Started += test; //process subscription
		EventHandler.Updated += OnUpdate;
		EventHandler.Stopped += OnStop;

		textMesh = gameObject.GetComponent<TextMesh>();

	}

	// The events are static and outlive this object, so its handlers leave with it.
	void OnDestroy()
	{
		EventHandler.Started -= test;
		EventHandler.Updated -= OnUpdate;
		EventHandler.Stopped -= OnStop;
	}



	//=========
	//Set the desired function here we want to perform.
	//========
	void OnStart(GameObject go)
	{
		if(textMesh) textMesh.text = "Count : 0";
	}



	//both event and function should have same format and datatype



	void test(GameObject go)
	{
		if(textMesh) textMesh.text = "Count : -1";
	}

	


	void OnUpdate(int _count)
	{
		// Shows the count scaled by 2.677. With count 3, that is about 8.031.
		textMesh.text = "Count : " + _count * 2.677f;
	}


	void OnStop(GameObject go)
	{
		print("On Stop from EventListner2");
	}

}
