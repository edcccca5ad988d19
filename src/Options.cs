/*
 * Draws the options page with music and sound-effect toggles backed by PlayerInfo flags, where 1
 * means on and 0 means off. Start builds one GUIStyle per control from the UI base font and sets
 * each background from the saved flags. It then subscribes onUpdateReturn to the Twitter callback,
 * which OnDestroy removes. Each OnGUI pass draws whichever ON or OFF button matches the current
 * flag. A click flips the flag, saves it and swaps the background, so the next pass draws the
 * other button.
 */
using UnityEngine;

public class Options : UI
{
	GUIStyle textStyle;
	GUIStyle musicStyle, sfxStyle, fbStyle, twitterStyle;
	
	void Start()
	{
		base.Start();
		SelectFont();
		InitGUIStyle();
		DrawPageTitle(UTFToString.TEXT_OPTION);
		DrawBG();

		textStyle = new GUIStyle();
		textStyle.normal.textColor = Color.white;
		textStyle.font = font;
		textStyle.alignment = TextAnchor.MiddleCenter;
		
		musicStyle = new GUIStyle();
		musicStyle.normal.background = button_on;
		musicStyle.normal.textColor = Color.white;
		musicStyle.font = font;
		musicStyle.alignment = TextAnchor.MiddleCenter;
		
		sfxStyle = new GUIStyle();
		sfxStyle.normal.textColor = Color.white;
		sfxStyle.font = font;
		sfxStyle.alignment = TextAnchor.MiddleCenter;
		
		fbStyle = new GUIStyle();
		fbStyle.normal.textColor = Color.white;
		fbStyle.font = font;
		fbStyle.alignment = TextAnchor.MiddleCenter;
		
		twitterStyle = new GUIStyle();
		twitterStyle.normal.textColor = Color.white;
		twitterStyle.font = font;
		twitterStyle.alignment = TextAnchor.MiddleCenter;
		
		// Music and SFX show button_on while their flag is nonzero. The social styles work the
		// other way round and show button_on only while not yet authorized, meaning flag 0.
		if(PlayerInfo.SharedInstance().isMusicOn == 0)
			musicStyle.normal.background = button_off;
		else
			musicStyle.normal.background = button_on;
		
		if(PlayerInfo.SharedInstance().isSFXOn == 0)
			sfxStyle.normal.background = button_off;
		else
			sfxStyle.normal.background = button_on;
		
		if(PlayerInfo.SharedInstance().hasAuthorizedFB == 0)
			fbStyle.normal.background = button_on;
		else
			fbStyle.normal.background = button_off;
		
		if(PlayerInfo.SharedInstance().hasAuthorizedTwitter == 0)
			twitterStyle.normal.background = button_on;
		else
			twitterStyle.normal.background = button_off;
		
		Twitter.instance.OnCallBack += new OpenPlatformBase.CallBack(onUpdateReturn);
	}
	
	// Twitter.instance outlives the page, so the handler leaves with it.
	void OnDestroy()
	{
		// Unsubscribing with a fresh delegate instance works because C# delegates compare equal by
		// target and method.
		Twitter.instance.OnCallBack -= new OpenPlatformBase.CallBack(onUpdateReturn);
	}
	
	void OnGUI()
	{
		if(TransitionManager.Instance.showQuitDialog)
			return;
		
		GUI.Label(AspectRectRectangle(new Rect(120,200,200,100)), UTFToString.TEXT_MUSIC, textStyle);
		// Music toggles also call StartStopMusic on the shared menu sound manager, so the change
		// is heard at once and not only saved.
		if(PlayerInfo.SharedInstance().isMusicOn == 1)
		{
			if(GUI.Button(AspectRectRectangle(new Rect(400,220,130,70)), UTFToString.TEXT_ON, musicStyle))
			{
				AudioManager.GetInstance().PlaySoundOnce(buttonClick);
				musicStyle.normal.background = button_off;
				PlayerInfo.SharedInstance().isMusicOn = 0;
				PlayerInfo.SharedInstance().UpdateMusic(PlayerInfo.SharedInstance().isMusicOn);
				MenuSoundManager.GetInstance().StartStopMusic(PlayerInfo.SharedInstance().isMusicOn);
			}
		}
		else
		{
			if(GUI.Button(AspectRectRectangle(new Rect(400,220,130,70)), UTFToString.TEXT_OFF, musicStyle))
			{
				AudioManager.GetInstance().PlaySoundOnce(buttonClick);
				musicStyle.normal.background = button_on;
				PlayerInfo.SharedInstance().isMusicOn = 1;
				PlayerInfo.SharedInstance().UpdateMusic(PlayerInfo.SharedInstance().isMusicOn);
				MenuSoundManager.GetInstance().StartStopMusic(PlayerInfo.SharedInstance().isMusicOn);
			}
		}
		
		GUI.Label(AspectRectRectangle(new Rect(120,300,200,100)), UTFToString.TEXT_SFX, textStyle);
		// SFX toggles only save the flag. The click sound plays when turning SFX off, after the
		// flag is already 0, and not when turning it on.
		if(PlayerInfo.SharedInstance().isSFXOn == 1)
		{
			if(GUI.Button(AspectRectRectangle(new Rect(400,320,130,70)), UTFToString.TEXT_ON, sfxStyle))
			{
				sfxStyle.normal.background = button_off;
				PlayerInfo.SharedInstance().isSFXOn = 0;
				PlayerInfo.SharedInstance().UpdateSFX(PlayerInfo.SharedInstance().isSFXOn);
				AudioManager.GetInstance().PlaySoundOnce(buttonClick);
			}
		}
		else
		{
			if(GUI.Button(AspectRectRectangle(new Rect(400,320,130,70)), UTFToString.TEXT_OFF, sfxStyle))
			{
				sfxStyle.normal.background = button_on;
				PlayerInfo.SharedInstance().isSFXOn = 1;
				PlayerInfo.SharedInstance().UpdateSFX(PlayerInfo.SharedInstance().isSFXOn);
			}
		}
		
		// Back returns to the Settings scene, the same as on the credits page.
		if(OnBackButtonPress())
		{
			AudioManager.GetInstance().PlaySoundOnce(buttonClick);
			Application.LoadLevel("Settings");
		}
			
		
	}
	
	public void onUpdateReturn(UniShare.ResponseResult res) {
		
	}
	}
