/*
 * Turns touch or mouse input into actions for a DealerManager. Each Update reads raw input into
 * shared fields (GetInput), interprets them (ParseInput), and, once the pointer lifts, resets the
 * state of that gesture (HandleRelease). Single touches or drags raycast onto WeaponCollider
 * objects and compare the screen x position with the first hit, so that left or right swipes
 * switch cases. In fullscreen, a vertical drag tilts the camera; a two-finger pinch toggles
 * fullscreen, and a double tap calls HandleTap. Start must find the DealerCamera, UI-Master and
 * UIManager objects before any of this runs.
 */
using System;
using UnityEngine;

[Serializable]
public class DealerInputManager : MonoBehaviour
{
	/// <summary>
	/// Static, so one switch chooses mouse or touch reading for every instance.
	/// </summary>
	[NonSerialized]
	public static bool USEMOUSECONTROLS;

    /// <summary>
    /// Set once the starting pinch distance has been recorded for the current gesture;
    /// HandleRelease clears it.
    /// </summary>
    public bool OFFSETDONE;

    private MenuInterface menuInterface;

    private UIManager uiManager;

    private Camera activeCamera;

    private Transform cameraTarget;

    /// <summary>
    /// inputLocked, inputLockedUntilRelease and purchaseActive together make up GetInputLocked;
    /// tapLocked and multiTouchLocked each block only their own gesture.
    /// </summary>
    private bool inputLocked;

    private bool inputLockedUntilRelease;

    private bool tapLocked;

    private bool multiTouchLocked;

    private bool purchaseActive;

    private bool hitCollider;

    private bool hitColliderCached;

    private GameObject triggerHit;

    private Vector2 triggerHitPoint;

    private Vector3 initialHitPoint;

    private bool initialHitPointCached;

    private bool released;

    private Vector2 touchPosition;

    private float inputDelta;

    private int singleFingerTaps;

    /// <summary>
    /// Limits the body of HandleRelease to one run per release; a new Began or Dragged action
    /// clears it.
    /// </summary>
    private bool releaseLocked;

    private DealerManager dealerManager;

    private InputAction inputActionPerformed;

    private bool multiTouchActive;

    private float initialDistance;

    private float pinchDistance;

    /// <summary>
    /// The horizontal distance, in screen pixels, that a hit point must travel from its origin
    /// before a swipe counts.
    /// </summary>
    private int swipeResistance;

	public DealerInputManager()
	{
		pinchDistance = 50f;
		swipeResistance = 250;
	}

	static DealerInputManager()
	{
	}

    public virtual void Start()
    {
        inputActionPerformed = InputAction.Released;
        activeCamera = (Camera)GameObject.Find("DealerCamera").GetComponent(typeof(Camera));
        // Tilting rotates this parent, not the camera itself, so the camera must have a parent.
        cameraTarget = activeCamera.gameObject.transform.parent;
        dealerManager = (DealerManager)gameObject.GetComponent(typeof(DealerManager));
        menuInterface = (MenuInterface)GameObject.Find("UI-Master").GetComponent(typeof(MenuInterface));
        uiManager = GameObject.Find("UIManager").GetComponent("UIManager") as UIManager;
    }

    public virtual void ParseInput()
    {
        bool fullscreenState;
        fullscreenState = dealerManager.GetFullscreenState();
        // While two fingers are down, pinch handling replaces all single-touch handling, and the
        // return also skips setting released. The flag clears only when no touches remain.
        if (multiTouchActive)
        {
            if (!multiTouchLocked)
            {
                InputAction inputAction;
                inputAction = inputActionPerformed;
                // Each pinch direction acts only from the opposite state, so pinching out while
                // already fullscreen does nothing.
                if (inputAction == InputAction.PinchedOut)
                {
                    if (!fullscreenState)
                    {
                        StartCoroutine(dealerManager.ToggleFullscreen());
                    }
                }
                else if (inputAction == InputAction.PinchedIn && fullscreenState)
                {
                    StartCoroutine(dealerManager.ToggleFullscreen());
                }
            }
            return;
        }
        InputAction currentAction;
        currentAction = inputActionPerformed;
        if (currentAction == InputAction.Began || currentAction == InputAction.Dragged)
        {
            released = false;
            releaseLocked = false;
            if (!uiManager.DidAnyPointerHitUI())
            {
                if (fullscreenState)
                {
                    TiltCamera();
                }
                // Tilting still happens while input is locked; the lock blocks only the raycast
                // and swipe detection.
                if (!GetInputLocked())
                {
                    CastRay(touchPosition);
                    if (hitCollider)
                    {
                        CheckForSwipe();
                    }
                }
            }
        }
        else if (currentAction != InputAction.Stationary && currentAction == InputAction.Released)
        {
            released = true;
        }
    }

