/*
 * The game-over screen. Start adds existingCandies times lollyValue to the score, saves the result
 * through PlayerInfo and shows ads. Update then counts the shown score and candy numbers up over
 * several frames. OnGUI draws the background, the home, restart and Twitter buttons, the two
 * labels and, once a scene is loading, a full-screen loading texture.
 */
using UnityEngine;

public class Gameover: UI
{
	private GUIText		guiScore;
	private GUIText		guiLollies;
	private GUIText		guiExisting;
	
	/// <summary>
	/// The candy number on screen; it starts at 0 and climbs toward existingCandies in Update.
	/// </summary>
	private int 		lollyCountingCount = 0 ;
	/// <summary>
	/// The value the shown score counts up to, fixed once in Init.
	/// </summary>
	private int 		totalScore = 0;
	
 	public Texture2D[]  twitterLogo;
 	public Texture2D[]  homeButton;
 	public Texture2D[]  restartButton;
	public Texture2D 	GameOverBG;
	public Texture2D 	GameOverBG_Chinese;
	public Texture2D 	_backButton;
	
	public int increment = 5;
	/// <summary>
	/// Points per candy; 12 candies at 100 each add 1200 to the score.
	/// </summary>
	public int lollyValue = 100;

	private GUIStyle 	socialButtonsGUIStyle;
	private GUIStyle homeGuistyle;
	private GUIStyle restartGuistyle;
	private GUIStyle customGuiStyle;
	
	private bool showPopup = false;

	public Texture2D 		shareBGTexture;
	public  Texture2D		shareButton;
	
	/// <summary>
	/// The reference layout of 800 by 1280 that the two scaling helpers measure against.
	/// </summary>
	private Vector2 baseResolution = new Vector2(800, 1280);
	
	void Start () {
		base.Start();
		base.SelectFont();
		base.InitGUIStyle();
		position = new Vector2(Screen.width/2, Screen.height*0.85f);
		positionOffset = new Vector2(0, Screen.height * 0.075f);
		Init();
		customGuiStyle = new GUIStyle();
		// GUIStyle is a class, so this makes customGuiStyle the same object as guiStyle; the
		// alignment set below, and the background changes made in OnGUI, apply to both.
		customGuiStyle = guiStyle;
		customGuiStyle.alignment = TextAnchor.MiddleCenter;		
		base.DrawBG();
		
		socialButtonsGUIStyle = new GUIStyle();
		socialButtonsGUIStyle.normal.textColor = Color.white;
		socialButtonsGUIStyle.contentOffset = new Vector2(0, 0);
		socialButtonsGUIStyle.padding = new RectOffset(0, 0, 0, 0);
		socialButtonsGUIStyle.margin = new RectOffset(0, 0, 0, 10);
		// The 128-pixel size is scaled by screen width, so it becomes 64 on a screen 400 pixels
		// wide.
		socialButtonsGUIStyle.fixedWidth = GetSquareSizeInRatioToCurrentResolution(128);
		socialButtonsGUIStyle.fixedHeight = GetSquareSizeInRatioToCurrentResolution(128);
		socialButtonsGUIStyle.normal.background = twitterLogo[0];
		socialButtonsGUIStyle.active.background = twitterLogo[1];
		socialButtonsGUIStyle.font = font;
		socialButtonsGUIStyle.alignment = TextAnchor.MiddleCenter;
		socialButtonsGUIStyle.contentOffset = new Vector2(0, 0);
		
		homeGuistyle = new GUIStyle();
		homeGuistyle.normal.background = homeButton[0];
		homeGuistyle.active.background = homeButton[1];
		homeGuistyle.normal.textColor = Color.white;
		homeGuistyle.font = font;
		homeGuistyle.alignment = TextAnchor.MiddleCenter;
		homeGuistyle.contentOffset = new Vector2(0, 0);
		
		restartGuistyle = new GUIStyle();
		restartGuistyle.normal.background = restartButton[0];
		restartGuistyle.active.background = restartButton[1];
		restartGuistyle.normal.textColor = Color.white;
		restartGuistyle.font = font;
		restartGuistyle.alignment = TextAnchor.MiddleCenter;
		restartGuistyle.contentOffset = new Vector2(0, 0);
		
		Chartboost.CBBinding.showInterstitial(null);
		// The empty catch swallows any exception from the ads call, so Start finishes even if the
		// ads fail.
		try
		{
			AdvertisementHandler.ShowAds();
		}catch
		{}
	}
	
	private void Init()
	{
		// For example, a score of 250 with 12 candies gives 250 + 1200 = 1450.
		totalScore = PlayerInfo.SharedInstance().score + PlayerInfo.SharedInstance().existingCandies * lollyValue;
		
		// updates with score
		PlayerInfo.SharedInstance().UpdateGameInfoWithoutLollies(totalScore);
		
		// update the most lollies from last gameplay
		PlayerInfo.SharedInstance().CollectedMostCandies(PlayerInfo.SharedInstance().existingCandies);

		// The label starts at the plain score and then counts up in Update.
		guiScore = DrawText(UTFToString.TEXT_SCORE, PlayerInfo.SharedInstance().score, position);
		guiLollies = DrawText(UTFToString.TEXT_CANDIES, lollyCountingCount, position - positionOffset);
	}
	
