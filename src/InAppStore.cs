/*
 * A placeholder store page that draws a title, centred text, a work-in-progress marker and a
 * background; OnGUI only handles going back to Settings.
 */
using UnityEngine;

public class InAppStore : UI
{
	void Start () {
		base.Start();
		base.SelectFont();
		InitGUIStyle();

		DrawPageTitle("Candy Store");
		Init();
		DrawWIP();
		DrawBG();
	}
	
	private void Init()
	{
		DrawText("InApp Purchaes", "", new Vector2(Screen.width/2, Screen.height/2), TextAnchor.MiddleCenter);
	}
	
	void OnGUI () {
		if(OnBackButtonPress ())
		{
			AudioManager.GetInstance().PlaySoundOnce(buttonClick);
			Application.LoadLevel("Settings");
		}
	}
}
