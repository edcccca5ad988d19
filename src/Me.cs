/*
 * Character selection screen. The left and right buttons move an index through the characters
 * array and wrap around at the ends. The select button does one of three things: it saves the
 * shown character and loads MainMenu, it spends lollies to unlock the character, or it opens
 * CandyShop when the lolly total is below the price. Start takes the first index from PlayerInfo's
 * characterIndex and builds the button and name styles. OnGUI then swaps the background and
 * character textures only when index differs from selectedIndex, and it rebuilds the name label on
 * every call.
 */
using UnityEngine;

public class Me : UI {

	public Texture2D[] buttons;
	public Texture[] characters;
	public Texture2D selectButton;

	/// <summary>
	/// index is the character being browsed, and selectedIndex is the one whose textures are shown;
	/// comparing them lets OnGUI spot a change.
	/// </summary>
	private int index;
	private int selectedIndex;
	private GUITexture guiCharacter;

	[SerializeField]
	private Texture[] bg = new Texture[3];

	private GUIStyle leftGuiStyle, rightGuiStyle;

	private Rect selectRect;

	private string charName;

	private GUIStyle nameStyle;

	/// <summary>
	/// Lolly price per character, read with the same index as characters, so it needs an entry for
	/// each locked index the select button can reach.
	/// </summary>
	public int[] unlockCost;

	void Start () {
		base.Start ();
		
		SelectFont ();

		base.guiTexture.pixelInset = AspectRectRectangle (new Rect (165, 525, base.guiTexture.texture.width, base.guiTexture.texture.height));

		// buttons needs at least four textures: 0 and 1 are the left button's normal and pressed
		// looks, 2 and 3 the right button's.
		leftGuiStyle = new GUIStyle ();
		leftGuiStyle.normal.background = buttons [0];
		leftGuiStyle.active.background = buttons [1];

		rightGuiStyle = new GUIStyle ();
		rightGuiStyle.normal.background = buttons [2];
		rightGuiStyle.active.background = buttons [3];

		selectRect = AspectRectRectangle (new Rect (250, 710, 250, 100));

		InitGUIStyle ();

		// Both indices start equal, so the first OnGUI call sees no change and keeps the textures
		// set here.
		index = PlayerInfo.SharedInstance ().characterIndex;
		selectedIndex = index;

		base.guiTexture.texture = characters [index];
		this.DrawBG ();

		nameStyle = new GUIStyle ();
		nameStyle.normal.textColor = Color.white;
		nameStyle.font = font;
		nameStyle.alignment = TextAnchor.MiddleCenter;

		PlayerInfo.SharedInstance ();
		
		try
		{
			// A failure in ShowAds is caught and dropped, so the screen still finishes starting.
			AdvertisementHandler.ShowAds ();
		}catch
		{
			
		}
	}
	
