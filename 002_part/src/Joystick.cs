/*
 * Reads touch input each frame, follows one finger inside a screen-space touch zone, and turns its
 * offset from the joystick centre into a position vector of length at most 1, with a dead zone and
 * optional rescaling. Awake finds the HUD camera and its background and mover images and stores
 * the background's centre as fractions of the camera view. Start must follow it, since it scales
 * that centre and the touch zone to pixels. Update writes position and displayPos, which
 * UpdateHudElements uses to move the HUD images, and other code reads the getters. State is also
 * shared through GlobalControl statics.
 */
using UnityEngine;

[System.Serializable]
public class Joystick : MonoBehaviour
{
	public TouchControlType controlType = TouchControlType.joystick;
	
	public Rect touchZoneInCameraSpace;
	public bool anchoredToRight;
	public bool recentreJoystickOnTouchStart;
	public float joystickOuterRadius = 0.2f;
	public float deadZone = 0.05f;
	public bool normalizeAfterDeadzone;
	
	public Vector2 position;
	public int tapCount;

	/// <summary>
	/// Length in seconds of the window in which further touches add to tapCount.
	/// </summary>
	private static float tapTimeDelta = 0.3f;
	private Camera hudCamera;
	public Rect touchZone = new Rect(0,0,0,0);
	/// <summary>
	/// -1 means no finger is being tracked; IsFingerDown relies on this.
	/// </summary>
	private int lastFingerId=-1;
	private float tapTimeWindow;
	private float joystickTouchRadius;
	private Vector2 defaultJoystickCentrePosition;

	private Vector2 currentJoystickCentrePosition;

	private Vector2 displayPos;
	private Vector2 debugTouchPos;
	private Vector2 touchPosAsPercentage;

	public Transform selection;
	public RaycastHit hit;

	public GameObject controlHudBackground;
	public GameObject controlHudMover;

	public bool isFireButton;

	private RangeGunHandler gunHandler;


	public virtual void  Awake (){
		if(!hudCamera) hudCamera = (Camera)GameObject.Find("UI-Master").GetComponent(typeof(Camera));
		if(!controlHudBackground) controlHudBackground = hudCamera.transform.Find("RangeUI-Started/JoyBackgroundParent/Background_Joystick").gameObject; // GameObject of HUD control image
		if(!controlHudMover) controlHudMover = controlHudBackground.transform.Find("Left_Joystick_Indicator").gameObject; // GameObject of HUD control moving image

		// Default centre as a 0..1 fraction of the view width. Example: camera x 0, aspect 1.5,
		// orthographicSize 5 gives a left edge of -7.5 and a width of 15, so a background at x
		// -4.5 gives (-4.5+7.5)/15 = 0.2.
		defaultJoystickCentrePosition.x = (controlHudBackground.transform.position.x-(hudCamera.transform.position.x - hudCamera.aspect * hudCamera.orthographicSize))/(hudCamera.aspect*hudCamera.orthographicSize*2);
		defaultJoystickCentrePosition.y = (controlHudBackground.transform.position.y-(hudCamera.transform.position.y - hudCamera.orthographicSize))/(hudCamera.orthographicSize*2);
	}

