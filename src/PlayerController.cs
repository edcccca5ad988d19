/*
 * Moves the runner along lane waypoint arrays taken from RoadSpawnner, turns swipe and tilt input
 * into turns, jumps, slides and sideways drift, and reacts to trigger colliders for road spawning,
 * pickups, obstacles, world changes and deaths. Each Update reads input once the camera has
 * switched, adds score, moves the player along the current segment or turn line, advances the jump
 * arc or slide timer, then raises speed on a timer. A fatal hit zeroes speed and starts a
 * coroutine that either opens the paid revive prompt (static isSaveMeActive plus a time scale of
 * 0) or goes straight to game over. OnGUI then draws that prompt or the pause menu. Start must
 * find the spawner before Init runs, because Init copies the spawner's paths, and run counts live
 * in the shared PlayerInfo instance.
 */
using UnityEngine;
using System.Collections;

public class PlayerController : MonoBehaviour
{
	// GameObjects from the scene
	private const float timeGapBetweenJumpsAndSlides = 0.2f;
	public GameObject	alphaImage;
	public GameObject	shieldEffect;
	public GameObject	magnetEffect;
	public GameObject	SpeedEffect;

	/// <summary>
	/// Set by the BrokenRoadWall trigger; while true, Update eases currentY toward -3 and the
	/// TiltEvent handler ignores input.
	/// </summary>
	public bool	isPlayerFalling;
	

	public AudioClip sfxFall;
	public AudioClip sfxMonsterLaugh;
	public AudioClip sfxSlide;
	public AudioClip sfxPower;
	public AudioClip sfxJump;
	public AudioClip sfxFootsteps;
	public AudioClip sfxCollide;
	public AudioClip sfxButtonClick;

	/// <summary>
	/// Handle returned by PlaySoundRepeat, kept so a tunnel exit can stop the looping footsteps; it
	/// is nulled after stopping so the sound is not stopped twice.
	/// </summary>
	GameObject footstepsSFX;

	// Animation Components
	public Animator		Animator;
	// Instance of roadspawner
	public RoadSpawnner RoadSpawnner;
	
	// Road waypoints
	public Transform[] waypoint;
	public Transform[] waypointLeft;
	public Transform[] waypointRight;
	/// <summary>
	/// The current segment runs from index nextWaypointIndex-2 to nextWaypointIndex-1, so the value
	/// 2 means the segment from point 0 to point 1.
	/// </summary>
	private int nextWaypointIndex;
	
	// Road turn
	public bool	isTurnInProgress;
	/// <summary>
	/// Position where the current turn began; during a turn the player moves in a straight line
	/// from here toward the new path's start.
	/// </summary>
	private Vector3	turnStartPosition;
	/// <summary>
	/// Distance travelled along the current segment, or along the turn line while turning; any
	/// leftover carries into the next segment.
	/// </summary>
	private float 	currentDistanceCovered;
	/// <summary>
	/// Length of the straight line from turnStartPosition to the new path's lane start, worked out
	/// in OnTurn.
	/// </summary>
	private float 	distCompleteTurn;
	/// <summary>
	/// Unit travel direction, used both to place the player and to work out the yaw in Move.
	/// </summary>
	private Vector3	currentDirection;
	
	/// <summary>
	/// Records a swipe made before the turn trigger was reached; entering the trigger honours it
	/// only within 0.7 s of timeLastSwipe, and leaving any turn trigger clears it.
	/// </summary>
	private bool	turnLeftAtNextCollider;
	private bool	turnRightAtNextCollider;
	/// <summary>
	/// True only while inside a LeftTurn or TJunction trigger; OnTurn and OnTriggerExit clear it.
	/// </summary>
	public bool	canTurnLeftNow;
	public bool	canTurnRightNow;
	private float	timeLastSwipe;

	// Movement speed
	public float speed;
	public float lastSpeed;
	/// <summary>
	/// Seconds between speed steps in IncrementSpeed.
	/// </summary>
	public float speedIncrementInterval = 20f;

	/// <summary>
	/// After a slip, straight-path distance per frame is multiplied by slowDownFactor until
	/// slowDownTime seconds have passed since timeSlowedDown.
	/// </summary>
	private bool	hasSlowedDown;
	private float	timeSlowedDown;

	// Collider sizes
	private float	colliderHeightSlide;
	private float	colliderHeightDefault;
	private float	colliderYSlide;
	private float	colliderYDefault;

	// Jump and slide
	public bool		isJumpInProgress;
	private bool	isSlideInProgress;
	/// <summary>
	/// JumpVelocity and JumpGravity are overwritten at each jump from JumpHeight, JumpDistance and
	/// jumpSpeed, so values set in the inspector for these two do not last.
	/// </summary>
	public float	JumpVelocity;
	public float	JumpHeight;
	public float	JumpGravity;
	public float	JumpDistance;
	public float	jumpSpeed;
	private float	timeJumpStarted;
	private float	timeSlideStart;
	/// <summary>
	/// Seconds a slide lasts; Update ends it once Time.time reaches timeSlideStart plus this value.
	/// </summary>
	public float	slideDuration;
	/// <summary>
	/// Vertical offset copied into every position Move writes; the jump arc sets it, and so does
	/// the easing toward -3 while falling.
	/// </summary>
	private float	currentY;
	private float	lastJumpTime;
	private float	lastSlideTime;

	public InputManager inputManager;

	// Power up states
	public bool		isMagnetPowerActivated;
	public bool		is2XPowerActivated;
	public bool		isShieldActivated;
	/// <summary>
	/// When set, turn triggers take the turn at once with no input, and a TJunction picks a side at
	/// random.
	/// </summary>
	public bool		canAutoTurn;
	private PowerupManager powerupManager;
	public PowerupManager PowerupManagerPrefab;

	// UI
	private GUIText	lollyCountUI;
	private GUIText	scoreUI;
	private int		score;
	private GUIText	fpsUI;
	private float	fps;
	private GUIText	debugUI;
	private Font	font;
	/// <summary>
	/// Indexed by screen-height band in Start; index 4 is the largest band.
	/// </summary>
	public Font[]	FontSize;

	private CapsuleCollider capsuleCollider;
	public GameObject	CandyPrefab;
	private GameObject	CandyGameObject;
	public bool			isPause;
	public CameraController cameraController;
	public Monster		monster;
	/// <summary>
	/// Set by every fatal hit; all move and tilt handlers return at once while it is true, and
	/// OnSaveMe clears it.
	/// </summary>
	private bool		isAboutToDie;
	public bool			canChangeCameraFOV;
	public GameObject	cameraTarget;
	private GUIText		pauseUI;
	private GUIText		ResumeUI;
	private GUIText		RestartUI;
	private GUIText		MenuUI;
	private GameObject	mainCamera;
	private iTweenEvent	itween;
	public GameObject[]	slideEffectList;
	private GameObject	slideEffect;
	private GameObject	menuSoundManager;
	public Texture2D	pauseTexture;
	public Texture2D	candyTexture;
	/// <summary>
	/// While true, Update skips Move so the player stays in place, for example while the monster
	/// lift animation plays.
	/// </summary>
	public bool			bPauseMove;
	public GameObject	frontCamera;

	// Save me
	public int			saveMeCountInThisSession;
	/// <summary>
	/// Makes OnGUI price the prompt and bank the run's lollies only once per prompt; OnSaveMe
	/// resets it.
	/// </summary>
	private bool		isSaveMeCalculated;
	public int			saveMeCost;
	public Texture2D[]	saveMeButtons;
	public Texture2D	panelBG;
	public Vector2		buttonSize;
	/// <summary>
	/// True for one second after each turn starts, through StartDelayForTurn.
	/// </summary>
	public bool			bHasTurnDelayActive;

	/// <summary>
	/// Static, so every instance shares it, and Start resets it. While true, score and speed
	/// increases stop, the pause button is hidden and OnGUI draws the revive panel.
	/// </summary>
	public static bool isSaveMeActive = false;

