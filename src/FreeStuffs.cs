/*
 * Draws a free-candy page with buttons for a video ad and for one-time Facebook and Twitter
 * rewards. Every reward pays the static freeCandies amount through PlayerInfo. The video reward is
 * paid later, when Update sees a flag that the ads manager raises.
 */
using UnityEngine;

public class FreeStuffs : UI
{
	/// <summary>
	/// The one amount used by all three rewards on this page, so changing it changes each of them.
	/// </summary>
	public static int 		freeCandies = 50;
	public static bool		isPlayingFreeStuffAds = false;
	
	void Start () {
		base.Start();
		base.SelectFont();
		InitGUIStyle();

		DrawPageTitle(UTFToString.TEXT_FREE);
		DrawBG();
		
		isPlayingFreeStuffAds = false;
	}

	void Update ()
	{
		// The flag is cleared before the payout, so each finished video pays only once; global
		// volume is then restored to full.
		if(ThirdPartyAdsManager.bHasPlayedOutVideoAd)
		{
			ThirdPartyAdsManager.bHasPlayedOutVideoAd = false ;
			AudioManager.GetInstance().SetGlobalVolume(1.0f);
			PlayerInfo.SharedInstance().FreeLollies(FreeStuffs.freeCandies);
		}
	}
	
	void OnGUI () {
		// While the quit dialog is open, nothing on this page is drawn and no button can be
		// pressed.
		if(TransitionManager.Instance.showQuitDialog)
		{
			return ;
		}
		
		// An open popup replaces the page until it is closed.
		if(TransitionManager.Instance.bShowPopup)
		{
			TransitionManager.Instance.OnPopUp();
			return ;
		}
		
		if (GUI.Button(AspectRectRectangle(new Rect(95, 200, 600, 150)), UTFToString.TEXT_VIDEOADS, guiStyle))
		{
			// When offline, a popup is shown in place of the ad.
			if(Application.internetReachability == NetworkReachability.NotReachable)
			{
				TransitionManager.Instance.bShowPopup = true ;
				TransitionManager.Instance.textLable = "No Internet Connection" ;
			}
			else
			{
				AdColony.ShowVideoAd();
			}
		}
		
		// This button is drawn only while hasLikedOnFB is 0; LikedOnFB is called in the same click
		// that pays the reward.
		if(PlayerInfo.SharedInstance().hasLikedOnFB == 0)
		{
			if (GUI.Button(AspectRectRectangle(new Rect(110, 400, 570, 150)), UTFToString.TEXT_FB, guiStyle)) {
				if(Application.internetReachability == NetworkReachability.NotReachable)
				{
					TransitionManager.Instance.bShowPopup = true ;
					TransitionManager.Instance.textLable = "No Internet Connection" ;
				}
				else
				{
					// The reward is granted as soon as the page is opened.
					Application.OpenURL("http://www.facebook.com/norderen");
					PlayerInfo.SharedInstance().FreeLollies(freeCandies);
					PlayerInfo.SharedInstance().LikedOnFB();
				}
								
			}
		}
		
		if(PlayerInfo.SharedInstance().hasLikedOnTwitter == 0)
		{
			if (GUI.Button(AspectRectRectangle(new Rect(110, 600, 570, 150)), UTFToString.TEXT_TWITTER, guiStyle)) {
				if(Application.internetReachability == NetworkReachability.NotReachable)
				{
					TransitionManager.Instance.bShowPopup = true ;
					TransitionManager.Instance.textLable = "No Internet Connection" ;
				}
				else
				{
					Application.OpenURL("http://www.twitter.com/norderen");
					PlayerInfo.SharedInstance().FreeLollies(freeCandies);
					PlayerInfo.SharedInstance().LikedOnTwitter();
				}
			}
		}

		// The back action always returns to Settings.
		if(OnBackButtonPress ())
		{
			AudioManager.GetInstance().PlaySoundOnce(buttonClick);
			Application.LoadLevel("Settings");
		}
	}
}