	public virtual void  Start (){
		// All four values are in units of half the screen height. Example: on a 1080 px tall
		// screen, 0.5 becomes 270 px.
		touchZone.x = touchZoneInCameraSpace.x * Screen.height*0.5f;
		touchZone.y = touchZoneInCameraSpace.y* Screen.height*0.5f;
		touchZone.width = touchZoneInCameraSpace.width* Screen.height*0.5f;
		touchZone.height = touchZoneInCameraSpace.height* Screen.height*0.5f;
		 
		if(touchZone.width == 0 || touchZone.height == 0)
		{
			// When no zone is set, joysticks fall back to the lower-left 40% of the width and 60%
			// of the height.
			if (controlType==TouchControlType.joystick) touchZone = new Rect(0,0,Screen.width*0.4f,Screen.height*0.6f);
		}

		// Mirrors x so it is measured from the right edge. Example: width 1920, x 100 and zone
		// width 400 give x 1420.
		if(anchoredToRight)	touchZone.x = Screen.width - touchZone.x - touchZone.width;

		if(controlType == TouchControlType.joystick)
		{
			// Example: 0.2 * 1080 * 0.5 = 108 px.
			joystickTouchRadius = joystickOuterRadius * Screen.height * 0.5f;

			currentJoystickCentrePosition.x = defaultJoystickCentrePosition.x * Screen.width;
			currentJoystickCentrePosition.y = defaultJoystickCentrePosition.y * Screen.height;
		}
		
		if(isFireButton && !gunHandler) gunHandler = GlobalControl.CURRENTGUNHANDLER;
		
		if(GlobalControl.CURRENTGAMEMODE == GameMode.MarksmanRange && GlobalControl.CURRENTCONTROLTYPE == ControlType.Tilt && !isFireButton) Destroy(this);
	}

	public virtual void  Update (){
		
		switch(GlobalControl.CURRENTGAMEMODE)
		{
			case GameMode.MarksmanRange:
				// During a camera change the child HUD objects are hidden and the frame's input is
				// skipped, because of the early return.
				if(FPSPlayerController.cameraState!=GlobalControl.cameraState || GlobalControl.CURRENTRANGEHANDLER.cameraCutting)
				{ // Determine which Hud objects to turn off during camera changes
					foreach (Transform child in transform) child.gameObject.SetActive(false);
					return;
				}
				else
				{
					UpdateHudElements();
				}
			break;
		}
	
		var touchCount  =  Input.touchCount;
		var touchInZoneCount = 0;
		// Once the window runs out, the tap count drops to zero.
		if(tapTimeWindow > 0)
			tapTimeWindow -= Time.deltaTime;
		else
			tapCount = 0;

		if(touchCount == 0)
		{
			debugTouchPos = new Vector2(-1,-1);
			lastFingerId = -1;
			currentJoystickCentrePosition = defaultJoystickCentrePosition;
			currentJoystickCentrePosition.x = defaultJoystickCentrePosition.x * Screen.width;
			currentJoystickCentrePosition.y = defaultJoystickCentrePosition.y * Screen.height;
			position = Vector2.zero;
			displayPos = position;	
		}
		else
		{
			
			// Called for any touch, whatever the game mode.
			GlobalControl.CURRENTRANGEHANDLER.SetTutCounting(true);
			
			var touch = new Touch();
			var touchPos = new Vector2();
			var phase = TouchPhase.Ended;
			var touchFingerId = new int();
			touchInZoneCount = 0;
			for (var i = 0; i < touchCount; ++i) {
				touch = Input.GetTouch(i);
				touchPos = touch.position;
				phase = touch.phase;
				touchFingerId = touch.fingerId;

				debugTouchPos = touchPos;
				touchPosAsPercentage = new Vector2(debugTouchPos.x/Screen.width,debugTouchPos.y/Screen.height);
				if(touchZone.Contains(touchPos))
				{
					touchInZoneCount++;
					// this is in our swipe zone
					if(lastFingerId == -1 && phase == TouchPhase.Began)
					{
						// Only the first finger that begins inside the zone is adopted. Others are
						// counted but ignored until it lifts or leaves.
						lastFingerId = touchFingerId;

						// handle the fresh touch
						if(tapTimeWindow > 0)
							tapCount++;
						else
						{
							tapCount = 1;
							tapTimeWindow = tapTimeDelta;
						}
						
						if(controlType == TouchControlType.joystick && recentreJoystickOnTouchStart)
						{
							// The raycast uses the HUD camera, so it hits HUD colliders under the
							// touch.
							Ray rayFromTouchPos = hudCamera.ScreenPointToRay(new Vector3(touchPos.x, touchPos.y, 0));
							bool touchOnSightButton = false;
							if (Physics.Raycast (rayFromTouchPos, out hit)){
								if(hit.collider.gameObject.name=="Button_SightRing" || hit.collider.gameObject.name=="Button_SightZoom")
								{ // Ignore touch if pressed on sight ring button or sight zoom arrows
									GlobalControl.CONTROLSENABLED = false;
									touchOnSightButton = true;
								}
							}
							if(!touchOnSightButton)
							{
								// The centre moves to the finger, so this first frame yields
								// position zero.
								currentJoystickCentrePosition = touchPos;
								GlobalControl.CONTROLSENABLED = true;
							}
						}
					}
					if(touchFingerId == lastFingerId)
					{
						// Takes the platform's own tap count when it is higher than this script's
						// count.
						if(touch.tapCount > tapCount)
							tapCount = touch.tapCount;

						if(controlType == TouchControlType.joystick)
						{
							// Example: 54 px right of centre with a 108 px radius gives (0.5, 0).
							position = (touchPos - currentJoystickCentrePosition)/joystickTouchRadius;
							
							// Keeps the vector inside the unit circle when the finger goes past
							// the outer radius.
							if(position.magnitude > 1)
							position = position.normalized;

							// Its lift lets the stick go back and frees it for the next finger
							if(phase == TouchPhase.Ended || phase == TouchPhase.Canceled)
							{
								lastFingerId = -1;
								position = Vector2.zero;
							}
						}
                    }
                }
            }
			// No touch in the zone this frame releases the finger, recentres the stick, and resets
			// amplifyMultiplier.
			if(touchInZoneCount==0)
			{
				debugTouchPos = new Vector2(-1,-1);
				lastFingerId = -1;
				
				currentJoystickCentrePosition = defaultJoystickCentrePosition;
				currentJoystickCentrePosition.x = defaultJoystickCentrePosition.x * Screen.width;
				currentJoystickCentrePosition.y = defaultJoystickCentrePosition.y * Screen.height;
				position = Vector2.zero;
				displayPos = position;	
				
				GlobalControl.amplifyMultiplier = 1f;
			}
			
			// The HUD copy is taken before the dead zone rescaling, so the mover follows the raw
			// offset.
			displayPos = position;
			
			if(position.magnitude < deadZone)
			{
				position = Vector2.zero;
				displayPos = position;
			}
			else if(normalizeAfterDeadzone) position = position.normalized*(position.magnitude-deadZone)/(1f-deadZone);
        }
		
		if(isFireButton && touchInZoneCount==0 && gunHandler) gunHandler.HandleRelease(); // Fires gun on Fire button release when aiming on fire button end
		
		UpdateHudElements(); // Render HUD visuals
	}

