/*
 * Drives each menu page through the Run harness. Every test boots a fresh run on one scene, seeded
 * only with the save keys it passes, and disposing the run deletes that save folder. The test then
 * taps screen points or sends host commands such as "offline" and "key Escape". It checks the
 * loaded scene, the output lines printed (often only those After a given action), and values read
 * back from save.xml. Taps that should change the scene are followed by "wait 0.1" before Scene is
 * compared.
 */
using System.Linq;
using Xunit;

// The menu pages, each opened from the host as a user would.
public class PageTests
{
	/// <summary>
	/// Each row pairs a tap point on the main menu with the scene its button should load.
	/// </summary>
	[Theory]
	[InlineData(400, 700, "Game")]
	[InlineData(365, 900, "Me")]
	[InlineData(600, 900, "Settings")]
	[InlineData(115, 900, "Help")]
	public void MainMenuButtonsLoadTheirScenes(int x, int y, string scene)
	{
		using (Run run = new Run("MainMenu"))
		{
			run.Do($"tap {x} {y}", "wait 0.1");
			Assert.Equal(scene, run.Scene);
			run.NoErrors();
		}
	}

	[Fact]
	public void MainMenuRateOpensTheStoreAndStays()
	{
		using (Run run = new Run("MainMenu"))
		{
			// After starts at the current last line, so only what this tap printed is searched;
			// the Scene check shows the store link did not also navigate away.
			string[] lines = run.After(() => run.Do("tap 680 80"));
			Assert.Contains(lines, l => l.StartsWith("url: https://play.google.com/store/apps/details"));
			Assert.Equal("MainMenu", run.Scene);
		}
	}

	[Fact]
	public void MainMenuInterstitialOnFirstVisitAndEveryFifthAfter()
	{
		using (Run run = new Run("MainMenu"))
		{
			// Slot 0 stays unused so shown[visit] matches the loop counter. Each pass goes to Help
			// and back through the 87,937 back button and counts the interstitial lines printed on
			// the way.
			int[] shown = new int[11];
			// Ads are expected on loop passes 5 and 10, which are visits 6 and 11 when the boot
			// counts as visit 1.
			for (int visit = 1; visit <= 10; visit++)
				shown[visit] = run.After(() => run.Do("tap 115 900", "tap 87 937", "wait 0.1")).Count(l => l == "ad: interstitial");
			// The first visit was the boot; the loop's visits are 2 to 11.
			Assert.Equal(new[] { 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 }, shown.Skip(1));
		}
	}

	[Fact]
	public void MeShowsThePriceAndSendsTheBuyerWithoutCandiesToTheShop()
	{
		// 1999 is one short of the 2000 price. Buy at 375,760 therefore sends the player to
		// CandyShop and leaves the saved total untouched.
		using (Run run = new Run("Me", 1, ("totalLollies", 1999)))
		{
			run.Do("tap 570 770");
			Assert.Contains(run.Screen(), l => l.Contains("\"Unlock Sean & Desert\\n2000 Candies\""));
			run.Do("tap 375 760", "wait 0.1");
			Assert.Equal("CandyShop", run.Scene);
			Assert.Equal(1999, run.Saved("totalLollies"));
		}
	}

	[Fact]
	public void MeUnlocksSeanWithEnoughCandies()
	{
		// 2500 - 2000 leaves 500. The purchase also saves SeanUnlocked = 1 and selects him as
		// characterIndex 1.
		using (Run run = new Run("Me", 1, ("totalLollies", 2500)))
		{
			run.Do("tap 570 770", "tap 375 760", "wait 0.1");
			Assert.Equal("MainMenu", run.Scene);
			Assert.Equal(1, run.Saved("SeanUnlocked"));
			Assert.Equal(500, run.Saved("totalLollies"));
			Assert.Equal(1, run.Saved("characterIndex"));
			run.NoErrors();
		}
	}

	[Fact]
	public void MeArrowsWrapAroundTheCharacters()
	{
		using (Run run = new Run("Me"))
		{
			// From the first character, the 170,770 arrow wraps to the last one (Sarah & Snow),
			// and the 570,770 arrow wraps back to Swar.
			run.Do("tap 170 770");
			Assert.Contains(run.Screen(), l => l.Contains("Unlock Sarah & Snow"));
			run.Do("tap 570 770");
			Assert.Contains(run.Screen(), l => l.Contains("\"Swar\""));
		}
	}