	void OnGUI() {
		// While the quit dialog is shown, no buttons are drawn or handled.
		if (TransitionManager.Instance && TransitionManager.Instance.showQuitDialog) {
			return;
		}

		// The else-if chain handles at most one of the three buttons per GUI event.
		if (GUI.Button(AspectRect (new Rect(100, 700, 140f, 140f)), string.Empty, leftGuiStyle)) {
			index--;
			// Wraparound example with three characters: pressing left at 0 gives 2, and pressing
			// right at 2 gives 0.
			if (index < 0) {
				index = characters.Length - 1;
			}
			AudioManager.GetInstance ().PlaySoundOnce (buttonClick);
		} else if (GUI.Button(AspectRect (new Rect(500, 700, 140f, 140f)), string.Empty, rightGuiStyle)) {
			index++;
			if(index > characters.Length-1) {
				index = 0;
			}
			AudioManager.GetInstance ().PlaySoundOnce (buttonClick);
		} else if (GUI.Button(selectRect, UTFToString.TEXT_SELECT, guiStyle)) {
			// Index 0 is always selectable; indices 1 and 2 are selectable right away only when
			// their unlocked flag is 1.
			if(index == 0) {
				PlayerInfo.SharedInstance ().UpdateSelectedCharacter (index);
				AudioManager.GetInstance ().PlaySoundOnce (buttonClick);
				Application.LoadLevel ("MainMenu");
				return;
			} else if(index == 1 && PlayerInfo.SharedInstance().isSeanUnlocked == 1){
				PlayerInfo.SharedInstance ().UpdateSelectedCharacter (index);
				AudioManager.GetInstance ().PlaySoundOnce (buttonClick);
				Application.LoadLevel ("MainMenu");
				return;
			} else if(index == 2 && PlayerInfo.SharedInstance().isSarahUnlocked == 1){
				PlayerInfo.SharedInstance ().UpdateSelectedCharacter (index);
				AudioManager.GetInstance ().PlaySoundOnce (buttonClick);
				Application.LoadLevel ("MainMenu");
				return;
			} else {
				// Locked and too expensive, e.g. totalLollies 300 against unlockCost[index] 500:
				// the shop opens through TransitionManager if one exists, otherwise by loading the
				// scene directly.
				if(PlayerInfo.SharedInstance().totalLollies< unlockCost[index]) {
						if(TransitionManager.Instance) {
						TransitionManager.Instance.LoadScene("CandyShop", false);
					} else {
						Application.LoadLevel ("CandyShop");
					}
					return;
				}
				// Locked but affordable: the unlock call gets the price, then the character is
				// saved and the menu loads. An index other than 1 or 2 matches no case and nothing
				// happens.
				switch(index) {
					case 1:
						if(PlayerInfo.SharedInstance().isSeanUnlocked == 0){
						PlayerInfo.SharedInstance().UnlockSean(unlockCost[index]);
						PlayerInfo.SharedInstance().UpdateSelectedCharacter (index);
						AudioManager.GetInstance ().PlaySoundOnce (buttonClick);
						Application.LoadLevel ("MainMenu");
						}
						break;
					case 2:
						if(PlayerInfo.SharedInstance().isSarahUnlocked == 0){
							PlayerInfo.SharedInstance().UnlockSarah(unlockCost[index]);
							PlayerInfo.SharedInstance().UpdateSelectedCharacter (index);
							AudioManager.GetInstance ().PlaySoundOnce (buttonClick);
							Application.LoadLevel ("MainMenu");
						}
						break;
				}
			}
		}

		// This runs after the buttons, so a change made in this event is shown at once.
		if (index != selectedIndex) {
			selectedIndex = index;
			guiBG.texture = bg [selectedIndex];
			if(base.guiTexture) {
				base.guiTexture.texture = characters [selectedIndex];
			}
		}

		// The label is rebuilt on every call. A locked character gets its unlock text with the
		// price on a second line, e.g. "500 Candies" for a cost of 500.
		if (selectedIndex == 0) {
			charName = UTFToString.TEXT_SWAR;
		} else if(selectedIndex == 1) {
			charName = UTFToString.TEXT_SEAN;
			guiBG.texture = bg [selectedIndex];
			if(PlayerInfo.SharedInstance().isSeanUnlocked == 0) {
				charName = UTFToString.TEXT_UNLOCK_SEAN + "\n" + unlockCost[selectedIndex] + " Candies";
			}
		} else if(selectedIndex == 2) {
			charName = UTFToString.TEXT_SARAH;
			guiBG.texture = bg [selectedIndex];
			if(PlayerInfo.SharedInstance().isSarahUnlocked == 0) {
				charName = UTFToString.TEXT_UNLOCK_SARAH + "\n" + unlockCost[selectedIndex] + " Candies";
			}
		}

		GUI.Label (AspectRectRectangle (new Rect (240, 575, 275f, 100f)), charName, nameStyle);
		
		// Back returns to MainMenu without saving the browsed character, since
		// UpdateSelectedCharacter is not called.
		if(OnBackButtonPress()) {
			try
			{
				AdvertisementHandler.ShowAds ();
			}catch
			{
				
			}
			AudioManager.GetInstance ().PlaySoundOnce (buttonClick);
			Application.LoadLevel ("MainMenu");
		}
	}
}