    public virtual void Update()
	{
        GetInput();
        ParseInput();
        // HandleRelease is called on every frame while released stays true, but releaseLocked
        // keeps its work to the first of those frames.
        if (released)
        {
            HandleRelease();
        }
    }

    public virtual void GetInput()
	{
        if (USEMOUSECONTROLS)
        {
            HandleMouse();
        }
        else
        {
            HandleTouch();
        }
    }

    public virtual void HandleTouch()
	{
		Touch touch;
		int touchCount;
		touchCount = Input.touchCount;
		// No touches means the gesture has ended: Released is set here, one frame after the
		// touch's Ended phase.
		if (touchCount == 0)
		{
			multiTouchActive = false;
            inputActionPerformed = InputAction.Released;
        }
		else if (touchCount == 1)
		{
			touch = Input.GetTouch(0);
			touchPosition = touch.position;
			switch (touch.phase)
			{
			case TouchPhase.Began:
                inputActionPerformed = InputAction.Began;
				break;
			case TouchPhase.Stationary:
                inputActionPerformed = InputAction.Stationary;
				break;
			case TouchPhase.Moved:
                inputActionPerformed = InputAction.Dragged;
                // Only vertical motion is kept, scaled for TiltCamera; a 10-pixel move gives 0.5.
                inputDelta = touch.deltaPosition.y * 0.05f;
				break;
			case TouchPhase.Ended:
			case TouchPhase.Canceled:
				// Ended and Canceled only record the tap count, for HandleRelease to check for a
				// double tap.
				singleFingerTaps = touch.tapCount;
				break;
			}
		}
		else if (touchCount == 2)
		{
			multiTouchActive = true;
			HandleMultiTouch(Input.GetTouch(0).position, Input.GetTouch(1).position);
		}
	}

	public virtual void HandleMultiTouch(Vector2 touch0, Vector2 touch1)
	{
        float distance;
        distance = Vector2.Distance(touch0, touch1);
        // The first frame of a pinch records the starting distance, and later frames compare
        // against it.
        if (!OFFSETDONE)
        {
            OFFSETDONE = true;
            initialDistance = distance;
        }
        // Example: a start of 300 and a current 240 give 60 > 50, so PinchedIn; a current 360
        // gives -60, so PinchedOut. Inside ±50 the previous action stays.
        if (initialDistance - distance > pinchDistance)
        {
            inputActionPerformed = InputAction.PinchedIn;
        }
        else if (initialDistance - distance < -pinchDistance)
        {
            inputActionPerformed = InputAction.PinchedOut;
        }
    }

	public virtual void HandleMouse()
	{
		touchPosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		if (Input.GetMouseButton(0))
		{
			inputActionPerformed = InputAction.Dragged;
			inputDelta = Input.GetAxis("Mouse Y") * 0.2f;
        }
        if (Input.GetMouseButtonUp(0))
        {
            inputActionPerformed = InputAction.Released;
        }
		if (Input.GetMouseButton(1))
		{
			// Holding the right button stands in for a double tap, so the next release calls
			// HandleTap.
			singleFingerTaps = 2;
		}
		if (Input.GetMouseButtonUp(1))
		{
			singleFingerTaps = 0;
		}
	}

	public virtual void CastRay(Vector2 touchPos)
	{
		RaycastHit hitInfo;
		// A hit on a differently tagged object leaves hitCollider unchanged; only a miss within
		// 200 units clears it.
		if (Physics.Raycast(activeCamera.ScreenPointToRay(touchPos), out hitInfo, 200f))
		{
			if (hitInfo.collider.gameObject.tag == "WeaponCollider")
			{
				hitCollider = true;
				triggerHitPoint = activeCamera.WorldToScreenPoint(hitInfo.point);
				// The first hit point of a gesture becomes the swipe origin used by TestForSwipe.
				if (!initialHitPointCached)
				{
					initialHitPointCached = true;
					initialHitPoint = triggerHitPoint;
				}
				if (!hitColliderCached)
				{
					hitColliderCached = true;
					triggerHit = hitInfo.collider.gameObject;
				}
			}
		}
		else
		{
			hitCollider = false;
		}
	}

