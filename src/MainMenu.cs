/*
 * The main menu. Start sets the character index to 0 if it is negative, clears leftover transition
 * flags, lays out the buttons from their texture sizes, builds on/off button styles, hides the
 * banner and sometimes shows an interstitial. OnGUI acts on at most one button per frame, loads
 * the chosen scene through TransitionManager when it exists and through Application.LoadLevel
 * otherwise, and then draws only the loading texture.
 */
using UnityEngine;

public class MainMenu : UI {
	
	public Texture2D buttonPlay_off;
	public Texture2D buttonPlay_on;
	public Texture2D buttonMe_off;
	public Texture2D buttonMe_on;
	public Texture2D buttonSettings_off;
	public Texture2D buttonSettings_on;
	public Texture2D buttonHelp_off;
	public Texture2D buttonHelp_on;
	public Texture2D buttonRate_off;
	public Texture2D buttonRate_on;
	public Texture2D buttonMoreGames_off;
	public Texture2D buttonMoreGames_on;
	
	private Rect playRect;
	private Rect meRect;
	private Rect settingsRect;
	private Rect helpRect;
	private Rect rateRect;
	
	private GUIStyle playGuiStyle;
	private GUIStyle meGuiStyle;
	private GUIStyle settingsGuiStyle;
	private GUIStyle helpGuiStyle;
	private GUIStyle rateGuiStyle;
	private GUIStyle moreGamesGuiStyle;
	public AudioClip theme;
	public GUIText _text;
	public int menuButtonScaleFactor = 3;
	
	void Start () {
		_text = GetComponent<GUIText>();
		// A negative index is reset to 0, so later lookups start at the first character.
		if(PlayerInfo.SharedInstance().characterIndex < 0)
		{
			PlayerInfo.SharedInstance().characterIndex = 0;
		}
		
		// These flags live on a shared instance, so they are cleared here to stop state from an
		// earlier scene carrying into the menu.
		if(TransitionManager.Instance)
		{
			TransitionManager.Instance.isSkipPressed=false;
			TransitionManager.Instance.fadingIn = false;
			TransitionManager.Instance.fadingOut=false;
		}
		base.Start();
		
		base.SelectFont();
		playRect = AspectRect(new Rect(210, 500, 400, 400));
		// The button rects are computed once, from the textures' pixel sizes, so these textures
		// must be assigned before Start runs.
		meRect = AspectRect(new Rect(265, 820, buttonMe_off.width , buttonMe_off.height));
		settingsRect = AspectRect(new Rect(500, 820, buttonSettings_off.width , buttonSettings_off.height));
		helpRect = AspectRect(new Rect(15, 820, buttonHelp_off.width , buttonHelp_off.height));
		
		
		InitGUIStyle();
		DrawBG();
		
		playGuiStyle = new GUIStyle();
		playGuiStyle.normal.background = buttonPlay_off;
		playGuiStyle.active.background = buttonPlay_on;
		meGuiStyle = new GUIStyle();
		meGuiStyle.normal.background = buttonMe_off;
		meGuiStyle.active.background = buttonMe_on;
		settingsGuiStyle = new GUIStyle();
		settingsGuiStyle.normal.background = buttonSettings_off;
		settingsGuiStyle.active.background = buttonSettings_on;
		helpGuiStyle = new GUIStyle();
		helpGuiStyle.normal.background = buttonHelp_off;
		helpGuiStyle.active.background = buttonHelp_on;
		rateGuiStyle = new GUIStyle();
		rateGuiStyle.normal.background = buttonRate_off;
		rateGuiStyle.active.background = buttonRate_on;
		moreGamesGuiStyle = new GUIStyle();
		moreGamesGuiStyle.normal.background = buttonMoreGames_off;
		moreGamesGuiStyle.active.background = buttonMoreGames_on;
		
		try
		{
			AdvertisementHandler.HideAds();
		}catch
		{}
		
		// The counter is incremented after this check, so the interstitial shows on the first
		// visit and then on every fifth one: a count of 0 or 5 shows it and resets to 0, then
		// becomes 1.
		if(PlayerInfo.SharedInstance().adsOnMainMenuCount % 5 == 0)
		{
			PlayerInfo.SharedInstance().adsOnMainMenuCount = 0;
			Chartboost.CBBinding.showInterstitial(null);
		}
			
		PlayerInfo.SharedInstance().adsOnMainMenuCount++;
	}
	
	
	void OnGUI () {
		
		if(TransitionManager.Instance && TransitionManager.Instance.showQuitDialog)
		{
			return ;
		}
		
		
		// Once loading has started, no buttons are drawn, so a second press cannot start another
		// load.
		if(!isloading)
		{
			// The else-if chain checks the rate button first, and only one button acts per frame.
			if(GUI.Button(AspectRect(new Rect(600, 5, 164, 164)), string.Empty, rateGuiStyle))
			{
				AudioManager.GetInstance().PlaySoundOnce(buttonClick);
				Application.OpenURL ("https://play.google.com/store/apps/details?id=com.Norderen.Candy_World_Run");
			}
			else if (GUI.Button(playRect, string.Empty, playGuiStyle)) {
				AudioManager.GetInstance().PlaySoundOnce(buttonClick);
				if((TransitionManager.Instance))
				{
					// Pause and quit flags are cleared before entering the game.
					TransitionManager.Instance.showQuitDialog = false;
					TransitionManager.Instance.isPause = false;
				}
				
				try
				{
					// The banner that Start hid is shown again when the game starts.
					AdvertisementHandler.ShowAds();
				}
				catch {}
				
				if (TransitionManager.Instance)
				{
					TransitionManager.Instance.LoadScene("Game", true);
				}
				else
				{
					Application.LoadLevel("Game");
				}
				
				// Setting isloading switches the next OnGUI call to the loading overlay.
				isloading = true;
			}
			else if (GUI.Button(meRect, string.Empty, meGuiStyle)) {
				AudioManager.GetInstance().PlaySoundOnce(buttonClick);
				
				if(TransitionManager.Instance)
				{
					TransitionManager.Instance.LoadScene("Me", true);
					
				}
				else
					Application.LoadLevel("Me");
				
				isloading = true;
			}
			else if (GUI.Button(settingsRect, string.Empty, settingsGuiStyle)) {
				AudioManager.GetInstance().PlaySoundOnce(buttonClick);
				
				if(TransitionManager.Instance)
				{
					TransitionManager.Instance.LoadScene("Settings", true);
					
				}
				else
				{
					Application.LoadLevel("Settings");
				}
				isloading = true;
			}
			else if (GUI.Button(helpRect, string.Empty, helpGuiStyle)) {
				AudioManager.GetInstance().PlaySoundOnce(buttonClick);
				
				if(TransitionManager.Instance)
				{
					TransitionManager.Instance.LoadScene("Help", true);
					
				}
				else
				{
					Application.LoadLevel("Help");
				}
				
				isloading = true;
			}
			
		}
		else
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), loadingTexture);
		}
	}
} 
