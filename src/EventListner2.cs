using UnityEngine;

/// <summary>
/// Demo listener that shows the raw count from Updated.
/// </summary>
public class EventListner2 : MonoBehaviour {

	TextMesh textMesh;

	void Start()
	{
		//Register the call back delegates and set functions we want to run

		EventHandler.Started += OnStart; //process subscription
		EventHandler.Updated += OnUpdate;
		EventHandler.Stopped += OnStop;

		textMesh = gameObject.GetComponent<TextMesh>();

	}

	// The events are static and outlive this object, so its handlers leave with it.
	void OnDestroy()
	{
		EventHandler.Started -= OnStart;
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

	

	void OnUpdate(int _count)
	{
		textMesh.text = "Count : " + _count ;
	}
	


	void OnStop(GameObject go)
	{
		print("On Stop from EventListner2");
	}

}
