/*
 * Holds the player's saved progress and settings as one lazily created shared object. On first
 * access the constructor reads its persisted fields from the XMLParser shared instance by string
 * key. Each mutator then updates its field and passes the new value back to XMLParser under the
 * same key, so the field and the stored data stay in step. The ad visit counters are the
 * exception: they start at zero on each construction and are not passed to XMLParser.
 */
using UnityEngine;

public class PlayerInfo
{
	/// <summary>
	/// Created by the first SharedInstance call; every later call returns this same object.
	/// </summary>
	private static PlayerInfo instance;

	public int multiplier = 5;

	//power up levels set
	//1 = runner
	//2 = shield
	//3 = magnet
	//4 = x2
	//5 = eagle
	public int[] powerLevelIndex = new int[5];

	//either 1 or 0 where 1 is on
	public int isSFXOn = 1;
	public int isMusicOn = 1;

	public int bestScore;
	public int mostLollies;
	public int farthestDistance;
	public int totalLollies;
	public int totalDistance;
	public int score;
	/// <summary>
	/// The current run's candy count, not loaded from storage; UpdateGameInfo adds it to
	/// totalLollies and GetLollies returns it.
	/// </summary>
	public int lolliesCount;
	public float timePlayedInSeconds;
	public int characterIndex;

	public int hasLikedOnFB;
	public int hasLikedOnTwitter;

	public int hasAuthorizedFB;
	public int hasAuthorizedTwitter;

	public int isSarahUnlocked;
	public int isSeanUnlocked;
	public int comicDisplayed;
	public int existingCandies;
	private bool canShowFullscreenAds = false;
	/// <summary>
	/// Loaded from and saved under "LastTapjoyPoints"; it is read and written only through
	/// GetLastTapjoyPoints and setLastTapjoyPoints.
	/// </summary>
	private int lastTapjoyPoints = 0;
	/// <summary>
	/// Per-launch counters: they are reset in the constructor and never saved, so they start over
	/// whenever the object is created. SettingsMenu uses adsOnSettingsCount to pace interstitials.
	/// </summary>
	public int adsOnMainMenuCount = 0;
	public int adsOnSettingsCount = 0;
	public int adsOnMeCount = 0;
	public int adsOnHelpCount = 0;
	//private constructor
	private PlayerInfo()
	{
		//set up the default variables here.
		bestScore = XMLParser.SharedInstance().GetData("bestScore");
		mostLollies = XMLParser.SharedInstance().GetData("mostLollies");
		farthestDistance = XMLParser.SharedInstance().GetData("farthestDistance");
		totalLollies = XMLParser.SharedInstance().GetData("totalLollies");
		totalDistance = XMLParser.SharedInstance().GetData("totalDistance");
		// Play time is saved as a whole number of seconds, so any fraction from earlier sessions
		// is not restored here.
		timePlayedInSeconds = XMLParser.SharedInstance().GetData("totalTimeInSeconds");
		characterIndex = XMLParser.SharedInstance().GetData("characterIndex");
		
		//power levels ranges from 1 - 5
		powerLevelIndex[(int)Constants.PowerProgress.Runner] = XMLParser.SharedInstance().GetData("runnerLevel");
		powerLevelIndex[(int)Constants.PowerProgress.Shield] = XMLParser.SharedInstance().GetData("shieldLevel");
		powerLevelIndex[(int)Constants.PowerProgress.Magnet] = XMLParser.SharedInstance().GetData("magnetLevel");
		powerLevelIndex[(int)Constants.PowerProgress.Eagle] = XMLParser.SharedInstance().GetData("eagleLevel");
		powerLevelIndex[(int)Constants.PowerProgress.Doubler] = XMLParser.SharedInstance().GetData("x2Level");

		//1 = true and 0 = false
		//default to on.
		isSFXOn = XMLParser.SharedInstance().GetData("Sfx");
		isMusicOn = XMLParser.SharedInstance().GetData("Music");
		hasLikedOnFB = XMLParser.SharedInstance().GetData("FBLiked");
		hasLikedOnTwitter = XMLParser.SharedInstance().GetData("TwitterFollowed");
		comicDisplayed = XMLParser.SharedInstance().GetData("Comic");
		hasAuthorizedFB = XMLParser.SharedInstance().GetData("FBAuthorize");
		hasAuthorizedTwitter = XMLParser.SharedInstance().GetData("TwitterAuthorize");
		isSarahUnlocked = XMLParser.SharedInstance().GetData("SarahUnlocked");
		isSeanUnlocked = XMLParser.SharedInstance().GetData("SeanUnlocked");
		lastTapjoyPoints = XMLParser.SharedInstance().GetData("LastTapjoyPoints");
		// The ad counters are not loaded, so each construction starts them at zero.
		adsOnMainMenuCount = 0;
		adsOnSettingsCount = 0;
		adsOnMeCount = 0;
		adsOnHelpCount = 0;
	}

