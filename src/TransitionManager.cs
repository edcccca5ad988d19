using UnityEngine;

/// <summary>
/// Kept across scenes: loads scenes for the pages, draws their popup and the quit dialog that the
/// phone's back key opens, and scales rects from the 800 x 1280 design of the run's GUI.
/// </summary>
public class TransitionManager : MonoBehaviour
{
	public static TransitionManager Instance;

	public bool isSkipPressed;
	public bool fadingIn;
	public bool fadingOut;
	public bool showQuitDialog;
	public bool isPause;
	public bool bShowPopup;
	public string textLable = string.Empty;

	private Vector2 baseResolution = new Vector2(800, 1280);

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			showQuitDialog = true;
		}
	}

	void OnGUI()
	{
		if(!showQuitDialog)
			return;

		GUI.Label(AspectRectRectangle(new Rect(150, 400, 500, 200)), UTFToString.TEXT_AREYOUSUREYOUWANTTOQUIT);
		if(GUI.Button(AspectRectRectangle(new Rect(150, 650, 200, 90)), UTFToString.TEXT_YES))
		{
			Application.Quit();
		}
		else if(GUI.Button(AspectRectRectangle(new Rect(450, 650, 200, 90)), UTFToString.TEXT_NO))
		{
			showQuitDialog = false;
		}
		// The dialog is modal: it takes a tap anywhere else, so the page under it takes none.
		GUI.Button(new Rect(0, 0, Screen.width, Screen.height), string.Empty, GUIStyle.none);
	}

	public void LoadScene(string scene, bool showLoading)
	{
		Application.LoadLevel(scene);
	}

	/// <summary>
	/// Pages call this from OnGUI while bShowPopup is set; OK closes the popup.
	/// </summary>
	public void OnPopUp()
	{
		GUI.Label(AspectRectRectangle(new Rect(150, 400, 500, 200)), textLable);
		if(GUI.Button(AspectRectRectangle(new Rect(300, 650, 200, 90)), UTFToString.TEXT_OK))
		{
			bShowPopup = false;
		}
	}

	public Rect AspectRect(Rect drawRect)
	{
		return new Rect(drawRect.x / baseResolution.x * Screen.width, drawRect.y / baseResolution.y * Screen.height, drawRect.width / baseResolution.x * Screen.width, drawRect.width / baseResolution.x * Screen.width);
	}

	public Rect AspectRectRectangle(Rect drawRect)
	{
		return new Rect(drawRect.x / baseResolution.x * Screen.width, drawRect.y / baseResolution.y * Screen.height, drawRect.width / baseResolution.x * Screen.width, drawRect.height / baseResolution.y * Screen.height);
	}
}
