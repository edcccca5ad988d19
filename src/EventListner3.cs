/*
 * Shows EventHandler's broadcasts in this object's TextMesh, subscribing to all three static
 * events in Start and removing the handlers in OnDestroy.
 */
using UnityEngine;


public class EventListner3 : EventHandler {

	TextMesh textmesh;


	void Start(){

		EventHandler.Started += OnStart; //process subscription
		EventHandler.Updated += OnUpdate;
		EventHandler.Stopped += OnStop;
		
		textmesh = GetComponent<TextMesh>();
	}

	void OnDestroy(){
		EventHandler.Started -= OnStart;
		EventHandler.Updated -= OnUpdate;
		EventHandler.Stopped -= OnStop;
	}


	void OnStart (GameObject go) 
	{
		if(textmesh) textmesh.text = "count : 0";
	}
	void OnUpdate (int value) 
	{ 
		if(textmesh){ 
			// This is float division, so a value of 0 shows Infinity instead of throwing.
			textmesh.text ="Count : " + 1.0f/ value;
		}
	}

	void OnStop(GameObject go){

	}
}