	void Update()
	{
		// Counts up 100 per frame and stops at totalScore.
		if( PlayerInfo.SharedInstance().score < totalScore)
		{
			// The score rises by 100 per frame and Mathf.Min stops it exactly at the total: 250
			// becomes 350, 450 and so on up to 1450. This writes PlayerInfo.score itself, so
			// afterwards it holds the total.
			PlayerInfo.SharedInstance().score = Mathf.Min(PlayerInfo.SharedInstance().score + 100, totalScore);
			guiScore.text = UTFToString.TEXT_SCORE + PlayerInfo.SharedInstance().score;
		}
		
		if( lollyCountingCount < PlayerInfo.SharedInstance().existingCandies)
		{
			// Steps by increment, dropping to steps of 1 once existingCandies is within increment
			// of the counter.
			if(PlayerInfo.SharedInstance().existingCandies - lollyCountingCount < increment)
			{
				// With 12 candies and an increment of 5, the counter goes 0, 5, 10, then 11 and
				// 12, because 12 - 10 is less than 5.
				lollyCountingCount += 1;
			}
			else
			{
				lollyCountingCount += increment;
			}
			guiLollies.text = UTFToString.TEXT_CANDIES + lollyCountingCount;
		}
		else
		{
			// reset counter, if any left from last game
			PlayerInfo.SharedInstance().lolliesCount = 0;
			// This runs on every frame once the counter has caught up, and it runs on the first
			// frame if no candies were collected. The label keeps its last value because
			// lollyCountingCount is not reset.
			PlayerInfo.SharedInstance().existingCandies = 0;
		}
	}
	
	void OnGUI () {
		
		// Unlike the other screens, this checks that TransitionManager.Instance exists before
		// reading its flag.
		if(TransitionManager.Instance && TransitionManager.Instance.showQuitDialog)
		{
			return ;
		}
		
		// The shared style gets button backgrounds here and loses them again below, so the labels
		// drawn with the same object have no background.
		guiStyle.normal.background = button_off;
		guiStyle.active.background = button_on;

		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), GameOverBG);
		
		if (GUI.Button( AspectRect(new Rect( 45, 840, 100, 100)), string.Empty, homeGuistyle )) {
			AudioManager.GetInstance().PlaySoundOnce(buttonClick);
			// Time scale is set back to 1 before leaving, so the next scene does not keep a
			// changed time scale.
			Time.timeScale = 1f;
			try
			{
				AdvertisementHandler.HideAds();
			}catch
			{}
			if (TransitionManager.Instance)
			{
				TransitionManager.Instance.LoadScene("MainMenu", true);
			}
			else
			{	
				Application.LoadLevel("MainMenu");
			}	
			isloading = true;
		}
		else if (GUI.Button( AspectRect(new Rect( 165, 840, 100, 100)), string.Empty, restartGuistyle )) {
			AudioManager.GetInstance().PlaySoundOnce(buttonClick);
			Time.timeScale = 1f;
			System.GC.Collect();
			if (TransitionManager.Instance)
			{
				TransitionManager.Instance.LoadScene("Game", true);
				
			}
			else
			{
				Application.LoadLevel("Game");
			}
		
			isloading = true;
		}
		// Clearing these backgrounds also clears them on customGuiStyle, which is the same object.
		guiStyle.normal.background = null;
		guiStyle.active.background = null;
		if(GUI.Button( AspectRect(new Rect( 125, 460, 128, 128)), string.Empty, socialButtonsGUIStyle)){
				// This posts the current score, which may still be partway through its count-up.
				SocialIntegration.SharedInstance().PostToTwitter(PlayerInfo.SharedInstance().score);
		}

		GUI.Label(AspectRectRectangle(new Rect(150, 200, 400, 150)), UTFToString.TEXT_SCORE + PlayerInfo.SharedInstance().score, customGuiStyle);
		GUI.Label(AspectRectRectangle(new Rect(150, 275, 400, 150)), UTFToString.TEXT_CANDIES + lollyCountingCount, customGuiStyle);
		
		if(isloading)
		{
			// The overlay is drawn last, so it covers every button and label on the screen.
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), loadingTexture);
		}


	}
	
	private float GetSquareSizeInRatioToCurrentResolution(float size)
	{
		// For example, a size of 128 on a screen 1080 pixels wide gives 128 / 800 * 1080 = 172.8.
		return ((size/baseResolution.x) * (float) Screen.width);
	}
	
	private Rect GetRectInRatioToCurrentResolution(Rect _rect)
	{
		// x and width scale by the width ratio, y and height by the height ratio; on a 400 by 640
		// screen, Rect(100, 200, 128, 128) becomes (50, 100, 64, 64).
		return new Rect(
			((_rect.x/baseResolution.x) * (float) Screen.width),
			((_rect.y/baseResolution.y) * (float) Screen.height),
			((_rect.width/baseResolution.x) * (float) Screen.width),
			((_rect.height/baseResolution.y) * (float) Screen.height)
			); 
	}


}
