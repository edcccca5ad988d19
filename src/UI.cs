using UnityEngine;

/// <summary>
/// Layout is written for a 768 x 1024 portrait design and scaled to the real screen size captured
/// in Start, so the scaling helpers give zero-sized rects before Start runs.
/// </summary>
public abstract class UI : MonoBehaviour {

	public Texture2D loadingTexture;
	public Texture2D loadingTexture_Chinese;
	public Texture BG = null;
	public Texture2D[] backButton = null;
	public Font[] FontSize = null;
	protected Font font = null;
	protected int titleFontSize;
	public Texture2D buttonTexture;
	public Texture2D button_off;	//for button
	public Texture2D button_on;		//for button
	public Vector2 buttonSize = new Vector2(100, 50);
	protected GUITexture guiBG = null;
	protected GUIStyle guiStyle = null;
	protected Vector2 position = new Vector2(0, 0);
	protected Vector2 positionOffset = new Vector2(0, 0);
	public float RequiredWidth;
	public float RequiredHeight;
	public float resFactor;
	public AudioClip buttonClick;

	private GUIStyle backGuiStyle;		// for back button in setting page
	/// <summary>
	/// These two base sizes are the divisors in every scaling helper; changing one moves every
	/// scaled position and size on every page.
	/// </summary>
	private int MAX_WIDTH = 768;			//base resolution is 768 x 1024
	private int MAX_HEIGHT = 1024;		//base resolution is 768 x 1024
	protected bool isloading = false;

	private int TARGET_WIDTH;
	private int TARGET_HEIGHT;

	private Rect backButtonRect;


	// Use this for initialization
	public void Start()
	{
		// The screen size is read once here, so later resolution or orientation changes are not
		// reflected in scaled rects.
		TARGET_WIDTH = Screen.width;
		TARGET_HEIGHT = Screen.height;

		guiBG = new GameObject("guiBG").AddComponent<GUITexture>();
		backGuiStyle = new GUIStyle();     //define styles for back button
		// The back button needs at least two textures, index 0 for the normal state and index 1
		// for the pressed state.
		backGuiStyle.normal.background = backButton[0];
		backGuiStyle.active.background = backButton[1];
		// On a 1536 x 2048 screen this gives x 100, y 1800 and a 150 x 150 square.
		backButtonRect = AspectRect(new Rect(50, 900, 75, 75));		//define rect for back button at bottom left
	}

	/// <summary>
	/// A font size selector for different resolution that is used in drawing texts in each pages
	/// </summary>
	protected virtual void SelectFont()
	{
		//samsung galaxy tab pc resolution
		//iPhone 3G resolution is 320 x 480
		if(Screen.height > 400 && Screen.height < 700)
		{
			// Heights of 400 or below match no branch and leave font and titleFontSize unchanged,
			// so a null font and a title size of 0 are possible; FontSize needs five entries for
			// the highest branch, which takes every height above 1920.
			font = FontSize[0];
			titleFontSize = 26;
		}
			
		//iPhone 4S resolution is 640*960
		else if(Screen.height >= 700 && Screen.height < 900)
		{
			font = FontSize[1];
			titleFontSize = 38;
		}
		//iPhone 5 resolution is 1280*1136
		else if(Screen.height >= 900 && Screen.height <= 1300) 
		{
			font = FontSize[2];
			titleFontSize = 50;
		}
		//iPad Air resolution is 1536 x 2048
		else if(Screen.height > 1300 && Screen.height <= 1920)
		{
			font = FontSize[3];
			titleFontSize = 54;
		}
		//iPad 3 high res resolution is 1536 x 2048
		else if(Screen.height > 1920)
		{
			font = FontSize[4];
			titleFontSize = 60;
		}
	}

	/// <summary>
	/// Draws the Background Texture
	/// </summary>
	protected virtual void DrawBG()
	{	
		// Reuses the object made in Start, so a later call leaves no second background behind.
		if(!guiBG)
			guiBG = new GameObject("guiBG").AddComponent<GUITexture>();
		guiBG.texture = BG;     //texture is a Texture
		// Zero width and height with the inset at the screen centre leave the texture's own pixel
		// size to decide what is shown.
		guiBG.pixelInset = new Rect(Screen.width / 2, Screen.height / 2, 0, 0);		//set bg texture into the middle of the screen
	}

	/// <summary>
	/// Initializes the GUIS tyle for the buttons
	/// </summary>
	protected virtual void InitGUIStyle()
	{
		guiStyle = new GUIStyle();
		guiStyle.normal.background = button_off;
		guiStyle.active.background = button_on;
		guiStyle.normal.textColor = Color.white;
		guiStyle.font = font;
		guiStyle.alignment = TextAnchor.MiddleCenter;
		guiStyle.contentOffset = new Vector2(0, 0);
	}

