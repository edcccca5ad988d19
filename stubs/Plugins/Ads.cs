// Stand-ins for the ad and offer plug-ins (Chartboost, the banner handler, Tapjoy, AdColony).
// No ad service is reached: each call prints one line, so a run shows it.
using UnityEngine;

namespace Chartboost
{
	public static class CBBinding
	{
		public static void showInterstitial(string location) { Engine.Print("ad: interstitial"); }
		public static void showMoreApps() { Engine.Print("ad: more apps"); }
	}
}

public static class AdvertisementHandler
{
	public static void ShowAds() { Engine.Print("ad: banner shown"); }
	public static void HideAds() { Engine.Print("ad: banner hidden"); }
}

public static class TapjoyPlugin
{
	public static void ShowOffers() { Engine.Print("ad: offers"); }
}

// The flag the video plug-in's callback sets once a video has played to its end.
public static class ThirdPartyAdsManager
{
	public static bool bHasPlayedOutVideoAd;
}

public static class AdColony
{
	// The stand-in video plays out at once.
	public static void ShowVideoAd()
	{
		Engine.Print("ad: video played");
		ThirdPartyAdsManager.bHasPlayedOutVideoAd = true;
	}
}
