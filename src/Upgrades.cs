/*
 * Draws the upgrades screen with immediate-mode GUI as four rows, each with a cost label or MAX!,
 * one candy icon per owned level and an upgrade button. Levels live in PlayerInfo's
 * powerLevelIndex. Pressing a button plays a click; if PlayerInfo reports enough lollies, the
 * level rises by one and is saved through XMLParser under that row's key, otherwise an
 * interstitial is shown. Row costs are recomputed from the levels on every OnGUI pass.
 */
using UnityEngine;

public class Upgrades : UI {

	// GUIText
	GUIText guiTotalLollies;

	// texture
	public Texture2D candySlurpTex;
	public Texture2D magicElicxerTex;
	public Texture2D candyZoomarTex;
	public Texture2D multiplierTex;

	// texture
	public Texture2D barTex;
	public Texture2D candyTex;
	public Texture2D textBGTex;

	// GUIStyle
	GUIStyle textStyle;
	GUIStyle candyStyle;


	//==========================================
	// power upgrades
	//==========================================

	public PowerUpgrades powerRunner = new PowerUpgrades();
	public PowerUpgrades powerShield = new PowerUpgrades();
	public PowerUpgrades powerMagnet = new PowerUpgrades();
	public PowerUpgrades powerEagle = new PowerUpgrades();
	public PowerUpgrades powerX2 = new PowerUpgrades();

	/// <summary>
	/// The next level costs this times the level number, except the fourth level, which costs five
	/// times: with 1000 the levels cost 1000, 2000, 3000 and 5000.
	/// </summary>
	public int upgradeCostBase = 1000;
	public int upgradeFactor = 5;

	/// <summary>
	/// Replaced in Start by GetData and again on each OnGUI pass, so Inspector values never reach
	/// the screen.
	/// </summary>
	public int candySlurpCost = 1000;
	public int magicElicxerCost = 1000;
	public int candyZoomarCost = 1000;
	public int multiplierCost = 1000;


	void Start () {
		base.Start();	// UI
		base.SelectFont();
		InitGUIStyle();	// base class 

		// Centres a button-sized rectangle horizontally at a fifth of the screen height; on a
		// 1080-wide screen, a 200-wide button starts at x 440.
		position = new Vector2(Screen.width * 0.5f - buttonSize.x / 2, Screen.height * 0.2f - buttonSize.y / 2);
		positionOffset = new Vector2(0.0f, Screen.height * 0.08f);

		// XML parser -> read data
		XMLParser.SharedInstance().ReadData();

		Init();
		base.DrawBG();

		// text style
		textStyle = new GUIStyle();
		textStyle.font = font;
		textStyle.normal.textColor = new Color (0.26f, 0.17f, 0.05f, 1.0f);

		// candy style
		candyStyle = new GUIStyle();
		candyStyle.font = font;
		candyStyle.fontSize = titleFontSize - 10;
		candyStyle.normal.textColor = Color.white;

		// GetData gives the base times the current level, so a power at level 0 starts at cost 0
		// until OnGUI recomputes it on the first pass.
		candyZoomarCost = GetData(0);
		magicElicxerCost = GetData(1);
		candySlurpCost = GetData(2);
		multiplierCost = GetData(3);
	}


	void Init () {
		// page title
		DrawPageTitle(UTFToString.TEXT_UPGRADES);

		// score
		guiTotalLollies = new GameObject("Text_TotalLollies").AddComponent<GUIText>();
		guiTotalLollies.anchor = TextAnchor.MiddleRight;
		guiTotalLollies.font = guiStyle.font;
		guiTotalLollies.fontSize = titleFontSize - 4;
		guiTotalLollies.text = " " + PlayerInfo.SharedInstance().totalLollies;
		guiTotalLollies.material.color = Color.white;
		guiTotalLollies.pixelOffset = new Vector2(Screen.width * 0.975f, Screen.height * 0.875f);
	}


