/*
 * Reads the best score, most candies and total candies from PlayerInfo once in Start and draws
 * them as text rows. After that, OnGUI only handles the back button.
 */
using UnityEngine;

public class GameStats : UI
{
	private GUIText		guiBestScore;
	private GUIText		guiMostLollies;
	private GUIText		guiFarthestDistance;
	private GUIText		guiTotalLollies;
	private GUIText		guiTotalDistance;
	private GUIStyle	textStyle;
	
	private GUIText totalCandies;
	
	float lastUpdate = 0.0f;
	float deltaTime = 2.0f; // every 2 seconds
	
	void Start()
	{
		base.Start();
		base.SelectFont();
		base.InitGUIStyle();
		// Rows start at 80% of the screen height and step by 8%; for a height of 1280, position.y
		// is 1024 and the offset is 102.4.
		position = new Vector2(Screen.width * 0.5f, Screen.height * 0.8f);
		positionOffset = new Vector2(0, Screen.height * 0.08f);

		Init();
		
		DrawBG();
		
		// textStyle is built after Init has drawn the rows, so the calls in Init do not receive
		// it.
		textStyle = new GUIStyle();
		textStyle.normal.textColor = Color.white;
		textStyle.font = font;
		textStyle.alignment = TextAnchor.MiddleCenter;
	}
	
	void OnGUI () {
		if(TransitionManager.Instance.showQuitDialog)
		{
			return ;
		}
		
		if(OnBackButtonPress ())
		{
			AudioManager.GetInstance().PlaySoundOnce(buttonClick);
			Application.LoadLevel("Settings");
		}
	}
	
	private void Init()
	{
		DrawPageTitle(UTFToString.TEXT_STATS);
	
		DrawText(UTFToString.TEXT_BESTSCORE, PlayerInfo.SharedInstance().bestScore, position);
		DrawText(UTFToString.TEXT_MOSTCANDIES, PlayerInfo.SharedInstance().mostLollies, position - positionOffset );
		// Each row subtracts one more positionOffset from the first row's position.
		totalCandies = DrawText(UTFToString.TEXT_TOTALCANDIES, PlayerInfo.SharedInstance().totalLollies, position - positionOffset*2 );		
	}
}
