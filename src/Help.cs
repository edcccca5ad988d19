/*
 * A help page. It draws a title and background, shows ads, and on a back press returns to the main
 * menu.
 */
using UnityEngine;

public class Help : UI
{
	[SerializeField]
	private		Texture2D	BG_Chinese;
		
	void Start () {
		base.Start();
		base.SelectFont();
		base.InitGUIStyle();

		DrawPageTitle(UTFToString.TEXT_HELP);
		DrawBG();
		
		try
		{
			AdvertisementHandler.ShowAds();
		}catch
		{}
	}
	void OnGUI () {
		if(TransitionManager.Instance.showQuitDialog)
		{
			return ;
		}
		if(OnBackButtonPress ())
		{
			AudioManager.GetInstance().PlaySoundOnce(buttonClick);
			Application.LoadLevel("MainMenu");
		}
	}
	
	/// <summary>
	/// This override only calls the base class version, so the drawing is the same as UI's.
	/// </summary>
	protected override void DrawBG()
	{
		base.DrawBG();
	}
}
