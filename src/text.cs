using UnityEngine;

/// <summary>
/// Kept across scene loads; shows the name of the scene active at its Start.
/// </summary>
public class text : MonoBehaviour {

	public static GUIText gui; 


	// Use this for initialization
	public void Start () {
		DontDestroyOnLoad (this);
		gui = GetComponent<GUIText>();
		gui.text = Application.loadedLevelName;
	}
	
	// Update is called once per frame
	void Update () {

	}

}
