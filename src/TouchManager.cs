/*
 * Reads touch input each frame only while GameData.nGameState is 11 and the game isn't paused. A
 * one-finger drag pans the camera through MessageMoveCamera, and a finger that lifts without
 * having moved sends MessageClickOpenGate. A two-finger pinch changes the camera's
 * orthographicSize, clamped to 30 to 100. NoTouch discards touches that began over the on-screen
 * controls, and startPos and bMoved carry the touch state across frames.
 */
using UnityEngine;

public class TouchManager : MonoBehaviour
{
	/// <summary>
	/// Time of the last accepted drag movement.
	/// </summary>
	static public float fLastTouch;
	public Camera mainCamera;
	static public bool bFading;
	/// <summary>
	/// Set when a touch begins and cleared when it ends; NoTouch tests it, so every phase is judged
	/// by where the touch started.
	/// </summary>
	public Vector2 startPos = new Vector2(0,0);
	public Vector2 deltaPos;
	public float startTime;
	public bool bMoved;
	public float comfortZoneVerticalSwipe = 150;
	public float comfortZoneHorizontalSwipe = 150;
	public float minSwipeDistance = 500;
	public float maxSwipeTime = 0.3f;
	public bool longTouchActivated = false;
	public bool longTouchStarted = false;
	public float fMinPinchDistance = 100;
	public float minMoveSpeed = 0.5f;
	public int zoomSpeed = 2;
	public float MINSCALE = 2.0f;
	public float MAXSCALE = 5.0f;
	public float minPinchSpeed = 1;
	public float varianceInDistances = 5;
	private float touchDelta = 0;
	private Vector2 prevDist = new Vector2(0,0);
	private Vector2 curDist = new Vector2(0,0);
	private float speedTouch0 = 0;
	private float speedTouch1 = 0;
	/// <summary>
	/// Pinch delta rounded to two decimals, refreshed at most every half second; varY adds
	/// varianceInDistances.
	/// </summary>
	public float varX;
	public float varY;
	public float time;
	
	public void Awake()
	{}                

	public void Start()
	{}
	
	public void Update()
	{	
		if (GameData.nGameState == 11 && Time.timeScale > 0) {
			DetectTouchInputs();
		}
	}
		