	/// <summary>
	/// The first call runs the constructor, which reads from XMLParser, so XMLParser's data must be
	/// available before the first call.
	/// </summary>
	public static PlayerInfo SharedInstance()
	{
		if(instance == null)
		{
			instance = new PlayerInfo();
		}
		return instance;
	}

	//update values when game over.
	public void UpdateGameInfo(int _score)
	{
		// Only a strictly higher score replaces the best. With a best of 1200, a score of 1200
		// changes nothing, while 1201 is kept and saved.
		if(_score > bestScore)
		{
			bestScore = _score;

			//update value in xmlparser, wont write to file yet.
			XMLParser.SharedInstance().SetData("bestScore", _score);
		}

		// This reads the lolliesCount field rather than a parameter, so the run's count must be
		// set before the call.
		if(lolliesCount > mostLollies)
		{
			mostLollies = lolliesCount;
			XMLParser.SharedInstance().SetData("mostLollies", mostLollies);

		}

		// Each call adds the run's count again, so calling this twice for one run counts its
		// candies twice.
		totalLollies += lolliesCount;
		XMLParser.SharedInstance().SetData("totalLollies", totalLollies);
	}

	public void UpdateGameInfoWithoutLollies(int _score)
	{
		// Applies the same best-score rule as UpdateGameInfo but leaves the candy record and the
		// total alone.
		if(_score > bestScore)
		{
			bestScore = _score;
			
			//update value in xmlparser, wont write to file yet.
			XMLParser.SharedInstance().SetData("bestScore", _score);
		}
	}




	public void UpdateTotalLolly(int lollyAdded)
	{
		// There is no clamp here, unlike DeductCandies, so a negative argument can take the total
		// below zero.
		totalLollies += lollyAdded;
		XMLParser.SharedInstance().SetData("totalLollies", totalLollies);
	}

	public void CollectedMostCandies(int candiesCollected)
	{
		// Records a new most-candies value only when it is strictly higher; lolliesCount is not
		// involved.
		if(candiesCollected > mostLollies)
		{
			mostLollies = candiesCollected;
			XMLParser.SharedInstance().SetData("mostLollies", mostLollies);
		}
	}

	public void DeductCandies(int lollyUsed)
	{
		totalLollies -= lollyUsed;

		// The total is clamped at zero. With 30 candies, deducting 50 leaves 0 rather than -20,
		// and 0 is the value saved.
		if(totalLollies < 0)
			totalLollies = 0;

		XMLParser.SharedInstance().SetData("totalLollies", totalLollies);
	}

	public void UpdateTotalTimePlayed(float timePlayedThisSession)
	{
		timePlayedInSeconds += timePlayedThisSession;
		// The float total stays in memory, but the saved value is truncated: 125.8 seconds is
		// stored as 125.
		XMLParser.SharedInstance().SetData("totalTimeInSeconds", (int)timePlayedInSeconds);
	}

	public void UpdateSelectedCharacter(int index)
	{
		characterIndex = index;
		XMLParser.SharedInstance().SetData("characterIndex", characterIndex);
	}

	//Helper functions
	public bool hasEnoughLolly(int lollyRequire)
	{
		//this checks if player has enough lolly to buy the power and will deduct the power required
		if(totalLollies >= lollyRequire)
		{
			// The deduction goes through DeductCandies, so the new total is saved at once. A
			// failed check changes nothing.
			DeductCandies(lollyRequire);
			return true;
		}
		else
		{
			return false;
		}
	}

