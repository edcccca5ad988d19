/*
 * Shows the credits page. Start sets up the font, styles, title and background through the UI
 * base. Unless the quit dialog is showing, OnGUI plays a click and loads Settings when back is
 * pressed.
 */
using UnityEngine;

public class Credits : UI
{
	public Texture2D credits_Chinese;
	
	void Start()
	{
		base.Start();
		SelectFont();
		InitGUIStyle();
		DrawPageTitle(UTFToString.TEXT_CREDITS);
		DrawBG();
	}
	
	void OnGUI()
	{
		if(TransitionManager.Instance.showQuitDialog)
			return;
		if(OnBackButtonPress())
		{
			AudioManager.GetInstance().PlaySoundOnce(buttonClick);
			Application.LoadLevel("Settings");
		}
			
		
	}
	protected override void DrawBG()
	{
		base.DrawBG();
	}
}