	public void DetectTouchInputs()
	 {				
		if(Input.touchCount == 1 ) // user is touching the screen with a single touch
		{
			Touch touch = Input.touches[0]; // get the touch
			TouchPhase phase = touch.phase;
			
			// Logged on every frame that has exactly one touch, whatever its phase.
			Playtomic.Log.Heatmap("Tap","Heatmap",(long)touch.position.x,(long)touch.position.y);
			
			if (phase == TouchPhase.Began) // check for the first touch
			{
				startPos = touch.position;
				startTime = Time.time;
				if(NoTouch() == true) return;
			}
			else if (phase == TouchPhase.Moved) // update the swipe direction & distance
			{	
				if(NoTouch() == true) return;
				bMoved = true;
				fLastTouch = Time.time;
				touchDelta = Input.GetTouch(0).deltaPosition.magnitude;
				// Speed is in pixels per second of this frame's movement.
				speedTouch0 = touchDelta / Input.GetTouch(0).deltaTime;
				Vector2 deltaPos = Input.GetTouch(0).deltaPosition;
				
				int nMinSwipeDistance = 0;
				// These thresholds are forced to zero, so any movement with positive speed pans
				// the camera.
				minMoveSpeed = 0.0f;
				if(touchDelta <= nMinSwipeDistance || speedTouch0 <= minMoveSpeed)
					return;
					
				// Dividing by -3.5 moves the camera against the finger. Example: a delta of (7,
				// -3.5) sends (-2, 1).
				new MessageMoveCamera(deltaPos.x/-3.5f,deltaPos.y/-3.5f);
			}
			else if(phase == TouchPhase.Stationary)		// If the player has held a consecutive touch		
			{
				if(NoTouch() == true) return;
			}
			else if(phase == TouchPhase.Ended)		// If the finger has left the screen
			{
				if(NoTouch() == true) return;
				// bMoved stays false unless a Moved phase passed NoTouch during this touch.
				if(!bMoved) new MessageClickOpenGate();	// a touch that didn't move taps the field
				Debug.Log("X: " + startPos.x + ", Y: " + startPos.y);
				longTouchActivated = false;
				longTouchStarted = false;
				bMoved = false;
				startPos = new Vector2(0,0);
				
				foreach(UITouchableSprite uiTouchableSprite in GUIController.dPad)
					uiTouchableSprite.hidden = false;
			}
		}
		else if(Input.touchCount == 2 ) {
			// The pinch is evaluated only on frames where at least one finger moved.
			if(Input.touchCount == 2 && (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)) {
				curDist = Input.GetTouch(0).position - Input.GetTouch(1).position; //current distance between finger touches
				// Each finger's previous position is its current position minus its delta.
				prevDist = ((Input.GetTouch(0).position - Input.GetTouch(0).deltaPosition) - (Input.GetTouch(1).position - Input.GetTouch(1).deltaPosition)); //difference in previous locations using delta positions
				// Positive when the fingers spread apart, negative when they close.
				touchDelta = curDist.magnitude - prevDist.magnitude;
				speedTouch0 = Input.GetTouch(0).deltaPosition.magnitude / Input.GetTouch(0).deltaTime;
				speedTouch1 = Input.GetTouch(1).deltaPosition.magnitude / Input.GetTouch(1).deltaTime;
				// These assignments override the inspector values every frame.
				float fPinchDistance = 3;
				minPinchSpeed = 0;
				zoomSpeed = 3;
				varianceInDistances = 0;
				time += Time.deltaTime;
				if(time > 0.5f)
				{
					varX = Mathf.Round(touchDelta * 100.0f)/100.0f;
					varY = Mathf.Round( (touchDelta + varianceInDistances) * 100.0f)/100.0f;
					time = 0;
				}
				// Only changes of more than 3 pixels count, so the later test of 1 or less really
				// means closing by more than 3, which enlarges the view. Each step is zoomSpeed
				// times Screen.height/640, for example 6 per frame on a 1280-pixel-high screen.
				if(Mathf.Abs(touchDelta + varianceInDistances) > fPinchDistance)		//if the distance is greater than the minimum pinch distance
				{
					if (touchDelta + varianceInDistances <= 1)
						mainCamera.orthographicSize = Mathf.Clamp(mainCamera.orthographicSize + 1 * zoomSpeed * Screen.height/640.0f,30,100);
					else if(touchDelta + varianceInDistances > 1)
						mainCamera.orthographicSize = Mathf.Clamp(mainCamera.orthographicSize - 1 * zoomSpeed * Screen.height/640.0f,30,100);
				}
			}
		}
	 }
	
	public void OnGUI () {}

	/// <summary>
	/// Returns true when startPos lies over the d-pad or mower button on the side set by
	/// dPadXOffset (0 or 1), or over the sound button. Each y bound adds Screen.height to the
	/// control's stored y before comparing.
	/// </summary>
	public bool NoTouch(){
		// If this is tagged as a left handed player and the touch is in the wrong direction, don't process it
		if(		(GameData.dPadXOffset == 0 && startPos.x > GUIController.dPad[3].position.x && startPos.y < GUIController.dPad[3].position.y + Screen.height) 
			||	(GameData.dPadXOffset == 1 && startPos.x < GUIController.dPad[0].position.x + 160 * GUIController.nScale && startPos.y < GUIController.dPad[3].position.y + Screen.height) 
			||	(GameData.dPadXOffset == 0 && startPos.x < GUIController.lawnmowerButton.position.x + 164 * GUIController.nScale && startPos.y < GUIController.lawnmowerButton.position.y + Screen.height)
			||	(GameData.dPadXOffset == 1 && startPos.x > GUIController.lawnmowerButton.position.x && startPos.y < GUIController.lawnmowerButton.position.y + Screen.height)
			||	startPos.x > GUIController.soundGUI.position.x && startPos.y > GUIController.soundGUI.position.y + Screen.height - 83 * GUIController.nScale
			)
			return true;
		return false;
	}
}