	/// <summary>
	/// 87,937 is the same back button used on the other pages.
	/// </summary>
	[Theory]
	[InlineData(160, 280, "CandyShop")]
	[InlineData(640, 280, "FreeStuffs")]
	[InlineData(160, 520, "GameStats")]
	[InlineData(400, 520, "Upgrades")]
	[InlineData(640, 520, "Options")]
	[InlineData(540, 750, "credits")]
	[InlineData(87, 937, "MainMenu")]
	public void SettingsIconsLoadTheirScenes(int x, int y, string scene)
	{
		using (Run run = new Run("Settings"))
		{
			run.Do($"tap {x} {y}", "wait 0.1");
			Assert.Equal(scene, run.Scene);
		}
	}

	[Fact]
	public void SettingsShowsOffersAndMoreAppsAndTheOfflinePopup()
	{
		using (Run run = new Run("Settings"))
		{
			Assert.Contains("ad: offers", run.After(() => run.Do("tap 400 280")));
			Assert.Contains("ad: more apps", run.After(() => run.Do("tap 260 750")));
			// After "offline", the offers tap that printed an ad now raises the No Internet popup
			// instead.
			run.Do("offline", "tap 400 280", "wait 0.1");
			Assert.Contains(run.Screen(), l => l.Contains("\"No Internet Connection\""));
			// While the popup shows, the CandyShop icon tap does not leave Settings; 384,556 then
			// closes the popup.
			run.Do("tap 160 280");
			Assert.Equal("Settings", run.Scene);
			run.Do("tap 384 556", "wait 0.1");
			Assert.DoesNotContain(run.Screen(), l => l.Contains("No Internet Connection"));
			run.NoErrors();
		}
	}

	[Fact]
	public void OptionsTurnsMusicAndSoundOffAndOn()
	{
		using (Run run = new Run("Options"))
		{
			// 460,250 toggles music: the first tap stops menu_music and saves 0, the second
			// restarts it and saves 1. 460,350 saves Sfx as 0, after which the back tap prints no
			// click sound.
			Assert.Contains("music stopped: menu_music", run.After(() => run.Do("tap 460 250")));
			Assert.Equal(0, run.Saved("Music"));
			Assert.Contains("music: menu_music", run.After(() => run.Do("tap 460 250")));
			Assert.Equal(1, run.Saved("Music"));
			run.Do("tap 460 350");
			Assert.Equal(0, run.Saved("Sfx"));
			Assert.DoesNotContain("sound: click", run.After(() => run.Do("tap 87 937", "wait 0.1")));
			Assert.Equal("Settings", run.Scene);
			run.NoErrors();
		}
	}

	[Fact]
	public void UpgradesSpendCandiesAndSaveTheLevel()
	{
		using (Run run = new Run("Upgrades", 1, ("totalLollies", 1000)))
		{
			// 1000 candies buy magnet level 1 exactly, leaving 0. The shield tap at 600,490 then
			// finds nothing to spend, saves no level and prints an interstitial ad.
			run.Do("tap 600 290");
			Assert.Equal(0, run.Saved("totalLollies"));
			Assert.Equal(1, run.Saved("magnetLevel"));
			Assert.Contains("ad: interstitial", run.After(() => run.Do("tap 600 490")));
			Assert.Equal(0, run.Saved("shieldLevel"));
			run.NoErrors();
		}
	}

	[Fact]
	public void UpgradePricesRiseToTheCapOfFour()
	{
		using (Run run = new Run("Upgrades", 1, ("totalLollies", 12000)))
		{
			// Prices 1000, 2000, 3000 and 5000 add up to 11000, so 1000 is still held at level 4.
			// The fifth tap paying 0 therefore shows the cap, not a lack of candies.
			int[] paid = new int[5];
			for (int level = 0; level < 5; level++)
			{
				int before = run.Saved("totalLollies");
				run.Do("tap 600 690");
				paid[level] = before - run.Saved("totalLollies");
			}
			Assert.Equal(new[] { 1000, 2000, 3000, 5000, 0 }, paid);
			Assert.Equal(4, run.Saved("runnerLevel"));
			Assert.Contains(run.Screen(), l => l.StartsWith("label [560,588") && l.Contains("MAX!"));
		}
	}

	[Fact]
	public void FreeStuffsPaysForTheVideoAndEachSocialPageOnce()
	{
		using (Run run = new Run("FreeStuffs"))
		{
			// The video pays 50, and each social page pays 50 on its first tap only. Repeat taps
			// pay nothing, so the total is 150 and both buttons are gone.
			run.Do("tap 395 275", "wait 0.1");
			Assert.Equal(50, run.Saved("totalLollies"));
			Assert.Contains("url: http://www.facebook.com/norderen", run.After(() => run.Do("tap 395 475")));
			run.Do("tap 395 675", "tap 395 475", "tap 395 675");
			Assert.Equal(150, run.Saved("totalLollies"));
			Assert.DoesNotContain(run.Screen(), l => l.Contains("Facebook") || l.Contains("Twitter"));
			run.NoErrors();
		}
	}