	void OnGUI () {
		// if quit dialog is displayed then skip player input control 
		if (TransitionManager.Instance.showQuitDialog) {
			// While the quit dialog is up, nothing on this page is drawn or clickable.
			return;
		}

		// lolly
		GUI.DrawTexture(AspectRect(new Rect(550, 112, 48, 48)), candyTex);

		// back button
		if (OnBackButtonPress()) {
			AudioManager.GetInstance().PlaySoundOnce(buttonClick);
			// Leaves for the Settings scene; the rest of this pass still runs.
			Application.LoadLevel("Settings");
		}

		int cost = 0; 	// tmp cost to buy 

		//============== candy slurper		
		cost = PlayerInfo.SharedInstance().powerLevelIndex[2] + 1 == 4 ? upgradeCostBase * (PlayerInfo.SharedInstance().powerLevelIndex[2] + 1 + 1) : upgradeCostBase * (PlayerInfo.SharedInstance().powerLevelIndex[2] + 1);	// candy slupr
		// At level 3 the next level is 4, which takes the special branch: 1000 * (3 + 1 + 1) =
		// 5000, while level 1 gives 1000 * 2 = 2000.
		candySlurpCost = cost;

		// CandySlurpr
		GUI.DrawTexture(AspectRect(new Rect(30, 160, 128, 128)), candySlurpTex);
		GUI.Label(AspectRectRectangle(new Rect(170, 180, 400, 100)), UTFToString.TEXT_CANDYSLUPR, textStyle);
		GUI.DrawTexture(AspectRectRectangle(new Rect(500, 190, 200, 40)), textBGTex);
		GUI.DrawTexture(AspectRectRectangle(new Rect(170, 260, 256, 50)), barTex);
		
		// Levels run from 0 to 4; at 4 the row shows MAX! and no button.
		if (PlayerInfo.SharedInstance().powerLevelIndex[2] < 4) { 
			GUI.Label(AspectRectRectangle(new Rect(560, 188, 400, 100)), candySlurpCost.ToString(), candyStyle);
			if (GUI.Button(AspectRectRectangle(new Rect(500, 260, 200, 60)), UTFToString.TEXT_UPGRADE, guiStyle)) {
				// Passes the array element by reference, so OnBuy's increment lands directly in
				// PlayerInfo's level array. Each row pairs one index with one XML key: 2 with
				// magnetLevel, 1 with shieldLevel, 0 with runnerLevel and 3 with x2Level.
				DrawUpgrade(string.Empty, ref PlayerInfo.SharedInstance().powerLevelIndex[2], new Vector2(80, 300), "magnetLevel", ref candySlurpCost);
			}
		}
		else {
			GUI.Label(AspectRectRectangle(new Rect(560, 188, 400, 100)), "MAX!", candyStyle);
		}
		for (int i = 0; i < PlayerInfo.SharedInstance().powerLevelIndex[2]; i++) {
			// Icons step 63 units right per level, so four levels put them at x 184, 247, 310 and
			// 373.
			GUI.DrawTexture(AspectRect(new Rect(184 + i * 63, 268, 40, 40)), candyTex);
		}
		//================


		//============== magic elixer
		cost = PlayerInfo.SharedInstance().powerLevelIndex[1] + 1 == 4 ? upgradeCostBase * (PlayerInfo.SharedInstance().powerLevelIndex[1] + 1 + 1) : upgradeCostBase * (PlayerInfo.SharedInstance().powerLevelIndex[1] + 1);
		magicElicxerCost = cost;

		// magic elixer
		GUI.DrawTexture(AspectRect(new Rect(30, 360, 128, 128)), magicElicxerTex);
		GUI.Label(AspectRectRectangle(new Rect(170, 380, 400, 100)), UTFToString.TEXT_MAGICELICXER, textStyle);
		GUI.DrawTexture(AspectRectRectangle(new Rect(500, 390, 200, 40)), textBGTex);
		GUI.DrawTexture(AspectRectRectangle(new Rect(170, 460, 256, 50)), barTex);

		if (PlayerInfo.SharedInstance().powerLevelIndex[1] < 4) {
			GUI.Label(AspectRectRectangle(new Rect(560, 388, 400, 100)), magicElicxerCost.ToString(), candyStyle);
			if (GUI.Button(AspectRectRectangle(new Rect(500, 460, 200, 60)), UTFToString.TEXT_UPGRADE, guiStyle)) {
				DrawUpgrade(string.Empty, ref PlayerInfo.SharedInstance().powerLevelIndex[1], new Vector2(80, 300), "shieldLevel", ref magicElicxerCost);
			}
		}
		else {
			GUI.Label(AspectRectRectangle(new Rect(560, 388, 400, 100)), "MAX!", candyStyle);
		}
		for (int i = 0; i < PlayerInfo.SharedInstance().powerLevelIndex[1]; i++) {
			GUI.DrawTexture(AspectRect(new Rect(184 + i * 63, 468, 40, 40)), candyTex);
		}
		//================



		//============== candy zoomer, runner 
		cost = PlayerInfo.SharedInstance().powerLevelIndex[0] + 1 == 4 ? upgradeCostBase * (PlayerInfo.SharedInstance().powerLevelIndex[0] + 1 + 1) : upgradeCostBase * (PlayerInfo.SharedInstance().powerLevelIndex[0] + 1);
		candyZoomarCost = cost;

		// candy zoomer
		GUI.DrawTexture(AspectRect(new Rect(30, 560, 128, 256)), candyZoomarTex);
		GUI.Label(AspectRectRectangle(new Rect(170, 580, 400, 100)), UTFToString.TEXT_ZOOMER, textStyle);
		GUI.DrawTexture(AspectRectRectangle(new Rect(500, 590, 200, 40)), textBGTex);
		GUI.DrawTexture(AspectRectRectangle(new Rect(170, 660, 256, 50)), barTex);

		if (PlayerInfo.SharedInstance().powerLevelIndex[0] < 4) {
			GUI.Label(AspectRectRectangle(new Rect(560, 588, 400, 100)), candyZoomarCost.ToString(), candyStyle);
			if (GUI.Button(AspectRectRectangle(new Rect(500, 660, 200, 60)), UTFToString.TEXT_UPGRADE, guiStyle)) {
				DrawUpgrade(string.Empty, ref PlayerInfo.SharedInstance().powerLevelIndex[0], new Vector2(80, 300), "runnerLevel", ref candyZoomarCost);
			}
		}
		else {
			GUI.Label(AspectRectRectangle(new Rect(560, 588, 400, 100)), "MAX!", candyStyle);
		}
		for (int i = 0; i < PlayerInfo.SharedInstance().powerLevelIndex[0]; i++) {
			GUI.DrawTexture(AspectRect(new Rect(184 + i * 63, 668, 40, 40)), candyTex);
		}
		//================




		//============== multiplier
		cost = PlayerInfo.SharedInstance().powerLevelIndex[3] + 1 == 4 ? upgradeCostBase * (PlayerInfo.SharedInstance().powerLevelIndex[3] + 1 + 1) : upgradeCostBase * (PlayerInfo.SharedInstance().powerLevelIndex[3] + 1);
		multiplierCost = cost;

		// multiplier
		GUI.DrawTexture(AspectRect(new Rect(30, 760, 100, 50)), multiplierTex);
		GUI.Label(AspectRectRectangle(new Rect(170, 780, 400, 100)), UTFToString.TEXT_2X, textStyle);
		GUI.DrawTexture(AspectRectRectangle(new Rect(500, 790, 200, 40)), textBGTex);
		GUI.DrawTexture(AspectRectRectangle(new Rect(170, 860, 256, 50)), barTex);
		
		if (PlayerInfo.SharedInstance().powerLevelIndex[3] < 4) {	// 0:3 
			GUI.Label(AspectRectRectangle(new Rect(560, 788, 400, 100)), multiplierCost.ToString(), candyStyle);
			if (GUI.Button(AspectRectRectangle(new Rect(500, 860, 200, 60)), UTFToString.TEXT_UPGRADE, guiStyle)) {
				DrawUpgrade(string.Empty, ref PlayerInfo.SharedInstance().powerLevelIndex[3], new Vector2(80, 300), "x2Level", ref multiplierCost);
			}
		}
		else {
			GUI.Label(AspectRectRectangle(new Rect(560, 788, 400, 100)), "MAX!", candyStyle);
		}
		for (int i = 0; i < PlayerInfo.SharedInstance().powerLevelIndex[3]; i++) {
			GUI.DrawTexture(AspectRect(new Rect(184 + i * 63, 868, 40, 40)), candyTex);
		}
		//================

	}

