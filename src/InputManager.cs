using UnityEngine;


public class InputManager : MonoBehaviour
{
	Vector3			m_startPos = Vector3.zero;					// The start position of the finger on the screen
	Vector3 		endpos = Vector3.zero;			// The end position
	float 			m_startTime;								// The time when the finger touched the screen
	Vector2 	m_startTouchPos = Vector2.zero;				// Literally the 2D coords where the finger touched the screen
	bool 			m_couldBeSwipe;								// Could the current touch be a swipe?
	
	
	private bool isLeftButtonDown = false;
	private Vector3 posMouseLast = Vector3.zero;
	private int idTouchInProgress = -1;
	private Vector2 posTouchLast = Vector2.zero;
	
	public PlayerController[] playerControlList;
	private PlayerController playerController;

	private Vector2 screenSize;
	
	// Use this for initialization
	void Start()
	{
		screenSize = new Vector2(Screen.width, Screen.height);
		Input.compensateSensors = true;
		
		// characterIndex must be a valid index into playerControlList, or Start throws and no
		// controller is set.
		playerController = playerControlList[PlayerInfo.SharedInstance().characterIndex];
	}
	
	public void ProcessInput()
	{
		CheckMouseButtonState();
	}
	
	/// <summary>
	/// Hands the player a move every frame: a mouse drag (pressed, then released) measured in
	/// tenths of the screen, so the handler's 0.3 and 0.9 thresholds apply; zero without a drag.
	/// </summary>
	public void ProcessMouseInput()
	{
		Vector3 drag = Vector3.zero;
		if (Input.GetMouseButton(0))
		{
			if (!isLeftButtonDown)
			{
				isLeftButtonDown = true;
				posMouseLast = Input.mousePosition;
			}
		}
		else if (isLeftButtonDown)
		{
			isLeftButtonDown = false;
			drag = Input.mousePosition - posMouseLast;
		}
		playerController.OnMoveInput(new MoveEvent(drag.x * 10f / screenSize.x, drag.y * 10f / screenSize.y));
	}
	
	public void ProcessTouchInput()
	{
		if (playerController.isPause) {
			return;
		}
	
		if (Input.touchCount < 1) {
			return;
		}
		
		// Only the first touch is read; other fingers are ignored.
		if (Input.touches[0].phase == TouchPhase.Began)
		{
			m_startTouchPos = Input.touches[0].position;
			m_startTime = Time.time;
			m_couldBeSwipe = true;
		}
		
		if (Input.touches[0].phase == TouchPhase.Ended)
		{
			float travelTime = Time.time - m_startTime;
			// Calculate distance
			float touchDistance = (Input.touches[0].position - m_startTouchPos).magnitude;
			
			Vector2 swipeDir = Input.touches[0].position - m_startTouchPos;
			// Movements of 3 pixels or less count as taps and send no move.
			if(swipeDir.magnitude > 3)
			{
				swipeDir.Normalize();
				
				// Atan2 gives -180 to 180; adding 360 maps it to 0-360, so a downward swipe
				// (0,-10) gives -90, then 270.
				float angle = Mathf.Atan2(swipeDir.y, swipeDir.x) * Mathf.Rad2Deg;
				if(angle < 0)
				{
					angle += 360;
				}
				if(angle >= 45 && angle < 135)
				{
					angle = 90;
				}
				else if(angle >= 135 && angle < 225)
				{
					angle = 180;
				}
				else if(angle >= 225 && angle < 315)
				{
					angle = 270;
				}
				else if(angle >= 315 || angle < 45)
				{
					angle = 0;
				}
				
				// The angle sent is in degrees, counterclockwise from screen right.
				playerController.OnMoveInput(angle);
			}
		}
	}
	
	private void CheckMouseButtonState()
	{
		
	}

	
	private GUIText gyro;
	private Vector2 vecGyro;
	public void ProcessTiltInput()
	{
		if (playerController.isPause) {
			return;
		}
		
		Vector3 dir = Vector3.zero;
		dir.x = Input.acceleration.x;
		if (dir.sqrMagnitude > 1)
			dir.Normalize();
		// Scaling by frame time makes steering per second: tilt 0.5 over a 0.02 s frame gives 0.5
		// after the factor of 50.
		dir *= Time.deltaTime;
		dir *= 50.0f;
	
		// Only x is set, so the second value is always zero.
		playerController.OnTiltInput(new TiltEvent(dir.x, dir.z));
	}
}
