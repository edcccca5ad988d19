/*
 * Registers a builder for each scene name the game loads and holds the small factories all
 * builders share: named blank textures and off/on pairs, five fonts, clips of a given length, and
 * a setter for nonpublic fields. Page fills the fields every menu page has before each builder
 * sets its own. First_Screen builds the persistent objects and the main menu. LeftByFirstScreen
 * rebuilds what that scene leaves running, so Session can start in any other scene with the same
 * surroundings.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Host
{
	// One builder per scene the scripts load. A builder makes the scene's objects and sets their
	// fields as the scene would, with blank named placeholder art.
	public static class Scenes
	{
		public static void Register()
		{
			// Only First_Screen adds the persistent objects; every other builder makes just its
			// own scene's objects.
			Engine.RegisterScene("First_Screen", () => { Persistent(); MainMenuPage(); });
			Engine.RegisterScene("MainMenu", MainMenuPage);
			Engine.RegisterScene("Me", MePage);
			// Eighteen icons of 160 x 160, named icon_0 to icon_17.
			Engine.RegisterScene("Settings", () => Page<SettingsMenu>("Settings").settingIcons = Enumerable.Range(0, 18).Select(i => Tex("icon_" + i, 160, 160)).ToArray());
			Engine.RegisterScene("Options", () => Page<Options>("Options"));
			Engine.RegisterScene("Upgrades", UpgradesPage);
			Engine.RegisterScene("FreeStuffs", () => Page<FreeStuffs>("FreeStuffs"));
			Engine.RegisterScene("GameStats", () => Page<GameStats>("GameStats"));
			Engine.RegisterScene("Help", () => Page<Help>("Help"));
			Engine.RegisterScene("credits", () => Page<Credits>("credits"));
			Engine.RegisterScene("CandyShop", () => Page<InAppStore>("CandyShop"));
			Engine.RegisterScene("Leaderboard", () => Page<Leaderboard>("Leaderboard"));
			Engine.RegisterScene("Gameover", GameoverPage);
			Engine.RegisterScene("Game", GameScene.Build);
		}

		// The objects First_Screen keeps across scenes.
		public static void Persistent()
		{
			new GameObject("TransitionManager").AddComponent<TransitionManager>();
			GameObject label = new GameObject("text");
			label.AddComponent<GUIText>();
			label.AddComponent<text>();
		}

		// What a run that passed through First_Screen and the main menu has by now.
		public static void LeftByFirstScreen()
		{
			// The same objects as First_Screen minus the main menu page, since MainMenuPage also
			// calls MenuSound.
			Persistent();
			MenuSound();
		}

		public static Texture2D Tex(string name, int width = 128, int height = 128)
		{
			return new Texture2D(width, height) { name = name };
		}

		public static Texture2D[] Pair(string name, int width = 128, int height = 128)
		{
			// Index 0 is the off texture and index 1 the on texture, which is how MainMenuPage
			// splits each pair.
			return new[] { Tex(name + "_off", width, height), Tex(name + "_on", width, height) };
		}

		public static Font[] Fonts()
		{
			return Enumerable.Range(0, 5).Select(i => new Font("font_" + i)).ToArray();
		}

		/// <summary>
		/// Clips last half a second unless a length is given.
		/// </summary>
		public static AudioClip Clip(string name, float length = 0.5f) { return new AudioClip(name, length); }

		public static void SetField(object target, string field, object value)
		{
			// Reaches only nonpublic instance fields; if GetField finds no such field it returns
			// null and the SetValue call throws.
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
		}

		static T Page<T>(string name) where T : UI
		{
			// Page backgrounds and the loading texture are 768 x 1024, the back button a 75 x 75
			// pair.
			T page = new GameObject(name).AddComponent<T>();
			page.BG = Tex(name + "_bg", 768, 1024);
			page.loadingTexture = Tex("loading", 768, 1024);
			page.backButton = Pair("back", 75, 75);
			page.FontSize = Fonts();
			page.buttonTexture = Tex("button");
			page.button_off = Tex("button_off");
			page.button_on = Tex("button_on");
			page.buttonClick = Clip("click");
			return page;
		}

		static void MenuSound()
		{
			GameObject go = new GameObject("MenuSoundManager") { tag = "MenuSoundManager" };
			AudioSource source = go.AddComponent<AudioSource>();
			// A 60-second looping clip, which is also the only entry of BackgroundMusicClips.
			source.clip = Clip("menu_music", 60f);
			source.loop = true;
			MenuSoundManager manager = go.AddComponent<MenuSoundManager>();
			manager.SFXClips = new[] { Clip("click") };
			manager.BackgroundMusicClips = new[] { source.clip };
		}

		static void MainMenuPage()
		{
			MainMenu menu = Page<MainMenu>("MainMenu");
			Texture2D[] play = Pair("play", 400, 400), me = Pair("me", 200, 150), settings = Pair("settings", 200, 150);
			Texture2D[] help = Pair("help", 200, 150), rate = Pair("rate", 164, 164), more = Pair("moregames", 164, 164);
			menu.buttonPlay_off = play[0]; menu.buttonPlay_on = play[1];
			menu.buttonMe_off = me[0]; menu.buttonMe_on = me[1];
			menu.buttonSettings_off = settings[0]; menu.buttonSettings_on = settings[1];
			menu.buttonHelp_off = help[0]; menu.buttonHelp_on = help[1];
			menu.buttonRate_off = rate[0]; menu.buttonRate_on = rate[1];
			menu.buttonMoreGames_off = more[0]; menu.buttonMoreGames_on = more[1];
			menu.theme = Clip("menu_theme", 60f);
			MenuSound();
		}

		static void MePage()
		{
			Me me = Page<Me>("Me");
			// The portrait shown first is Swar's, index 0 of characters.
			me.gameObject.AddComponent<GUITexture>().texture = Tex("portrait_swar", 300, 400);
			Texture2D[] left = Pair("left", 140, 140), right = Pair("right", 140, 140);
			// In the order left off, left on, right off, right on.
			me.buttons = new[] { left[0], left[1], right[0], right[1] };
			me.characters = new Texture[] { Tex("portrait_swar", 300, 400), Tex("portrait_sean", 300, 400), Tex("portrait_sarah", 300, 400) };
			// bg is nonpublic, so it is set by reflection, one background per character in
			// portrait order.
			SetField(me, "bg", new Texture[] { Tex("me_bg_swar", 768, 1024), Tex("me_bg_sean", 768, 1024), Tex("me_bg_sarah", 768, 1024) });
			me.selectButton = Tex("select");
			// Unlock prices: Sean (and the desert) 2000 candies, Sarah (and the snow) 4000.
			me.unlockCost = new[] { 0, 2000, 4000 };
		}

		static void UpgradesPage()
		{
			Upgrades upgrades = Page<Upgrades>("Upgrades");
			upgrades.candySlurpTex = Tex("candy_slurp");
			upgrades.magicElicxerTex = Tex("magic_elixir");
			upgrades.candyZoomarTex = Tex("candy_zoomer");
			upgrades.multiplierTex = Tex("multiplier");
			upgrades.barTex = Tex("bar", 256, 50);
			upgrades.candyTex = Tex("candy", 48, 48);
			upgrades.textBGTex = Tex("text_bg", 200, 40);
		}

		static void GameoverPage()
		{
			Gameover gameover = Page<Gameover>("Gameover");
			gameover.twitterLogo = Pair("twitter");
			gameover.homeButton = Pair("home", 100, 100);
			gameover.restartButton = Pair("restart", 100, 100);
			gameover.GameOverBG = Tex("gameover_bg", 768, 1024);
			gameover.shareBGTexture = Tex("share_bg");
			gameover.shareButton = Tex("share");
			gameover._backButton = Tex("back");
		}
	}
}
