/*
 * Draws the settings hub: eight icon buttons and a back action, each opening another scene or an
 * external screen. Start picks font sizes by screen height, builds nine button styles from paired
 * textures, shows banner ads and paces an interstitial by a per-launch counter on PlayerInfo.
 * OnGUI draws no buttons while the quit dialog is up, and draws only the popup while one is
 * pending.
 */
using UnityEngine;
using System.Collections.Generic;

public class  SettingsMenu: UI {

	bool isWindowOpen;
	
	/// <summary>
	/// Textures come in pairs: style a uses index 2a as its normal background and 2a + 1 as its
	/// pressed one, so style 3 uses textures 6 and 7.
	/// </summary>
	public Texture2D[] settingIcons		= new Texture2D[9 * 2];
	private GUIStyle[] settingIconsGUIStyle = new GUIStyle[9];

	private bool isInit;
	private GUIText guiTest;
	private List<GUIText> guiTextHolder = new List<GUIText>();
	private SettingMenu settingMenu = new SettingMenu();

	private int _fontSize;
	private bool isiPad4;
	
	[SerializeField]
	private int yOffset = 60;
	
	void Start()
	{
		base.Start();
		SelectFont();
		InitGUIStyle();
		DrawPageTitle(UTFToString.TEXT_SETTINGS);
		
		// Layout anchor: centred horizontally and a quarter of the way down the screen, with rows
		// spaced at 8% of the screen height.
		position = new Vector2(Screen.width/2 - buttonSize.x/2, Screen.height * 0.25f - buttonSize.y/2);
		positionOffset = new Vector2(0,Screen.height*0.08f);

		DrawBG();

		for(int a = 0; a < 9;++a) {
			settingIconsGUIStyle[a] = new GUIStyle();
			settingIconsGUIStyle[a].normal.textColor = Color.white;
			settingIconsGUIStyle[a].font = font;
			settingIconsGUIStyle[a].alignment = TextAnchor.MiddleCenter;
			settingIconsGUIStyle[a].contentOffset = new Vector2(0,0);
			settingIconsGUIStyle[a].normal.background = settingIcons[a*2];
			settingIconsGUIStyle[a].active.background = settingIcons[(a*2)+1];
		}
		
		// Any exception from the ad call is swallowed so the menu still finishes setting up.
		try
		{
			AdvertisementHandler.ShowAds();
		}
		catch
		{
		}

		// The interstitial shows on visits 1, 6, 11 and so on per launch. Visit 1 sees 0, resets
		// it and leaves 1; visits 2 to 5 raise it to 5; visit 6 sees 5 % 5 == 0.
		if(PlayerInfo.SharedInstance().adsOnSettingsCount % 5 == 0 )
		{
			Chartboost.CBBinding.showInterstitial(null);
			PlayerInfo.SharedInstance().adsOnSettingsCount = 0;
		}
		PlayerInfo.SharedInstance().adsOnSettingsCount++;
	}
	
	//Selects the font after checking screen size.
	protected override void SelectFont()
	{
		// Heights of 400 or less match no branch and keep the inherited font settings.
		if(Screen.height > 400 && Screen.height < 700)
		{
			font = FontSize[0];
			titleFontSize = 26;
			_fontSize = 18;
			isiPad4 = false;
		}
		else if(Screen.height >= 700 && Screen.height < 900)
		{
			font = FontSize[1];
			titleFontSize = 38;
			_fontSize = 30;
			isiPad4 = false;
		}
		else if(Screen.height >= 900 && Screen.height <= 1300)
		{
			font = FontSize[2];
			titleFontSize = 50;
			_fontSize = 42;
			isiPad4 = false;
		}
		else if(Screen.height > 1300 && Screen.height <= 1920)
		{
			font = FontSize[3];
			titleFontSize = 54;
			_fontSize = 46;
			isiPad4 = false;
		}
		else if(Screen.height > 1920)
		{
			font = FontSize[4];
			titleFontSize = 60;
			_fontSize = 52;
			isiPad4 = true;
		}
	}
	
	protected override void InitGUIStyle()
	{	
		guiStyle = new GUIStyle();
	    guiStyle.normal.background = button_off;
		guiStyle.active.background = button_on;
		guiStyle.normal.textColor = Color.white;
     	guiStyle.font = font;
		// The size comes from SelectFont, so SelectFont must run first, as it does in Start.
		guiStyle.fontSize = _fontSize;
		guiStyle.alignment = TextAnchor.MiddleCenter;
		guiStyle.contentOffset = new Vector2(0,0);
	}
	private string GetButtonTitle(string text, bool isiPad4){
		// Four leading newlines push the label down within the centred text area.
		return "\n\n\n\n" + text;
	}