	/// <summary>
	/// Draws a text, with the field name and it's value as an int
	/// </summary>
	/// <returns>The text object.</returns>
	protected GUIText DrawText(string _fieldName, int _fieldValue, Vector2 _position)
	{
		//Draws the title for the page
		GUIText guiText = new GameObject("GUI " + _fieldName).AddComponent<GUIText>();
		guiText.anchor = TextAnchor.MiddleCenter;
		// The text helpers read guiStyle, so InitGUIStyle must run before any of them.
		guiText.font = guiStyle.font;
		guiText.text = _fieldName + " " + _fieldValue.ToString();
		guiText.material.color = Color.white;
		guiText.pixelOffset = _position;
		return guiText;
	}

	/// <summary>
	/// Draws a text, with the field name and it's value as an string
	/// </summary>
	/// <returns>The text object.</returns>
	protected GUIText DrawText(string _fieldName, string _fieldValue, Vector2 _position, TextAnchor _textAnchor = TextAnchor.MiddleCenter)
	{
		//Draws the title for the page
		GUIText guiText = new GameObject("GUI " + _fieldName).AddComponent<GUIText>();
		guiText.anchor = _textAnchor;
		guiText.font = guiStyle.font;
		guiText.text = _fieldName + " " + _fieldValue;
		guiText.material.color = Color.white;
		guiText.pixelOffset = _position;
		return guiText;
	}

	/// <summary>
	/// Draws only one text for the page, and it is used by all the pages
	/// </summary>
	protected void DrawPageTitle(string _heading)
	{	
		GUIText title = new GameObject("GUI " + _heading).AddComponent<GUIText>();
		title.anchor = TextAnchor.MiddleCenter;
		title.font = guiStyle.font;
		// The page title is drawn 15 points larger than the size chosen by SelectFont, for example
		// 65 on a 1000-pixel-high screen.
		title.fontSize = titleFontSize+15;
		title.text = _heading;
		title.material.color = Color.white;
        // The title sits at 87.5% of the screen height plus a fixed 30 pixels, so on a 1024-pixel
        // screen it is at y 926.
        title.pixelOffset = new Vector2((Screen.width * 0.5f), (Screen.height * 0.875f) + 30);  //original
	}

    protected void DrawPageTitle(string _heading, TextAnchor _textAlignment, int _fontSize, Color _color, Vector2 _pixelOffset)
    {
        GUIText title = new GameObject("GUI " + _heading).AddComponent<GUIText>();
        title.anchor = _textAlignment;
        title.font = guiStyle.font;
        title.fontSize = _fontSize;
        title.text = _heading;
        title.material.color = _color;
        title.pixelOffset = _pixelOffset;
    }

	/// <summary>
	/// Called when the back button is pressed
	/// </summary>
	/// <returns>The back button.</returns>
	protected bool OnBackButtonPress()
	{

		// GUI.Button only works inside OnGUI, so this must be called from there each frame.
		if(GUI.Button(backButtonRect, "", backGuiStyle))
		{
			return true;
		}
		return false;
	}

    protected bool OnButtonPress()
    {
        return false;
    }

	/// <summary>
	/// Draws the work in progress.
	/// </summary>
	protected void DrawWIP()
	{
		DrawPageTitle("Work in progress", TextAnchor.MiddleCenter, titleFontSize, Color.white, new Vector2(Screen.width * 0.5f, Screen.height * 0.3f));
	}

	/// <summary>
	/// Give the Rect in aspect ratio based on the screen width.
	/// </summary>
	/// <returns>The rect.</returns>
	/// <param name="drawRect">Draw rect.</param>
	protected Rect AspectRect(Rect drawRect)
	{
		//a function that decides aspect ratio of rect based on screen resolution
		return new Rect(drawRect.x / MAX_WIDTH * TARGET_WIDTH, drawRect.y / MAX_HEIGHT * TARGET_HEIGHT, drawRect.width / MAX_WIDTH * TARGET_WIDTH, drawRect.width / MAX_WIDTH * TARGET_WIDTH);
	}
    
    //Fixed for Store Page
    protected Rect AspectRectRectangle(Rect drawRect)
    {
        //a function that decides aspect ratio of rect based on screen resolution
        return new Rect(drawRect.x / MAX_WIDTH * TARGET_WIDTH, drawRect.y / MAX_HEIGHT * TARGET_HEIGHT, drawRect.width / MAX_WIDTH * TARGET_WIDTH, drawRect.height / MAX_HEIGHT * TARGET_HEIGHT);
    }

	/// <summary>
	/// Each axis scales on its own, so on screens whose aspect differs from 3:4 the result is
	/// stretched rather than uniform.
	/// </summary>
	protected Vector2 GetVector2InRatio(Vector2 vector2)
	{
		//a function that decides aspect ratio of vector2 based on screen resolution
		return new Vector2(vector2.x / MAX_WIDTH * TARGET_WIDTH, vector2.y / MAX_HEIGHT * TARGET_HEIGHT);
	}

	protected float GetXInRatio(float value)
	{
		// Example: 384 on a 1536-pixel-wide screen becomes 768.
		return value / MAX_WIDTH * TARGET_WIDTH;
	}

	protected float GetYInRatio(float value)
	{
		return value / MAX_HEIGHT * TARGET_HEIGHT;
	}
}