	void DrawUpgrade(string _name, ref int _power, Vector2 _position, string xmlKey, ref int cost) {
		AudioManager.GetInstance().PlaySoundOnce(buttonClick);
		// cost is only read here; the level goes up only when hasEnoughLolly returns true, and
		// otherwise an interstitial ad is requested.
		if (PlayerInfo.SharedInstance().hasEnoughLolly(cost)) {
			OnBuy(ref _power, xmlKey);
		}
		else {
			Chartboost.CBBinding.showInterstitial(null);
		}
	}
	
	void OnBuy(ref int power, string xmlKey) {
		// Repeats the caller's < 4 check, so a level stays at most 4 even when this is called
		// directly.
		if (power < 4) {	// 0:3
			power = power + 1;
			// SetData rewrites the whole save file, once per purchase.
			XMLParser.SharedInstance().SetData (xmlKey, power);
			// Re-reads the total after the purchase so the label matches PlayerInfo.
			guiTotalLollies.text = " " + PlayerInfo.SharedInstance().totalLollies;	// update total lolly in game
		}
	}


	/// <summary>
	/// Serializable, so Unity shows the five fields above in the Inspector; each holds a name, a
	/// level and an XML key.
	/// </summary>
	[System.Serializable]
	public class PowerUpgrades {
		public string name;
		public Constants.UpgradeLevel level;
		public string xmlKey;
		
		public PowerUpgrades() {
			name = "name";
			level = Constants.UpgradeLevel.NONE;
		}
		
		public PowerUpgrades(string _name, Constants.UpgradeLevel _level) {
			level = _level;
			name = _name;
		}

		public PowerUpgrades(string _name, string _xmlKey) {
			name = _name;
			xmlKey = _xmlKey;
			// Casts the stored integer straight to the level enum, so a saved 2 becomes the enum
			// member with value 2.
			level = (Constants.UpgradeLevel)XMLParser.SharedInstance().GetData(xmlKey);
		}

		public void UpdgradeLevel() {
			// Adds one to the enum's underlying value.
			level++;
		}

	}

	int GetData (int index) {
		// For example, level 3 with a base of 1000 gives 3000.
		return upgradeCostBase * (PlayerInfo.SharedInstance().powerLevelIndex[index]);
	}
}
