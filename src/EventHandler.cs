using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Demo of static events. Update raises Updated with a rising count every 2 seconds.
/// </summary>
public class EventHandler : MonoBehaviour {

	float lastTime = 0.0f;
	int count = 0;
	float delay = 2.0f;

	List<float> timersList = new List<float>();

	//=============
	//EventDelegate Delegate 
	//==============
	public delegate void EventDelegate(GameObject go);

	//============
	//instance creation 
	//=============
	public static event EventDelegate Started;

	// call an instance of int as argument. One important thing...our 
	//delegate and event must match the datatype. 
	public delegate void EventDelegate_int(int value);
	public static event EventDelegate_int Updated;

	public static event EventDelegate Stopped;



	//==================
	//Call these delegates from anywhere
	//=====================

	public static void OnStart(GameObject go)
	{
		if (Started != null) {
			print ("OnStart Called");
			Started (go); 
		}
	}


	public static void OnUpdate(int _count)
	{
		if (Updated != null) {
			Updated (_count);
		}
	}

	public static void OnStopped(GameObject go)
	{
		if (Stopped != null) {
			print ("OnStop Called");
			Stopped (go); 
		}
	}


	//=========
	//wirte event into a script
	//==========

	void Start()
	{
		//for example
		OnStart(this.gameObject);
	}

	void Update()
	{
		// Throttles the body to one pass per delay seconds. Everything below, including the
		// timers, runs only on those passes.
		if(Time.time - lastTime < delay) return;
		lastTime = Time.time;
		OnUpdate (count++);


		// =============
		// timer
		if (timersList.Count < 1) {
			return;
		}
		else {
			// Each pass removes at most one expired timer and then stops. Timers after it are not
			// decremented on that pass.
			for (int i = 0; i < timersList.Count; i++) {
				if (timersList[i] < 0) {
					DeregisterTimerToList(i);
					CallTimerOverEvent();
					break;
				}
				else {
					// Passes happen every delay seconds, so each takes that much off.
					timersList[i] -= delay;
				}
			}
		}
		// =========
	}

	void RegisterTimerToList(float timer) {			// add new timer to the list
		timersList.Add(timer);
	}

	void DeregisterTimerToList(int index) {
		timersList.RemoveAt(index);
	}

	void DecrementTime (ref float timer) {
		if (timer < 0) {
			return;
		}
		timer -= Time.deltaTime;
	}

	void CallTimerOverEvent() {
		print ("timer end");
	}
}