	public virtual bool IsFingerDown (){
		return (lastFingerId != -1);
	}

	public virtual int GetTapCount (){
		return tapCount;
	}

	public virtual Vector2 GetJoystickPosition (){
		return (position);
	}

	/// <summary>
	/// Turns the pixel centre into HUD camera units: 2*orthographicSize / Screen.height per pixel
	/// on both axes, which matches the width because aspect equals width/height.
	/// </summary>
	public virtual void  UpdateHudElements (){
		
		switch(controlType)
		{
			case TouchControlType.joystick:
				if(hudCamera)
				{
					// Lower-left corner of the HUD view, 0.1 units in front of the camera's z.
					Vector3 initialHudCamPos = hudCamera.transform.position - new Vector3(hudCamera.aspect*hudCamera.orthographicSize,hudCamera.orthographicSize,-0.1f);
					Vector3 hudCamPosFromTouch = initialHudCamPos + new Vector3(hudCamera.orthographicSize*2*currentJoystickCentrePosition.x/Screen.height,hudCamera.orthographicSize*2*currentJoystickCentrePosition.y/Screen.height, 0);
					Vector3 hudBackgroundPos = controlHudBackground.transform.position;
					// x and y are written in two steps, so the background keeps its own z.
					hudBackgroundPos.x = hudCamPosFromTouch.x;
					controlHudBackground.transform.position = hudBackgroundPos;
					hudBackgroundPos = controlHudBackground.transform.position;
					hudBackgroundPos.y = hudCamPosFromTouch.y;
					controlHudBackground.transform.position = hudBackgroundPos;
					// The mover is offset by displayPos scaled by joystickOuterRadius in camera
					// units, so full deflection reaches the outer radius.
					controlHudMover.transform.position = controlHudBackground.transform.position+new Vector3(displayPos.x*joystickOuterRadius,displayPos.y*joystickOuterRadius,0);
				}
				break;
		}
	}