	public int GetLollies()
	{
		return lolliesCount;
	}

	/// <summary>
	/// Same test as hasEnoughLolly, but deducts nothing.
	/// </summary>
	public bool hasEnoughLollyWithPrompt(int lollyRequire)
	{
		return totalLollies >= lollyRequire;
	}

	public void FreeLollies(int extraCandies)
	{
		// Uses the same path as UpdateTotalLolly, so the new total is saved immediately.
		UpdateTotalLolly(extraCandies);
	}

	//audio settings
	//_isSfxOn is 0 or 1
	//update xml parser data
	public void UpdateSFX(int _isSfxOn)
	{
		// No range check is made, so any int passed is kept and saved as given.
		isSFXOn = _isSfxOn;
		XMLParser.SharedInstance().SetData("Sfx", _isSfxOn);
	}

	//_isMusicOn is 0 or 1
	public void UpdateMusic(int _isMusicOn)
	{
		isMusicOn = _isMusicOn;
		XMLParser.SharedInstance().SetData("Music", _isMusicOn);
	}

	public void LikedOnFB()
	{
		// Liking is one-way in this class: this sets YES, and no method here sets the flag back.
		hasLikedOnFB = (int)Constants.YesOrNo.YES;
		XMLParser.SharedInstance().SetData("FBLiked", hasLikedOnFB);
	}

	public void LikedOnTwitter()
	{
		hasLikedOnTwitter = (int)Constants.YesOrNo.YES;
		XMLParser.SharedInstance().SetData("TwitterFollowed", hasLikedOnTwitter);
	}

	public void DisplayedComic()
	{
		comicDisplayed = (int)Constants.YesOrNo.YES;
		XMLParser.SharedInstance().SetData("Comic", comicDisplayed);
	}

	public void AuthorizedFB()
	{
		hasAuthorizedFB = (int)Constants.YesOrNo.YES;
		XMLParser.SharedInstance().SetData("FBAuthorize", hasAuthorizedFB);
	}

	public void DeauthorizedFB()
	{
		// Writes the same "FBAuthorize" key as AuthorizedFB, so the stored state reflects
		// whichever call came last.
		hasAuthorizedFB = (int)Constants.YesOrNo.NO;
		XMLParser.SharedInstance().SetData("FBAuthorize", hasAuthorizedFB);
	}

	public void AuthorizedTwitter()
	{
		hasAuthorizedTwitter = (int)Constants.YesOrNo.YES;
		XMLParser.SharedInstance().SetData("TwitterAuthorize", hasAuthorizedTwitter);
	}

	public void DeauthorizedTwitter()
	{
		hasAuthorizedTwitter = (int)Constants.YesOrNo.NO;
		XMLParser.SharedInstance().SetData("TwitterAuthorize", hasAuthorizedTwitter);
	}

	//use candies to buy
	//candiesUsed is candies used to buy
	public void UnlockSarah(int candiesUsed)
	{
		// The balance is not checked here. A caller that needs a check must make it first, because
		// DeductCandies only clamps the total at zero.
		isSarahUnlocked = (int)Constants.YesOrNo.YES;
		DeductCandies(candiesUsed);
		XMLParser.SharedInstance().SetData("SarahUnlocked", isSarahUnlocked);
	}

	//use candies to buy
	//candies used is candies used to buy
	public void UnlockSean(int candiesUsed)
	{
		// Same order as the other unlock: set the flag, deduct with clamping, then save the flag.
		isSeanUnlocked = (int)Constants.YesOrNo.YES;
		DeductCandies(candiesUsed);
		XMLParser.SharedInstance().SetData("SeanUnlocked", isSeanUnlocked);
	}

	public bool CanShowFullscreenAds()
	{
		return canShowFullscreenAds;
	}
	public int GetLastTapjoyPoints()
	{
		return lastTapjoyPoints;
	}
	
	public void setLastTapjoyPoints(int _lastTapjoyPoint)
	{
		// The value is stored exactly as given; it is not compared with the previous points.
		lastTapjoyPoints = _lastTapjoyPoint;
		XMLParser.SharedInstance().SetData("LastTapjoyPoints", lastTapjoyPoints);
	}


}