	void OnGUI()
	{
		// No buttons are drawn while the quit dialog shows, so none can fire.
		if(TransitionManager.Instance.showQuitDialog){
			return;
		}
		
		// A pending popup takes over the whole frame, and the buttons return once bShowPopup is
		// cleared.
		if(TransitionManager.Instance.bShowPopup)
		{
			TransitionManager.Instance.OnPopUp();
			return;
		}

		// CandyShop
		if(GUI.Button(AspectRectRectangle(new Rect(80f,200,160f,160f)),GetButtonTitle(UTFToString.TEXT_STORE,isiPad4),settingIconsGUIStyle[(int)SettingMenu.Store]))
		{
			AudioManager.GetInstance().PlaySoundOnce(buttonClick);
			Application.LoadLevel("CandyShop");
		}
		else if(GUI.Button(AspectRectRectangle(new Rect(320f,200,160f,160f)),GetButtonTitle(UTFToString.TEXT_EARNCANDIES,isiPad4),settingIconsGUIStyle[2]))
		{
			// With no connectivity, a popup message replaces the offer wall. Otherwise the global
			// volume is set to 0 before the offers open.
			if(Application.internetReachability  == NetworkReachability.NotReachable)
			{
				TransitionManager.Instance.bShowPopup = true;
				TransitionManager.Instance.textLable = "No Internet Connection";
			}
			else
			{
				AudioManager.GetInstance().PlaySoundOnce(buttonClick);
				AudioManager.Instance.SetGlobalVolume(0);
				TapjoyPlugin.ShowOffers();
			}
		}
		else if(GUI.Button(AspectRectRectangle(new Rect(560,200,160f,160f)),GetButtonTitle(UTFToString.TEXT_FREE,isiPad4),settingIconsGUIStyle[(int)SettingMenu.FreeLollies]))
		{
			AudioManager.GetInstance().PlaySoundOnce(buttonClick);
			Application.LoadLevel("FreeStuffs");
		}
		else if(GUI.Button(AspectRectRectangle(new Rect(80f,440,160f,160f)),GetButtonTitle(UTFToString.TEXT_STATS,isiPad4),settingIconsGUIStyle[4]))
		{
			AudioManager.GetInstance().PlaySoundOnce(buttonClick);
			Application.LoadLevel("GameStats");
		}
		else if(GUI.Button(AspectRectRectangle(new Rect(320,440,160f,160f)),GetButtonTitle(UTFToString.TEXT_UPGRADES,isiPad4),settingIconsGUIStyle[5]))
		{
			AudioManager.GetInstance().PlaySoundOnce(buttonClick);
			Application.LoadLevel("Upgrades");
		}
		else if(GUI.Button(AspectRectRectangle(new Rect(560,440,160f,160f)),GetButtonTitle(UTFToString.TEXT_OPTION,isiPad4),settingIconsGUIStyle[6]))
		{
			AudioManager.GetInstance().PlaySoundOnce(buttonClick);
			Application.LoadLevel("Options");
		}
		else if(GUI.Button(AspectRectRectangle(new Rect(180,670,160f,160f)),GetButtonTitle(UTFToString.TEXT_MOREGAMES,isiPad4),settingIconsGUIStyle[7]))
		{
			AudioManager.GetInstance().PlaySoundOnce(buttonClick);
			Chartboost.CBBinding.showMoreApps();
		}
		else if(GUI.Button(AspectRectRectangle(new Rect(460,670,160f,160f)),GetButtonTitle(UTFToString.TEXT_CREDITS,isiPad4),settingIconsGUIStyle[8]))
		{
			AudioManager.GetInstance().PlaySoundOnce(buttonClick);
			Application.LoadLevel("credits");
		}
		else if(OnBackButtonPress())
		{
			// Failures while hiding ads are ignored so the back navigation still happens.
			try
			{
				AdvertisementHandler.HideAds();
			}
			catch
			{
			}
			AudioManager.GetInstance().PlaySoundOnce(buttonClick);
			Application.LoadLevel("MainMenu");
		}	
	}
	
	/// <summary>
	/// In this class only Store and FreeLollies are read, as style indices 0 and 1. None is -1 and
	/// Count is 6.
	/// </summary>
	enum SettingMenu
	{
		None = -1,
		Store,
		FreeLollies,
		Settings,
		Leaderboard,
		Credits,
		MoreGames,
		Count
	}


}