	/// <summary>
	/// Recentres and zeroes the stick, redraws the HUD, then deactivates the whole object.
	/// </summary>
	public virtual void  Disable (){
		switch(controlType)
		{
			case TouchControlType.joystick: // Reset joystick parameters
				currentJoystickCentrePosition.x = defaultJoystickCentrePosition.x * Screen.width;
				currentJoystickCentrePosition.y = defaultJoystickCentrePosition.y * Screen.height;
				position = Vector2.zero;
				displayPos = position;	
				break;
		}
		UpdateHudElements(); // Render HUD visuals
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Destroying this component, as Start does in tilt mode, also resets and hides its object
	/// through Disable.
	/// </summary>
	public virtual void  OnDestroy (){
		Disable();
	}

	/// <summary>
	/// Editor view: the camera bounds, the touch zone (brighter while touched), the touch point,
	/// the current and default centres, and the outer, dead zone and key circles.
	/// </summary>
	public virtual void  OnDrawGizmos (){
		if (hudCamera)
		{
			// DRAW CAMERA BOUNDARIES
			Gizmos.color = (Color.yellow+Color.yellow+Color.green)*0.2f;
			
			Vector3 bottomLeft = hudCamera.transform.position - new Vector3(hudCamera.aspect*hudCamera.orthographicSize,hudCamera.orthographicSize,-0.1f);
			Vector3 topRight = bottomLeft + new Vector3(hudCamera.aspect*hudCamera.orthographicSize*2,hudCamera.orthographicSize*2,0);
			Vector3 topLeft = new Vector3(bottomLeft.x, topRight.y,bottomLeft.z);
			Vector3 bottomRight = new Vector3(topRight.x, bottomLeft.y, bottomLeft.z);
	
			Gizmos.DrawLine(bottomLeft,topLeft);
			Gizmos.DrawLine(topLeft,topRight);
			Gizmos.DrawLine(topRight,bottomRight);
			Gizmos.DrawLine(bottomRight,bottomLeft);

			// DRAW TOUCHZONE RECT
			if(debugTouchPos.x > -1)
				Gizmos.color = Color.yellow;
			else
				Gizmos.color = Color.yellow*0.5f;

			// The gizmo zone uses touchZoneInCameraSpace directly as camera units from the
			// lower-left corner, not the pixel touchZone.
			Vector3 tZoneBottomLeft = bottomLeft + new Vector3(touchZoneInCameraSpace.x,touchZoneInCameraSpace.y,0);
			if(anchoredToRight)
			{
				tZoneBottomLeft.x = bottomRight.x-touchZoneInCameraSpace.x-touchZoneInCameraSpace.width;
			}

			Vector3 tZoneTopRight = tZoneBottomLeft + new Vector3(touchZoneInCameraSpace.width,touchZoneInCameraSpace.height,0);
			Vector3 tZoneTopLeft = new Vector3(tZoneBottomLeft.x, tZoneTopRight.y,tZoneBottomLeft.z);
			Vector3 tZoneBottomRight = new Vector3(tZoneTopRight.x, tZoneBottomLeft.y, tZoneBottomLeft.z);
			
			Gizmos.DrawLine(tZoneBottomLeft,tZoneTopLeft);
			Gizmos.DrawLine(tZoneTopLeft,tZoneTopRight);
			Gizmos.DrawLine(tZoneTopRight,tZoneBottomRight);
			Gizmos.DrawLine(tZoneBottomRight,tZoneBottomLeft);

			
			if(debugTouchPos.x > -1)
			{ // DRAW A CENTRE KEY ON CURRENT TOUCH POSITION
				Gizmos.color = Color.magenta;
				Vector3 touchPosInCamSpace = bottomLeft + new Vector3(hudCamera.aspect*hudCamera.orthographicSize*2*touchPosAsPercentage.x, hudCamera.orthographicSize*2*touchPosAsPercentage.y, 0);
				Gizmos.DrawLine(touchPosInCamSpace-Vector3.up*0.1f,touchPosInCamSpace+Vector3.up*0.1f);
				Gizmos.DrawLine(touchPosInCamSpace-Vector3.right*0.1f,touchPosInCamSpace+Vector3.right*0.1f);
			}


			if(controlType == TouchControlType.joystick)
			{
				// DRAW JOYSTICK CENTRE KEY
				Gizmos.color = Color.cyan;
				Vector3 joyCentrePos = bottomLeft + new Vector3(hudCamera.orthographicSize*2*currentJoystickCentrePosition.x/Screen.height,hudCamera.orthographicSize*2*currentJoystickCentrePosition.y/Screen.height, 0);
				Gizmos.DrawLine(joyCentrePos-Vector3.up*0.1f,joyCentrePos+Vector3.up*0.1f);
				Gizmos.DrawLine(joyCentrePos-Vector3.right*0.1f,joyCentrePos+Vector3.right*0.1f);

				// DRAW JOYSTICK OUTER CIRCLE
				DrawGizmoCircle(joyCentrePos, joystickOuterRadius);

				// DRAW DEADZONE INNER CIRCLE
				DrawGizmoCircle(joyCentrePos, deadZone*joystickOuterRadius);
				
				// DRAW JOYSTICK KEY POSITION
				Vector3 joystickKeyPos = joyCentrePos + new Vector3(displayPos.x*joystickOuterRadius,displayPos.y*joystickOuterRadius,0);
				DrawGizmoCircle(joystickKeyPos,0.11f);

				// DRAW JOYSTICK DEFAULT CENTRE KEY
				Gizmos.color = Color.cyan*0.6f;
				// The default centre is stored as fractions, so it is scaled by the full view
				// width and height.
				joyCentrePos = bottomLeft + new Vector3(hudCamera.aspect*hudCamera.orthographicSize*2*defaultJoystickCentrePosition.x,hudCamera.orthographicSize*2*defaultJoystickCentrePosition.y, 0);
				Gizmos.DrawLine(joyCentrePos-Vector3.up*0.1f,joyCentrePos+Vector3.up*0.1f);
				Gizmos.DrawLine(joyCentrePos-Vector3.right*0.1f,joyCentrePos+Vector3.right*0.1f);

				// DRAW JOYSTICK OUTER CIRCLE
				DrawGizmoCircle(joyCentrePos, joystickOuterRadius);
			}
		}
		else
		{
			// Before the camera is known nothing is drawn; it is looked up for the next call.
			hudCamera = (Camera)GameObject.Find("UI-Master").GetComponent(typeof(Camera));
		}
	}

	
	public virtual void  DrawGizmoCircle (Vector3 centrePos, float radius){
		var iterations = 20;

		var thisPointInCircle = centrePos + radius*(-Vector3.right);
		for(var i = 1; i<=iterations; i++)
		{
			// Twenty segments of 18° each, starting at the left point of the circle and going
			// around back to it.
			var nextPointInCircle = centrePos + radius*(Quaternion.Euler(0,0,(float)i*360/(float)iterations )*(-Vector3.right)) ;
			Gizmos.DrawLine(thisPointInCircle,nextPointInCircle);
			thisPointInCircle = nextPointInCircle;
		}
	}
}