	public virtual void HandleRelease()
	{
        if (!releaseLocked)
        {
            releaseLocked = true;
            // A tap needs a tap count of at least 2 and no tap lock; the count is cleared so it
            // fires once.
            if (!tapLocked && singleFingerTaps >= 2)
            {
                singleFingerTaps = 0;
                dealerManager.HandleTap();
            }
            // Clears the per-gesture state so the next touch records a new origin, pinch baseline
            // and collider.
            inputLockedUntilRelease = false;
            OFFSETDONE = false;
            hitCollider = false;
            initialHitPointCached = false;
            hitColliderCached = false;
        }
    }

    public virtual void TiltCamera()
    {
        // A dead zone ignores deltas of 0.025 or smaller.
        if (!(Mathf.Abs(inputDelta) <= 0.025f))
        {
            float tilt;
            // The delta is inverted, so a positive vertical drag lowers the angle.
            tilt = cameraTarget.localEulerAngles.x + inputDelta * -1;
            cameraTarget.localRotation = Quaternion.Euler(new Vector3(tilt, 0f, 0f));
            // Euler x comes back in 0 to 360, so values of 180 or more are negative tilts;
            // together the clamps keep the angle between -8 and 14 degrees. For example, -10 reads
            // as 350 and is clamped to 352.
            if (cameraTarget.localEulerAngles.x >= 180f)
            {
                Vector3 angles;
                angles = cameraTarget.localEulerAngles;
                angles.x = Mathf.Clamp(cameraTarget.localEulerAngles.x, 352f, 360f);
                cameraTarget.localEulerAngles = angles;
            }
            else
            {
                Vector3 angles;
                angles = cameraTarget.localEulerAngles;
                angles.x = Mathf.Clamp(cameraTarget.localEulerAngles.x, 0f, 14f);
                cameraTarget.localEulerAngles = angles;
            }
            float angleDeg;
            angleDeg = cameraTarget.localEulerAngles.x;
            // Maps the angle onto a continuous range of 352 to 374 for TiltFOV: 5 becomes 365, and
            // 355 stays 355.
            if (angleDeg < 180f)
            {
                angleDeg = angleDeg + 360f;
            }
            dealerManager.TiltFOV(angleDeg);
        }
    }

	public virtual Vector2 GetTriggerHitPoint()
	{
		return triggerHitPoint;
	}

	public virtual void LockMultiTouch(bool @lock)
	{
		multiTouchLocked = @lock;
	}

	public virtual void LockTap(bool @lock)
	{
		tapLocked = @lock;
	}

	public virtual void LockInput(bool @lock)
	{
		inputLocked = @lock;
	}

	public virtual void LockInputUntilRelease()
	{
		inputLockedUntilRelease = true;
	}

	public virtual int GetTapCount()
	{
		return singleFingerTaps;
	}

	public virtual void RecacheHitPoint()
	{
		// The next WeaponCollider hit becomes the new swipe origin.
		initialHitPointCached = false;
	}

	/// <summary>
	/// The parameter hides the field of the same name. Only Left and Right are checked; any other
	/// direction returns false. For Left with an origin of 100 and a resistance of 250, x must
	/// exceed 350.
	/// </summary>
	public virtual bool TestForSwipe(float swipeResistance, Direction directionToTest)
	{
		float hitPoint;
		bool result;
		result = false;
		float initialHitPointX;
		hitPoint = GetTriggerHitPoint().x;
		initialHitPointX = this.initialHitPoint.x;
		switch (directionToTest)
		{
		case Direction.Left:
			if (!(hitPoint <= initialHitPointX + swipeResistance))
			{
				result = true;
			}
			break;
		case Direction.Right:
			if (!(hitPoint >= initialHitPointX - swipeResistance))
			{
				result = true;
			}
			break;
		}
		return result;
	}

    public virtual void CheckForSwipe()
    {
        // Both tests run on every frame that hits the collider. Within one gesture, nothing here
        // moves the origin.
        if (TestForSwipe(swipeResistance, Direction.Right))
        {
            dealerManager.NextCase();
        }
        if (TestForSwipe(swipeResistance, Direction.Left))
        {
            dealerManager.PrevCase();
        }
    }

	public virtual bool GetInputLocked()
	{
		bool result;
		result = false;
		// Any one of the three locks is enough to block the raycast and swipes.
		if (inputLockedUntilRelease || inputLocked || purchaseActive)
		{
			result = true;
		}
		return result;
	}

	public virtual void SetPurchaseLock(bool isOn)
	{
		purchaseActive = isOn;
	}

	public virtual void Main()
	{
	}
}