	// Current speed factor of the player
	public Constants.Speed speedFactor = Constants.Speed.SLOW;

	// Lateral movement
	private float	distanceFromLeft;

	// Speed variations and related variables
	private float	distanceFromLeftOffset;
	/// <summary>
	/// Reference offset for the centre of the road; the camera offset is distanceFromLeft minus
	/// this value.
	/// </summary>
	private float	startDistanceFromLeft = 3f;
	[SerializeField]
	private float 	speedIncrementFactor = 3f;
	/// <summary>
	/// Slerp rate for facing. Entering a turn trigger raises it to turnSpeedOnRightAngle, but Move
	/// sets it back to 5 at the end of each call, so the higher rate lasts one frame.
	/// </summary>
	private int		turnSpeed = 5;
	public int		turnSpeedOnRightAngle = 50;
	public float	slowDownTime = 2f;
	public float	slowDownFactor = 0.2f;
	public float	tiltFactor = 0.4f;

	// Power up type
	public Constants.PowerUps powerupType = Constants.PowerUps.NONE;
	public float saveMeTime = 5f;
	/// <summary>
	/// With the base of 500 the prompts cost 500, 1000, then 2000.
	/// </summary>
	public int		saveMeBaseCost = 500;	//cost to save me, will be calculated as baseCost * (2 ^ (saveMeCountInThisSession))
	private string	saveMeText = string.Empty;

	// Tilt
	private Vector3	tiltOffset = Vector3.zero;
	/// <summary>
	/// Minimum seconds between score text refreshes, not a frame time.
	/// </summary>
	private float	deltaTime = 0.05f;
	public float	tiltLerpTime = 3f;
	public float	tileThreashold = 0.15f;
	public float	tileFactor = 0.45f;
	/// <summary>
	/// tiltMin and tiltMax clamp distanceFromLeft in the TiltEvent handler.
	/// </summary>
	public float	tiltMin = 0.5f;
	public float	tiltMax = 5.5f;
	
	private Vector3 positionOffsetOnTilt = Vector3.zero;

	/// <summary>
	/// Left and Start share the value 0, so they compare equal.
	/// </summary>
	enum TurnDirection
	{
		Left = 0,
		Start = 0,
		Right = 1,
		End = 2
		
	}
	
	/// <summary>
	/// Destroys the menu's sound manager object found by tag and hides every effect object before
	/// Start runs.
	/// </summary>
	private void Awake()
	{
		menuSoundManager = GameObject.FindWithTag("MenuSoundManager");
		if (menuSoundManager)
			Destroy(menuSoundManager);
		if (shieldEffect)		shieldEffect.SetActive(false);
		if (magnetEffect)		magnetEffect.SetActive(false);
		if (SpeedEffect)		SpeedEffect.SetActive(false);
		if (alphaImage)		alphaImage.SetActive(false);
	}
	