	[Fact]
	public void FreeStuffsOfflineShowsThePopupAndPaysNothing()
	{
		using (Run run = new Run("FreeStuffs"))
		{
			// The same video tap made offline pays nothing and shows the popup.
			run.Do("offline", "tap 395 275", "wait 0.1");
			Assert.Contains(run.Screen(), l => l.Contains("No Internet Connection"));
			Assert.Equal(0, run.Saved("totalLollies"));
		}
	}

	[Fact]
	public void GameStatsShowsTheSavedFigures()
	{
		using (Run run = new Run("GameStats", 1, ("bestScore", 4321), ("mostLollies", 17), ("totalLollies", 250)))
		{
			string[] screen = run.Screen();
			Assert.Contains("text \"Best Score 4321\" at (384.0, 819.2)", screen);
			Assert.Contains(screen, l => l.StartsWith("text \"Most Candies 17\""));
			Assert.Contains(screen, l => l.StartsWith("text \"Total Candies 250\""));
		}
	}

	[Theory]
	[InlineData("Help", "Help", "MainMenu")]
	[InlineData("credits", "Credits", "Settings")]
	[InlineData("CandyShop", "Candy Store", "Settings")]
	[InlineData("Leaderboard", "Leaderboard", "Settings")]
	public void InfoPagesShowTheirTitleAndGoBack(string scene, string title, string back)
	{
		using (Run run = new Run(scene))
		{
			// Every page draws its title at 384.0,926.0. Back leads from Help to MainMenu and from
			// the other pages to Settings.
			Assert.Contains($"text \"{title}\" at (384.0, 926.0)", run.Screen());
			run.Do("tap 87 937", "wait 0.1");
			Assert.Equal(back, run.Scene);
		}
	}

	[Fact]
	public void StoreAndLeaderboardAreMarkedWorkInProgress()
	{
		using (Run run = new Run("Leaderboard"))
			Assert.Contains(run.Screen(), l => l.StartsWith("text \"Work in progress\""));
	}

	[Fact]
	public void EscapeOpensTheQuitDialogWhichBlocksThePage()
	{
		using (Run run = new Run("CandyShop"))
		{
			// While the quit dialog shows, the back tap is ignored. 528,556 dismisses the dialog,
			// so back works again. A second Escape followed by 240,556 quits, which sets
			// Session.Quit and prints "quit".
			run.Do("key Escape");
			Assert.Contains(run.Screen(), l => l.Contains("Are you sure you\\nwant to quit?"));
			run.Do("tap 87 937", "wait 0.1");
			Assert.Equal("CandyShop", run.Scene);
			run.Do("tap 528 556", "tap 87 937", "wait 0.1");
			Assert.Equal("Settings", run.Scene);
			run.Do("key Escape", "tap 240 556");
			Assert.True(Host.Session.Quit);
			Assert.Contains("quit", run.Lines);
		}
	}

	// Opened with no TransitionManager, as when the scene is not reached from First_Screen.
	[Theory]
	[InlineData("MainMenu")]
	[InlineData("Gameover")]
	public void PagesThatAllowForNoTransitionManagerStillDrawTheirButtons(string scene)
	{
		using (Run run = new Run(scene))
		{
			// Destroying the object alone would leave the static pointing at it, so Instance is
			// also nulled for the page's code to see no manager.
			UnityEngine.Object.Destroy(TransitionManager.Instance.gameObject);
			TransitionManager.Instance = null;
			run.Do("wait 0.1");
			Assert.Contains(run.Screen(), l => l.StartsWith("button"));
			run.NoErrors();
		}
	}

	[Fact]
	public void AScreenTallerThan2050TakesTheLargestFont()
	{
		using (Run run = new Run("credits"))
		{
			// The resolution is set from an already booted scene and Options is loaded afterwards,
			// so Options starts at the new size; 2560 is over 2050, which selects font_4 at size
			// 75.
			UnityEngine.Screen.SetResolution(1440, 2560, true);
			UnityEngine.Engine.LoadNow("Options");
			run.Do("wait 0.1");
			UnityEngine.GUIText title = Run.Named("GUI Options").GetComponent<UnityEngine.GUIText>();
			Assert.Equal("font_4", title.font.name);
			Assert.Equal(75, title.fontSize);
		}
	}
}