	void Start () 
	{
		// Both run counters start at zero; the revive and game-over paths move lolliesCount into
		// existingCandies.
		PlayerInfo.SharedInstance().existingCandies = 0;
		PlayerInfo.SharedInstance().lolliesCount = 0;
		
		canTurnLeftNow = false;
		canTurnRightNow = false;
		if(slideEffectList.Length>0)
		    slideEffect = slideEffectList[(int)RoadSpawnner.WM.CurrentWorldType];
		
		if (FontSize.Length > 0)
		{
			// Heights of 400 or less pick no font, and the labels keep the default. FontSize needs
			// five entries to cover every band.
			if(Screen.height > 400 && Screen.height < 700)
			{
				font = FontSize[0];
			}
			else if(Screen.height >= 700 && Screen.height < 900)
			{
				font = FontSize[1];
			}
			else if(Screen.height >= 900 && Screen.height <=1300)
			{
				font = FontSize[2];
			}
			else if(Screen.height > 1300 && Screen.height <=1920)
			{
				font = FontSize[3];
			}
			else if(Screen.height > 1920)
			{
				font = FontSize[4];
			}
		}

		// Replaces any inspector reference with the object tagged RoadSpawner; Init must come
		// after this because it reads the spawner's paths.
		GameObject spawnner = GameObject.FindWithTag("RoadSpawner");
		RoadSpawnner = spawnner.GetComponent<RoadSpawnner>();
				
		isJumpInProgress = false;
		distanceFromLeft = startDistanceFromLeft;

		// Starting run speed, also restored on revive.
		speed = 28f;

		// Set all the parameters
		Init();

		// Because the check compares against Time.time, a scene loaded after more than
		// speedIncrementInterval seconds of play gets its first speed step on the first eligible
		// frame.
		timeOnLastSpeedIncrement = 0;
		// initialize lolly count UI
		lollyCountUI = new GameObject("GUI CandiesCount").AddComponent<GUIText>();
		lollyCountUI.anchor		= TextAnchor.MiddleRight;
		lollyCountUI.text		= " 0";
		if (font)
			lollyCountUI.font = font;
		lollyCountUI.material.color = Color.white;
		// Places the right-anchored lolly count at 98% of the screen width and 85% of the height.
		lollyCountUI.pixelOffset = new Vector2(Screen.width * 0.98f, Screen.height * 0.85f);

		// initialize score UI
		scoreUI					= new GameObject("GUI Score").AddComponent<GUIText>();
		scoreUI.anchor			= TextAnchor.MiddleLeft;
		scoreUI.text			= "0";
		if (font)
			scoreUI.font = font;
		scoreUI.material.color	= Color.white;
		scoreUI.pixelOffset		= new Vector2(Screen.width * 0.03f, Screen.height * 0.85f);

		capsuleCollider = gameObject.GetComponent<CapsuleCollider>();

		transform.position = new Vector3(0, 0, -5f);

		distanceFromLeftOffset = distanceFromLeft - 0.3f;

		PlayerInfo.SharedInstance().score = 0;
		PlayerInfo.SharedInstance().lolliesCount = 0;

		isPlayerFalling = false;
		
		magnetEffect.SetActive(false);
		if (monster)
			monster.SetActive(true);
		
		bPauseMove = false;

		isSaveMeActive = false;
		saveMeCountInThisSession = 0;
		SetGUIStyle();
		
		TransitionManager.Instance.isPause = false;
    	TransitionManager.Instance.showQuitDialog = false;
		// Frees assets that nothing in the loaded scene still references.
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// Points the player back at the spawner's current path and its lanes, starts again at the
	/// first segment, clears every animator state flag and restores the turn and slow-down tuning.
	/// </summary>
	public void Init()
	{	
		waypoint			= RoadSpawnner.Path;
		waypointLeft		= RoadSpawnner.PathLeftLane;
		waypointRight		= RoadSpawnner.PathRightLane;
		currentDistanceCovered	= 0f;

		nextWaypointIndex 	= 2;
	
		Animator			= gameObject.GetComponent<Animator>();
		Animator.SetBool("IsJumpInProgress", false);
		Animator.SetBool("IsSlideInProgress", false);
		Animator.SetBool("IsNormalSlideInProgress", false);
		Animator.SetBool("IsFalling", false);
	
		hasSlowedDown	    = false;
		timeSlowedDown	    = 0f;
		turnSpeed		    = 5;
		turnSpeedOnRightAngle = 50;
		
		lastJumpTime	    = 0f;
		lastSlideTime	    = 0f;
		
		slowDownTime	    = 2f;
		slowDownFactor	    = 0.2f;
		
		isMagnetPowerActivated = false;
		is2XPowerActivated = false;
		
		TransitionManager.Instance.isPause = false;
		
		isAboutToDie 	    = 	false;
		canChangeCameraFOV  = 	false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// While paused, nothing in the frame runs: no movement, no score and no jump.
		if(TransitionManager.Instance.isPause) return;
		
		// Input is read only after the SwitchCamera trigger sets switchCamera; before that the
		// player runs with no control.
		if(cameraController.switchCamera)
		{
			if(TransitionManager.Instance)
			{
				if(!TransitionManager.Instance.showQuitDialog)
				{
					inputManager.ProcessMouseInput();
					inputManager.ProcessTouchInput();
					inputManager.ProcessTiltInput();
				}
			}
			else
			{
				inputManager.ProcessMouseInput();
				inputManager.ProcessTouchInput();
				inputManager.ProcessTiltInput();
			}
		}
		
		if(!isSaveMeActive)
		{
			// Score rises by the multiplier every frame, so it depends on frame rate: a multiplier
			// of 1 at 60 fps gives 60 points a second.
			PlayerInfo.SharedInstance().score += PlayerInfo.SharedInstance().multiplier;

			// The label is refreshed at most every 0.05 s.
			if(Time.time - lastUpdateTime > deltaTime)
			{
				scoreUI.text = PlayerInfo.SharedInstance().score.ToString();
				lastUpdateTime = Time.time;
			}
		}
		
		cameraController.playerHeight = 0f;
		// For example, distanceFromLeft 4 against the centre 3 puts the camera 1 unit along the
		// player's right.
		cameraController.offsetFromCenter = (distanceFromLeft - startDistanceFromLeft) * transform.right;
		
		if(isPlayerFalling)
		{
			// Eases toward -3 at rate 2·dt; from 0 with dt 0.02 the first step gives -0.12.
			currentY = Mathf.Lerp(currentY, -3f, 2f * Time.deltaTime);
		}

		if(!bPauseMove)
			Move();
	
		// This is my assumption: If the jump is in progress I don't want the player to slide and vice versa. The game will not give me the flexibility to jump and slide together
		if (isJumpInProgress)
		{
			if( !isSpawnCandy )
			{
				isSpawnCandy = true;
			}
			
			float jumpTime	= Time.time - timeJumpStarted;
			// Arc y = v·t − ½·g·t². Jump sets v = h/a and g = h/a², with a half the total time, so
			// y returns to 0 at t = 2a and peaks at h/2 when t = a.
			currentY 	= JumpVelocity * jumpTime - 0.5f * JumpGravity * jumpTime * jumpTime;

			// The jumpTime > 0 check keeps the jump from ending on the frame it starts, where t is
			// 0 and y is 0.
			if(currentY <= 0 && jumpTime > 0)
			{
				currentY = 0;
				OnJumpEnds();
			}
		}
		else if (isSlideInProgress && Time.time >= (timeSlideStart + slideDuration))
		{
			OnSlideEnds();
		}
		
		// Runs after movement, so a speed step first applies on the next frame.
		IncrementSpeed();

	}

	/// <summary>
	/// Freezes time and mutes global volume; the Resume, Restart or Menu buttons in OnGUI undo
	/// this.
	/// </summary>
	void PauseMenuWithTouch()
	{
		if(TransitionManager.Instance.showQuitDialog)
		return;
		
		if(!TransitionManager.Instance.isPause)
		{
			AudioManager.GetInstance().PlaySoundOnce(sfxButtonClick);
			Time.timeScale = 0f;
    	    TransitionManager.Instance.isPause = true;
			AudioManager.Instance.SetGlobalVolume(0f);
		}
	}

	void OnGUI()
	{
		// The candy icon is drawn every GUI pass, in every state.
		GUI.DrawTexture(TransitionManager.Instance.AspectRect(new Rect(530,160,50,50)),candyTexture);
		
		if(isSaveMeActive)
		{
			if(!isSaveMeCalculated)
			{
				// Cost doubles with each prompt: count 0 gives 500, 1 gives 1000, 2 gives 2000.
				// The count then rises, so a death after the third prompt skips the panel.
				saveMeCost = saveMeBaseCost * (int)(Mathf.Pow(2f, saveMeCountInThisSession));
				saveMeCountInThisSession++;
				
				// Banks the run's lollies and zeroes the run count, so a later prompt or
				// OnGameover adds nothing twice.
				PlayerInfo.SharedInstance().existingCandies += PlayerInfo.SharedInstance().lolliesCount;

				PlayerInfo.SharedInstance().UpdateTotalLolly(PlayerInfo.SharedInstance().lolliesCount);
				PlayerInfo.SharedInstance().lolliesCount = 0;
				
				isSaveMeCalculated = true;

				saveMeText = UTFToString.TEXT_RESPAWN_PART1 + saveMeCost.ToString() + UTFToString.TEXT_RESPAWN_PART2;
			}

			GUI.Label(TransitionManager.Instance.AspectRectRectangle(new Rect(115,310,550,300)), saveMeText ,saveMeGUIStylePanel);
			if(GUI.Button(TransitionManager.Instance.AspectRectRectangle(new Rect(150,530,150,90)), UTFToString.TEXT_YES, saveMeGUIStyle))
			{
				OnSaveMe();
			}
			else if(GUI.Button(TransitionManager.Instance.AspectRectRectangle(new Rect(460,530,150,90)), UTFToString.TEXT_NO, saveMeGUIStyle))
			{
				OnGameover();
			}
		}
		
		if(TransitionManager.Instance.isPause)
		{
			
			// GUI.Button returns true only on the GUI pass that handles the click, so each branch
			// runs once per press.
			if(GUI.Button( TransitionManager.Instance.AspectRectRectangle(new Rect( 300, 450, 200,70) ), UTFToString.TEXT_RESUME, saveMeGUIStyle))
    		{
				alphaImage.SetActive(false);
	      		AudioManager.GetInstance().PlaySoundOnce(sfxButtonClick);
				// The time scale is global and stays set into the loaded scene, so each branch
				// restores it to 1.
				Time.timeScale = 1f;
    	  		TransitionManager.Instance.isPause = false;
				AudioManager.Instance.SetGlobalVolume(1f);
    		}
    		else if (GUI.Button(TransitionManager.Instance.AspectRectRectangle(new Rect( 300, 600, 200,70) ), UTFToString.TEXT_RESTART, saveMeGUIStyle))
    		{
				alphaImage.SetActive(false);
	      	  	AudioManager.GetInstance().PlaySoundOnce(sfxButtonClick);
      	      	TransitionManager.Instance.isPause = false;
				AudioManager.Instance.SetGlobalVolume(1f);
				Application.LoadLevel("Game");
				Time.timeScale = 1f;
	      	}
    	    else if (GUI.Button(TransitionManager.Instance.AspectRectRectangle(new Rect( 300, 750, 200,70) ), UTFToString.TEXT_MENU, saveMeGUIStyle))
			{
				alphaImage.SetActive(false);
	      	    AudioManager.GetInstance().PlaySoundOnce(sfxButtonClick);
				TransitionManager.Instance.isPause = false;
				AudioManager.Instance.SetGlobalVolume(1f);
  	      		if(TransitionManager.Instance)
            		TransitionManager.Instance.LoadScene("MainMenu", true);
				else
					Application.LoadLevel("MainMenu");
				Time.timeScale = 1f;
			}
			
		}
		else if(!isSaveMeActive)
		{
			// Without a TransitionManager the pause button uses raw screen coordinates instead of
			// aspect-scaled ones.
			if(TransitionManager.Instance)
			{
				if(GUI.Button(TransitionManager.Instance.AspectRect(new Rect(620, 1175, 75, 75)), pauseTexture, GUIStyle.none))
				{
	          		PauseMenuWithTouch();
				}
			}
			else
			{
				if(GUI.Button(new Rect(620, 1175, 75, 75), pauseTexture, GUIStyle.none))
        		{
	          		PauseMenuWithTouch();
        		}
			}
		}
	
	}
	
	/// <summary>
	/// Creates one CandyPrefab instance at the player's position, as a child of CandyGameObject;
	/// the 0.8 s wait ends the coroutine.
	/// </summary>
	IEnumerator TimeGap()
	{
		GameObject can = Instantiate(CandyPrefab, transform.position, Quaternion.identity) as GameObject;
	    can.transform.parent = CandyGameObject.transform;
		yield return new WaitForSeconds(.8f);
	}


	private void Jump()
	{
		// Jumps need no jump or slide in progress and 0.2 s since the last landing. JumpOnHelper
		// has no such checks.
		if(isJumpInProgress || isSlideInProgress || Time.time - lastJumpTime < timeGapBetweenJumpsAndSlides) return;
		
		AudioManager.GetInstance().PlaySoundOnce(sfxJump);

		// For example, JumpDistance 10 and jumpSpeed 10 give a total time of 1 s and an apex time
		// of 0.5; with JumpHeight 2 this sets velocity 4 and gravity 8, and the arc peaks at 1.
		float totalTime			= JumpDistance / jumpSpeed;
		float timeToApex		= totalTime / 2;

		JumpVelocity			= JumpHeight / timeToApex;
		JumpGravity				= JumpVelocity / timeToApex;
		
		Animator.SetBool("IsSlideInProgress", false);
		Animator.SetBool("IsNormalSlideInProgress", false);
		Animator.SetBool("IsJumpInProgress", true);
		isJumpInProgress			= true;

		timeJumpStarted			= Time.time;

		OnJump();
	}

	/// <summary>
	/// Starts a jump with the same arc maths and animator flags as Jump.
	/// </summary>
	void JumpOnHelper()
	{
		var totalTime			= JumpDistance / jumpSpeed;
		var timeToApex			= totalTime / 2;

		JumpVelocity			= JumpHeight / timeToApex;
		JumpGravity				= JumpVelocity / timeToApex;
		
		Animator.SetBool("IsSlideInProgress", false);
		Animator.SetBool("IsNormalSlideInProgress", false);
		Animator.SetBool("IsJumpInProgress", true);
		isJumpInProgress		= true;

		timeJumpStarted			= Time.time;

		OnJump();
	}

	private void OnJump()
	{
	}

	private void OnJumpEnds()
	{
		isSpawnCandy = false;
		isJumpInProgress			= false;
		
		Animator.SetBool("IsSlideInProgress", false);
		Animator.SetBool("IsNormalSlideInProgress", false);
		Animator.SetBool("IsJumpInProgress", false);
		
		// This landing time gates the next jump in Jump.
		lastJumpTime = Time.time;
	}

	private void Slide()
	{
		// Slides need no slide or jump in progress and 0.2 s since the last slide ended.
		if(isSlideInProgress || isJumpInProgress || Time.time - lastSlideTime < timeGapBetweenJumpsAndSlides)	return;
		
		if(slideEffect)
			slideEffect.SetActive(true);
		
		AudioManager.GetInstance().PlaySoundOnce(sfxSlide);
		
		Animator.SetBool("IsJumpInProgress", false);
		
		Animator.SetBool("IsSlideInProgress", true);
		isSlideInProgress		= true;
		
		SetColliderForSlide(true);

		// Halves the capsule for the slide; OnSlideEnds doubles it back, so each halving must be
		// matched by exactly one doubling.
		if(capsuleCollider)
			capsuleCollider.height *=0.5f;


		timeSlideStart			= Time.time;

		OnSlide();
	}

	private void OnSlide()
	{
	}
	
	private void OnSlideEnds()
	{
		if(slideEffect)
			slideEffect.SetActive(false);
	
		isSlideInProgress			= false;

		SetColliderForSlide(false);

		
		Animator.SetBool("IsSlideInProgress", false);
		Animator.SetBool("IsNormalSlideInProgress", false);
		Animator.SetBool("IsJumpInProgress", false);

		if(capsuleCollider)
			capsuleCollider.height *=2;
		
		lastSlideTime = Time.time;
	}

	void SetColliderForSlide(bool isSliding)
	{
	}

	/// <summary>
	/// Inside a turn trigger this turns at once; otherwise the swipe is stored, so a trigger
	/// entered within 0.7 s takes the turn.
	/// </summary>
	private void TurnLeft()
	{
		if( canTurnLeftNow )
		{
			turnStartPosition	= transform.position;
			
			GetLeftPath();
			OnTurn();
		}
		else
		{
			turnLeftAtNextCollider = true;
			timeLastSwipe = Time.time;
		}
	}

	/// <summary>
	/// Turns left without checking for a turn trigger; used for auto-turn and on revive.
	/// </summary>
	private void AutoTurnLeft()
	{
		turnStartPosition	= transform.position;
		GetLeftPath();
		OnTurn();
	}

	private void TurnRight()
	{
		if( canTurnRightNow )
		{
			turnStartPosition = transform.position;

			GetRightPath();
			OnTurn();
		}
		else
		{
			turnRightAtNextCollider = true;
			timeLastSwipe = Time.time;
		}
	}

	private void AutoTurnRight()
	{
		turnStartPosition	= transform.position;
		GetRightPath();
		OnTurn();
	}

	/// <summary>
	/// Starts a straight move from the current position to the new path's first lane point at the
	/// same sideways offset. GetLeftPath or GetRightPath must already have replaced the waypoint
	/// arrays.
	/// </summary>
	private void OnTurn() 
	{
		isTurnInProgress			= true;
		canTurnLeftNow = false;
		canTurnRightNow = false;
		currentDistanceCovered			= 0f;
		
		Vector3 deltaPosition 			= waypointRight[0].position - waypointLeft[0].position;
		// For example, with left[0] at (0,0,0), right[0] at (6,0,0) and offset 3, the target is
		// (3,0,0).
		Vector3 newStartPosition		= waypointLeft[0].position + deltaPosition.normalized*distanceFromLeft;
		
		distCompleteTurn				= (newStartPosition - turnStartPosition).magnitude;
		currentDirection				= (newStartPosition - turnStartPosition).normalized;

		nextWaypointIndex			= 2;
		
		StartCoroutine(StartDelayForTurn());
	}
	
	IEnumerator StartDelayForTurn()
	{
		bHasTurnDelayActive = true;
		yield return new WaitForSeconds(1f);
		bHasTurnDelayActive = false;
	}
	

	/// <summary>
	/// Places the player on either the turn line or the current lane segment, then turns its facing
	/// toward currentDirection.
	/// </summary>
	private void Move()
	{
		if(isTurnInProgress)
		{
			// Turn distance is not reduced by a slowdown.
			currentDistanceCovered += speed * Time.deltaTime;

			if(currentDistanceCovered >= distCompleteTurn)
			{
				// Leftover distance past the turn end is carried into the first segment of the new
				// path.
				currentDistanceCovered -= distCompleteTurn;
				isTurnInProgress = false;
				
				currentDirection			= (waypointLeft[nextWaypointIndex - 1].position - waypointLeft[nextWaypointIndex - 2].position).normalized;
				Vector3 deltaPosition 			= waypointRight[nextWaypointIndex - 2].position - waypointLeft[nextWaypointIndex - 2].position;
				Vector3 newStartPosition		= waypointLeft[nextWaypointIndex - 2].position + deltaPosition.normalized*distanceFromLeft;
				
				Vector3 tempPos 				= newStartPosition+ currentDistanceCovered * currentDirection;
				
				tempPos.y = currentY;
				gameObject.transform.position	= tempPos;
				
			}
			else
			{
				Vector3 tempPos 		= turnStartPosition + currentDistanceCovered * currentDirection;
				
				tempPos.y = currentY;
				gameObject.transform.position	= tempPos;
			}
		}
		else
		{
			var dist 					= speed * Time.deltaTime;
			if(hasSlowedDown) dist *= slowDownFactor;
			currentDistanceCovered		+= dist;
			// Segment length comes from the centre path, while position is built from the left and
			// right lanes.
			float mag					= (waypoint[nextWaypointIndex-1].position - waypoint[nextWaypointIndex - 2].position).magnitude;
			if(currentDistanceCovered > mag)
			{
				
				// At high speed a single frame can use up several segments; each pass takes off
				// one segment length and moves to the next.
				while(currentDistanceCovered > mag)
				{
					currentDistanceCovered	-= mag;
					// Past the last lane point the next path is fetched from the spawner and the
					// index goes back to 2, keeping the remainder. With 5 points, segments run up
					// to 3→4, and the index 5 triggers GetPath.
					if(nextWaypointIndex > (waypointLeft.Length-1))
					{	
						GetPath();
						nextWaypointIndex 	= 2;
						break;
				   }
				   nextWaypointIndex++;
				   mag					= (waypoint[nextWaypointIndex-1].position - waypoint[nextWaypointIndex - 2].position).magnitude;
				}
				
				// Position is the segment's left point, moved sideways toward the right lane by
				// distanceFromLeft, plus the distance along the segment direction.
				currentDirection		= (waypointLeft[nextWaypointIndex-1].position - waypointLeft[nextWaypointIndex - 2].position).normalized;
				Vector3 deltaPosition 	= waypointRight[nextWaypointIndex - 2].position - waypointLeft[nextWaypointIndex - 2].position;
				Vector3 newStartPosition		= waypointLeft[nextWaypointIndex - 2].position + deltaPosition.normalized*distanceFromLeft;
				
				Vector3 tempPos 		= newStartPosition + currentDistanceCovered * currentDirection;
				
				tempPos.y = currentY;
				gameObject.transform.position	= tempPos;
			}
			else
			{
				currentDirection		= (waypointLeft[nextWaypointIndex-1].position - waypointLeft[nextWaypointIndex - 2].position).normalized;
				Vector3 deltaPosition 	= waypointRight[nextWaypointIndex - 2].position - waypointLeft[nextWaypointIndex - 2].position;
				Vector3 newStartPosition		= waypointLeft[nextWaypointIndex - 2].position + deltaPosition.normalized*distanceFromLeft;
				Vector3 tempPos 		= newStartPosition + currentDistanceCovered * currentDirection;
				
				tempPos.y = currentY;
				gameObject.transform.position	= tempPos;
			}
		}
		
		// Yaw measured from +z toward +x over 0 to 360: direction (1,0,1) gives atan(1) = 45°, and
		// (−1,0,−1) gives 180 + 45 = 225°.
		float angle = 0f;
		if ( currentDirection.z == 0 )
		{
			if ( currentDirection.x > 0 )
				angle = 90f;
			else
				angle = 270f;
		}
		else if ( currentDirection.x > 0 )
		{
			if ( currentDirection.z > 0 )
				angle = Mathf.Atan ( currentDirection.x / currentDirection.z ) * 180f / 3.1415927f;
			else
				angle = 180f - Mathf.Atan ( Mathf.Abs( currentDirection.x / currentDirection.z ) ) * 180f / 3.1415927f;
		}
		else
		{
			if ( currentDirection.z > 0 )
				angle = 360f - Mathf.Atan ( Mathf.Abs( currentDirection.x / currentDirection.z ) ) * 180f / 3.1415927f;
			else
				angle = 180f + Mathf.Atan ( Mathf.Abs( currentDirection.x / currentDirection.z ) ) * 180f / 3.1415927f;
		}
		
		// The slowdown ends once slowDownTime seconds have passed since the slip; this is checked
		// on every Move.
		if(hasSlowedDown && Time.time - timeSlowedDown > slowDownTime)
		{
			hasSlowedDown = false;
		}
		
		Quaternion targetQ = Quaternion.Euler(0f, angle, 0f);
		// Turns a step of dt·turnSpeed toward the target yaw each frame.
		transform.rotation = Quaternion.Slerp(transform.rotation, targetQ, Time.deltaTime*turnSpeed);
		turnSpeed = 5;
	}
	
	
		

	//Input event handler
	public void OnMoveInput(MoveEvent e)
	{
		if (isAboutToDie)
			return;
		
	   if(Mathf.Abs(e.xDistance) > Mathf.Abs(e.yDistance))
	   {
		    if(e.xDistance >  0.3f)//swipe right
		    {
		        TurnRight();
		    }
			else if(e.xDistance < -0.3f)//Swipe left
			{
                TurnLeft();
			}
	   }
	   else if(Mathf.Abs(e.yDistance) > Mathf.Abs(e.xDistance))
	   {
            if(e.yDistance > 0.9f)//swipe up
			{
				if(!isJumpInProgress && !isSlideInProgress)
                Jump();
			}
			else if(e.yDistance < -0.9f) //swipe down				
			{
				if(!isSlideInProgress && !isJumpInProgress)
                Slide();
			}
	   }	
		
		if(Input.GetKeyDown(KeyCode.L))
	    {
				TurnLeft();
	    }
		else if (Input.GetKeyDown(KeyCode.J))
		{
				TurnRight();
		}
		else if (Input.GetKeyDown(KeyCode.I))
		{
			Jump();
		}
		else if (Input.GetKeyDown(KeyCode.K))
		{
			Slide();
		}
	}
	
	/// <summary>
	/// Exact angles choose up, left or down; any other value, such as 0 or 45, turns right.
	/// </summary>
	public void OnMoveInput(float angle)
	{
		if (isAboutToDie)
			return;
		
		if(angle == 90)//swipe up
		{
			Jump();
		}
		else if(angle == 180)//Swipe left
		{
			TurnLeft();
		}
		else if(angle == 270) //swipe down
		{
			Slide();
		}
		else //swipe right
		{
			TurnRight();
		}
	}

	public void OnTiltInput(TiltEvent e)
	{
		if (isAboutToDie)
			return;
		
		if(isPlayerFalling)
			return;
		
	    // Adds the tilt to the sideways offset and clamps it: for example 5.3 + 0.4 = 5.7 is
	    // clamped to 5.5.
	    distanceFromLeft += e.x;
		
		if(distanceFromLeft <= tiltMin)
		{
			distanceFromLeft = tiltMin;
		}

		if(distanceFromLeft >= tiltMax)
		{
			distanceFromLeft = tiltMax;
		}
	}

	/// <summary>
	/// Sets world x directly, keeping y and z.
	/// </summary>
	public void OnTiltInput(Vector3 direction)
	{
		transform.position = new Vector3(direction.x, transform.position.y, transform.position.z);
	}

	public void OnTiltInput()
	{
		if (isAboutToDie)
			return;
		
		Vector2 tilt = Vector2.zero;
		// tilt.x takes the negated acceleration.y and tilt.y takes acceleration.x; only tilt.y
		// moves the player.
		tilt.x = -Input.acceleration.y;
		tilt.y = Input.acceleration.x;		

		// Clamps the tilt vector to unit length when its magnitude is above 1.
		if (tilt.sqrMagnitude > (1f))
		{
    		tilt.Normalize();
		}

		// Readings between -0.2 and 0.2 are ignored.
		if (tilt.y > 0.2f || tilt.y < -0.2f)
		{
			positionOffsetOnTilt = transform.right * tilt.y;

			if(positionOffsetOnTilt.x > 4 || positionOffsetOnTilt.x < -4)
				return;
			
			transform.position += (positionOffsetOnTilt);
		}
	}

	/// <summary>
	/// If the total lollies cannot cover the cost, the run ends and the CandyShop scene loads.
	/// Otherwise the cost is deducted and the player revives with a 3-second shield.
	/// </summary>
	private void OnSaveMe()
	{
		Time.timeScale = 1f;
		isSaveMeActive = false;
		if(PlayerInfo.SharedInstance().totalLollies < saveMeCost)
		{
		// Banked candies are worth 100 points each: score 1200 with 7 candies gives 1900.
		int newScore = PlayerInfo.SharedInstance().score + PlayerInfo.SharedInstance().existingCandies * 100;
			isSaveMeActive = false;
			PlayerInfo.SharedInstance().UpdateGameInfoWithoutLollies(newScore);
			PlayerInfo.SharedInstance().CollectedMostCandies(PlayerInfo.SharedInstance().lolliesCount + PlayerInfo.SharedInstance().existingCandies);
			if(TransitionManager.Instance)
				TransitionManager.Instance.LoadScene("CandyShop", false);
			else
				Application.LoadLevel("CandyShop");

			
		}
		else
		{
			// If the player is inside a turn zone, the open turn is taken at once, right first. A
			// swipe still stored there is one that was not honoured.
			if(canTurnRightNow || canTurnLeftNow)
			{
				if(canTurnRightNow)
				{
					AutoTurnRight();
				}
				else if(canTurnLeftNow)
				{
					AutoTurnLeft();
				}
			}

			PlayerInfo.SharedInstance().DeductCandies(saveMeCost);
			isSaveMeCalculated = false;
			// Shield plus the RUNNER power-up make the obstacle handlers return early until
			// DisableShield clears both.
			isShieldActivated = true;
			
			isAboutToDie = false;
			isPlayerFalling = false;

			bPauseMove = false;
			monster.isMonsterActive = false;	//might not be instant.
			shieldEffect.SetActive(false);
			SpeedEffect.SetActive(false);
			magnetEffect.SetActive(false);
			isMagnetPowerActivated = false;
			
			Animator.speed = 1f;
			// Speed returns to the starting 28, so speed steps start again from the bottom.
			speed = 28f;
			Animator.SetBool("IsJumpInProgress", false);
			Animator.SetBool("IsSlideInProgress", false);
			Animator.SetBool("IsNormalSlideInProgress", false);
			Animator.SetBool("IsFalling", false);
			monster.Deactivate();
			
			// turn on shield for 3 secs after respawn.
			powerupType = Constants.PowerUps.RUNNER;
			StartCoroutine(DisableShield());
		}
	}

	/// <summary>
	/// After the delay, clears the power-up type and the shield set by OnSaveMe; the default delay
	/// is 3 s.
	/// </summary>
	IEnumerator DisableShield(float delay = 3f)
	{
		yield return new WaitForSeconds(delay);
		powerupType = Constants.PowerUps.NONE;
		isShieldActivated = false;
	}

	/// <summary>
	/// After saveMeTime seconds, ends the game if the prompt is still open.
	/// </summary>
	IEnumerator AutoGameoverOnSaveMe()
	{
		yield return new WaitForSeconds(saveMeTime);
		if(isSaveMeActive)
		{
			OnGameover();
		}
	}

	private void OnGameover()
	{
		// WaitForGameover set the time scale to 0, and it outlives the scene load.
		Time.timeScale = 1f;
		isSaveMeActive = false;
		// If OnGUI already banked the lollies, lolliesCount is 0 here and nothing is added twice.
		PlayerInfo.SharedInstance().existingCandies += PlayerInfo.SharedInstance().lolliesCount;

		PlayerInfo.SharedInstance().UpdateTotalLolly(PlayerInfo.SharedInstance().lolliesCount);
		PlayerInfo.SharedInstance().lolliesCount = 0;
		Application.LoadLevel("Gameover");
	}

	/// <summary>
	/// Dispatches on the first matching tag, so each trigger is handled by one branch only.
	/// </summary>
	public void OnTriggerEnter(Collider collider)
	{

		if(collider.CompareTag("SpawnRoad"))
		{
			// Spawn triggers ask the spawner for the next straight, left or right road piece.
			RoadSpawnner.SpawnNextRoad(RoadSpawnner.PathDirection.Straight);
		}
		else if(collider.CompareTag("SpawnRoadLeft"))
		{
			RoadSpawnner.SpawnNextRoad(RoadSpawnner.PathDirection.Left);
		}
		else if(collider.CompareTag("SpawnRoadRight"))
		{
			RoadSpawnner.SpawnNextRoad(RoadSpawnner.PathDirection.Right);
		}
		
		else if(collider.CompareTag("LeftTurn"))
		{
			if(canAutoTurn)
			{
				AutoTurnLeft();
				return;
			}
			turnSpeed = turnSpeedOnRightAngle;
			canTurnLeftNow = true;
			// A stored swipe is honoured only if it was made within the last 0.7 s.
			if(turnLeftAtNextCollider && timeLastSwipe > (Time.time - 0.7f))
			{
				TurnLeft();
			}
		}
		else if(collider.CompareTag("RightTurn"))
		{
			if(canAutoTurn)
			{
				AutoTurnRight();
				return;
			}
			turnSpeed = turnSpeedOnRightAngle;
			canTurnRightNow = true;
			if(turnRightAtNextCollider && timeLastSwipe > (Time.time - 0.7f))
			{
				TurnRight();
			}
		}
		else if(collider.CompareTag("TJunction"))
		{
			if(canAutoTurn)
			{
				// Random.Range with int arguments excludes 100, so the two sides have equal odds.
				if(Random.Range(0, 100)%2 == 0)
				{
					AutoTurnLeft();	
				}
				else
				{
					AutoTurnRight();
				}
				return;
			}
			
			turnSpeed = turnSpeedOnRightAngle;
			canTurnLeftNow = true;
			canTurnRightNow = true;
			// When both swipes are stored, left wins at a TJunction.
			if(turnLeftAtNextCollider && timeLastSwipe > (Time.time - 0.7f))
			{
				TurnLeft();
			}
			else if(turnRightAtNextCollider && timeLastSwipe > (Time.time - 0.7f))
			{
				TurnRight();
			}
		}
		else if(collider.CompareTag("DeadEnd"))
		{
			
			// A dead end is fatal even with a shield or power-up active.
			AudioManager.GetInstance().PlaySoundOnce(sfxCollide);
			monster.SetActive(false);
			monster.gameObject.animation["MonsterLiftAnim"].wrapMode = WrapMode.Once;
			monster.gameObject.animation.Play("MonsterLiftAnim");
			bPauseMove = true;
			DisplayRespawnPopupOrGameover();
			
		}
		else if (collider.CompareTag("SpawnNewWorld"))
		{
			
			// Picks the new world's slide effect, fetches its roads, then switches sky, music,
			// particles and footsteps.
			if(slideEffectList.Length>0)
				slideEffect = slideEffectList[(int)RoadSpawnner.WM.CurrentWorldType];
			
			RoadSpawnner.GetNewWorldRoads();
			RoadSpawnner.WM.ChangeForegroundSkyMaterial();
			cameraController.ChangeBGM((int)RoadSpawnner.WM.CurrentWorldType);
			cameraController.StopEnvironmentParticles();
			footstepsSFX = AudioManager.GetInstance().PlaySoundRepeat(sfxFootsteps);
		}
		else if (collider.CompareTag("OutOfTunnel"))
		{
			
			// Stops the looping footsteps started when entering the tunnel.
			if(footstepsSFX)
			{
				AudioManager.GetInstance().StopSound(footstepsSFX);
				footstepsSFX = null;
			}
			cameraController.ResumePlay();
			cameraController.SetEnvironmentParticles((int)RoadSpawnner.WM.CurrentWorldType);
			
		}
		else if (collider.CompareTag("EnterStartTunnel"))
		{
			cameraController.StopBGM();
			footstepsSFX = AudioManager.GetInstance().PlaySoundRepeat(sfxFootsteps);
		}
		else if (collider.CompareTag("OutOfStartTunnel"))
		{
			if(footstepsSFX)
			{
				AudioManager.GetInstance().StopSound(footstepsSFX);
				footstepsSFX = null;
			}
			cameraController.SetEnvironmentParticles((int)RoadSpawnner.WM.CurrentWorldType);
			cameraController.ChangeBGMAndPlay((int)RoadSpawnner.WM.CurrentWorldType);
		}
		else if(collider.CompareTag("Lolly"))
		{
			// A lolly counts 2 with the 2X power-up; the label shows run lollies plus banked
			// candies.
			PlayerInfo.SharedInstance().lolliesCount += 1;
			if(is2XPowerActivated)
			{
				PlayerInfo.SharedInstance().lolliesCount += 1;
			}
			lollyCountUI.text	= string.Empty + (PlayerInfo.SharedInstance().lolliesCount + PlayerInfo.SharedInstance().existingCandies);
			Destroy(collider.gameObject);
		}
		else if(collider.CompareTag("Obstacle"))
		{
			// Shield or RUNNER makes the player pass through obstacles.
			if(isShieldActivated || powerupType == Constants.PowerUps.RUNNER)	return;

			AudioManager.GetInstance().PlaySoundOnce(sfxCollide);
			if(collider.gameObject.GetComponent<Obstacle>())
			{
				// A slowing obstacle is fatal if the monster is already chasing; otherwise the
				// player slips, slows down and the monster is set active, so two slips close
				// together kill.
				if(collider.gameObject.GetComponent<Obstacle>().canSlowDown)
				{
					if(monster.isMonsterActive)
					{
						monster.SetActive(false);
						monster.gameObject.animation["MonsterLiftAnim"].wrapMode = WrapMode.Once;
						monster.gameObject.animation.Play("MonsterLiftAnim");
						bPauseMove = true;
						
						lastSpeed = speed;
						speed = 0f;
						isAboutToDie = true;
						
						DisplayRespawnPopupOrGameover();
						return;
					}
					
					Animator.SetBool("IsSlip", true);
					StartCoroutine(PlayOneShot(timeGapBetweenJumpsAndSlides));

					hasSlowedDown = true;
					timeSlowedDown = Time.time;
					if(collider.gameObject.GetComponent<Obstacle>().GetAnimator())
					collider.gameObject.GetComponent<Obstacle>().GetAnimator().enabled = true;
					monster.SetActive(true);
					canChangeCameraFOV = true;
				}
				else
				{
					// The && binds tighter than ||, so the player passes a slide obstacle while
					// sliding or a jump obstacle while jumping.
					if(collider.gameObject.GetComponent<Obstacle>().funciton == Constants.ObstacleFunction.SLIDE && isSlideInProgress ||
					   collider.gameObject.GetComponent<Obstacle>().funciton == Constants.ObstacleFunction.JUMP && isJumpInProgress)	return;
					Animator.StopPlayback();
					
					AudioManager.GetInstance().PlaySoundOnce(sfxCollide);
					
					monster.SetActive(false);
					monster.gameObject.animation["MonsterLiftAnim"].wrapMode = WrapMode.Once;
					monster.gameObject.animation.Play("MonsterLiftAnim");
					bPauseMove = true;
					
					lastSpeed = speed;
					speed = 0f;
					isAboutToDie = true;
					
					DisplayRespawnPopupOrGameover();
				}
			}
			else if(collider.gameObject.GetComponent<Penguins>())
			{
				if(collider.gameObject.GetComponent<Penguins>().canSlowDown)
				{
					if(monster.isMonsterActive)
					{
						monster.SetActive(false);
						monster.gameObject.animation["MonsterLiftAnim"].wrapMode = WrapMode.Once;
						monster.gameObject.animation.Play("MonsterLiftAnim");
						bPauseMove = true;
						
						lastSpeed = speed;
						speed = 0f;
						isAboutToDie = true;
						
						DisplayRespawnPopupOrGameover();
						return;
					}
					
					Animator.SetBool("IsSlip", true);
					StartCoroutine(PlayOneShot(timeGapBetweenJumpsAndSlides));

					hasSlowedDown = true;
					timeSlowedDown = Time.time;
					if(collider.gameObject.GetComponent<Penguins>().GetAnimator())
					collider.gameObject.GetComponent<Penguins>().GetAnimator().enabled = true;
					monster.SetActive(true);
					canChangeCameraFOV = true;
				}
				else
				{
					if(collider.gameObject.GetComponent<Penguins>().funciton == Constants.ObstacleFunction.SLIDE && isSlideInProgress ||
					   collider.gameObject.GetComponent<Penguins>().funciton == Constants.ObstacleFunction.JUMP && isJumpInProgress)	return;
					Animator.StopPlayback();
					
					// Penguins can choose the help animation with the fall sound instead of the
					// fall animation with the collide sound.
					if(collider.gameObject.GetComponent<Penguins>().bPlayHelpAnimation)
					{
						Animator.SetBool("isWavingForHelp", true);
						AudioManager.GetInstance().PlaySoundOnce(sfxFall);
					}
					else
					{
						Animator.SetBool("IsFalling", true);
						AudioManager.GetInstance().PlaySoundOnce(sfxCollide);
					}
					
					lastSpeed = speed;
					speed = 0f;
					isAboutToDie = true;
					
					// The revive prompt or game over comes 1 s after a penguin hit.
					DisplayRespawnPopupOrGameover(1f);
				}
			}
		}
		else if(collider.CompareTag("EnvironmentObstacle"))
		{
			
			if(isShieldActivated || powerupType == Constants.PowerUps.RUNNER)	return;
			
			// Environment obstacles have no jump or slide exemption: they either slow the player
			// or kill.
			if(collider.GetComponent<EnvironmentObstacles>().canSlowDown)
			{
				if(monster.isMonsterActive)
				{
					monster.SetActive(false);
					monster.gameObject.animation["MonsterLiftAnim"].wrapMode = WrapMode.Once;
					monster.gameObject.animation.Play("MonsterLiftAnim");
					bPauseMove = true;
					
					lastSpeed = speed;
					speed = 0f;
					isAboutToDie = true;
					
					DisplayRespawnPopupOrGameover();
					return;
				}
				Animator.SetBool("IsSlip", true);
				StartCoroutine(PlayOneShot(timeGapBetweenJumpsAndSlides));

				hasSlowedDown = true;
				timeSlowedDown = Time.time;
				monster.SetActive(true);
				canChangeCameraFOV = true;
			}
			else
			{
				Animator.StopPlayback();
				Animator.SetBool("IsFalling", true);
				lastSpeed = speed;
				speed = 0f;
				isAboutToDie = true;
				monster.SetActive(false);
				// A fatal environment hit opens the prompt after 0.3 s.
				DisplayRespawnPopupOrGameover(0.3f);
			}
		}
		else if(collider.CompareTag("ObstacleChild") )
		{
			if(isShieldActivated || powerupType == Constants.PowerUps.RUNNER)	return;

			AudioManager.GetInstance().PlaySoundOnce(sfxFall);
			// Reads the Obstacle on the parent. Here the slide and jump exemption is checked on
			// the slowing branch, and the fatal branch has none.
			if(collider.gameObject.transform.parent.GetComponent<Obstacle>().canSlowDown)
			{
				if(collider.gameObject.transform.parent.GetComponent<Obstacle>().funciton == Constants.ObstacleFunction.SLIDE && isSlideInProgress ||
				   collider.gameObject.transform.parent.GetComponent<Obstacle>().funciton == Constants.ObstacleFunction.JUMP && isJumpInProgress)	return;
				if(monster.isMonsterActive)
				{
					monster.SetActive(false);
					monster.gameObject.animation["MonsterLiftAnim"].wrapMode = WrapMode.Once;
					monster.gameObject.animation.Play("MonsterLiftAnim");
					bPauseMove = true;
					
					lastSpeed = speed;
					speed = 0f;
					isAboutToDie = true;
					
					DisplayRespawnPopupOrGameover();
					return;
				}
				
				Animator.SetBool("IsSlip", true);
				StartCoroutine(PlayOneShot(timeGapBetweenJumpsAndSlides));

				hasSlowedDown = true;
				timeSlowedDown = Time.time;
				if(collider.gameObject.transform.parent.GetComponent<Obstacle>().GetAnimator())
				collider.gameObject.transform.parent.GetComponent<Obstacle>().GetAnimator().enabled = true;
				monster.SetActive(true);
				canChangeCameraFOV = true;
			}
			else
			{
				Animator.StopPlayback();
				Animator.SetBool("IsFalling", true);
				lastSpeed = speed;
				speed = 0f;
				isAboutToDie = true;
				monster.SetActive(false);
				DisplayRespawnPopupOrGameover(0.3f);
			}
		}
		else if(collider.CompareTag("BrokenRoadWall"))
		{
			// Only RUNNER protects here; a shield alone does not.
			if(powerupType == Constants.PowerUps.RUNNER) return;
			
			AudioManager.GetInstance().PlaySoundOnce(sfxFall);

			Animator.SetBool("isWavingForHelp", true);
			isPlayerFalling = true;
			
			((iTweenEvent)iTweenEvent.GetEvent(this.gameObject, "Fall")).enabled = true;
 			isAboutToDie = true;
 			// Speed drops to a quarter while the Fall tween plays, and the game ends 0.5 s later
 			// with no revive prompt.
 			speed *= 0.25f;

			StartCoroutine(WaitForGameoverThenGameover(0.5f));

		}
		else if (collider.CompareTag("River"))
		{
			if(isShieldActivated || powerupType == Constants.PowerUps.RUNNER) return;
			
			AudioManager.GetInstance().PlaySoundOnce(sfxFall);

			Animator.SetBool("hasSweptAway", true);
			((iTweenEvent)iTweenEvent.GetEvent(this.gameObject, "SweptAway")).enabled = true;
			
			isAboutToDie = true;
			// Movement stops at once and the prompt opens 2 s later, while the SweptAway tween
			// plays.
			bPauseMove = true;
			DisplayRespawnPopupOrGameover(2f);
			
		}
		else if(collider.CompareTag("Powerup"))
		{
			// A power-up pickup is ignored while another is active, and it stays in the scene.
			if ( PowerupManager.SharedInstance.HasActivated ) 
				return;
			
			AudioManager.GetInstance().PlaySoundOnce(sfxPower);
			powerupType = collider.gameObject.GetComponent<Powerup>().powerupType;
			PowerupManager.SharedInstance.OnActivation ( powerupType, collider.transform.position);
			Destroy(collider.gameObject);
			
		}
		else if(collider.CompareTag("SwitchCamera"))
		{
			// Turns on input processing and speed increases.
			cameraController.switchCamera = true;
		}
	}
	
	private void OnTriggerExit(Collider collider)
	{
		// Leaving a turn zone drops the turn windows and any stored swipe, so a missed turn is not
		// taken at a later trigger.
		if(collider.CompareTag("TJunction") || collider.CompareTag("LeftTurn") || collider.CompareTag("RightTurn"))
		{
			turnLeftAtNextCollider = false;
			turnRightAtNextCollider = false;
			canTurnLeftNow = false;
			canTurnRightNow = false;
		}

		// Home objects are destroyed once the player has passed through them.
		if(collider.CompareTag("Home"))
		{
			Destroy(collider.gameObject);
		}
	}
	
	/// <summary>
	/// Clears the slip animation flag after the given time.
	/// </summary>
	IEnumerator PlayOneShot(float time)
	{
		yield return new WaitForSeconds(time);
		Animator.SetBool("IsSlip", false);
	}

	/// <summary>
	/// Opens the revive prompt after the wait: speed and animation stop and the time scale goes to
	/// 0, while OnGUI still draws the buttons.
	/// </summary>
	IEnumerator WaitForGameover(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		isSaveMeActive = true;

		lastSpeed = speed;
		speed = 0;
		Time.timeScale = 0;
		Animator.speed = 0f;
	}

	/// <summary>
	/// Waits, then ends the run with no prompt.
	/// </summary>
	IEnumerator WaitForGameoverThenGameover(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		OnGameover();
	}

	/// <summary>
	/// Re-enables the given candy after one second.
	/// </summary>
	IEnumerator ReactivateCandies(GameObject candy)
	{
		yield return new WaitForSeconds(1f);
		candy.SetActive(true);
	}

	/// <summary>
	/// Replaces the waypoint arrays with the spawner's next straight path and lanes; Move ignores
	/// the return value.
	/// </summary>
	private Transform GetPath()
	{
		waypoint			= RoadSpawnner.GetPath();
		waypointLeft		= RoadSpawnner.GetPathLeftLane();
		waypointRight		= RoadSpawnner.GetPathRightLane();
		return null;
	}

	private void GetLeftPath()
	{
		waypoint		= RoadSpawnner.GetLeftPath();
		waypointLeft	= RoadSpawnner.GetLeftPathLeftLane();
		waypointRight	= RoadSpawnner.GetLeftPathRightLane();
	}

	/// <summary>
	/// Waits for the monster lift animation to finish before opening the prompt.
	/// </summary>
	private void DisplayRespawnPopupOrGameover()
	{
		if(saveMeCountInThisSession > 2)
			StartCoroutine(WaitForGameoverThenGameover(0.5f));
		else
			StartCoroutine(WaitForGameover(monster.gameObject.animation["MonsterLiftAnim"].length));
	}

	/// <summary>
	/// Same as the method above, with a caller-chosen delay before the prompt.
	/// </summary>
	private void DisplayRespawnPopupOrGameover(float delay)
	{
		if(saveMeCountInThisSession > 2)
			StartCoroutine(WaitForGameoverThenGameover(0.5f));
		else
			StartCoroutine(WaitForGameover(delay));
	}

	float timeOnLastSpeedIncrement;
	/// <summary>
	/// Adds speedIncrementFactor every interval while speed is below 48: with the defaults 28 rises
	/// in steps of 3 to 46, then one last step to 49.
	/// </summary>
	private void IncrementSpeed()
	{
		if(!cameraController.switchCamera)	return;
		
		if(!isSaveMeActive && speed < 48f && Time.time - timeOnLastSpeedIncrement > speedIncrementInterval)
		{
			speed							+= speedIncrementFactor;
			timeOnLastSpeedIncrement		= Time.time;
		}
	}

	private void GetRightPath()
	{
		waypoint			= RoadSpawnner.GetRightPath();
		waypointLeft		= RoadSpawnner.GetRightPathLeftLane();
		waypointRight		= RoadSpawnner.GetRightPathRightLane();
	}
	
	
	/// <summary>
	/// Sets the animator playback rate, 1 by default.
	/// </summary>
	public void SetAnimationSpeed(float _speed = 1.0f)
	{
		Animator.speed = _speed;
	}
	
	/// <summary>
	/// Losing focus while no prompt is open shows the overlay, freezes time and mutes sound;
	/// regaining focus does nothing, so the player resumes through the pause menu.
	/// </summary>
	public void OnApplicationPause(bool pause)
	{	
		if(TransitionManager.Instance.showQuitDialog)
		return;
		
		if(!isSaveMeActive)
		{
			if(pause)
			{	
				alphaImage.SetActive(true);
				Time.timeScale = 0;

				if(TransitionManager.Instance)
    	  		    TransitionManager.Instance.isPause = true;

				if(AudioManager.Instance != null)
					AudioManager.Instance.SetGlobalVolume(0f);
			}	
		}
	}
	
	/// <summary>
	/// Built in SetGUIStyle and used by the prompt and pause buttons.
	/// </summary>
	GUIStyle saveMeGUIStyle;
	GUIStyle saveMeGUIStylePanel;

	public GameObject rendererObject;
	GUIStyle guiStylePC;
	
	/// <summary>
	/// Needs font chosen first, so Start calls it after picking the font; with fewer than two
	/// button textures it returns and the styles stay unset.
	/// </summary>
	void SetGUIStyle()
	{
		if(saveMeButtons.Length < 2)	return;
		
		saveMeGUIStyle = new GUIStyle();
		saveMeGUIStyle.normal.background		= saveMeButtons[0];
		saveMeGUIStyle.active.background		= saveMeButtons[1];
		saveMeGUIStyle.normal.textColor			= Color.white;
		saveMeGUIStyle.font						= font;
		saveMeGUIStyle.alignment				= TextAnchor.MiddleCenter;
		saveMeGUIStyle.contentOffset			= new Vector2(0, 0);
		
		saveMeGUIStylePanel						= new GUIStyle();
		saveMeGUIStylePanel.normal.background	= panelBG;
		saveMeGUIStylePanel.normal.textColor	= Color.white;
		saveMeGUIStylePanel.font				= font;
		saveMeGUIStylePanel.alignment			= TextAnchor.MiddleCenter;
		saveMeGUIStylePanel.contentOffset		= Vector2.zero;
	}
	
	/// <summary>
	/// Set while a jump is in progress and cleared on landing.
	/// </summary>
	bool isSpawnCandy;

	/// <summary>
	/// Time of the last score label refresh.
	/// </summary>
	float   lastUpdateTime;
}
