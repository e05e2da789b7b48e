/*
 * Drives a Unity weapon-simulator scene by reading touch or mouse input every frame and routing
 * each press. A press is first checked against tagged weapon and upgrade colliders; a hit goes to
 * weapon handling or upgrade-category selection, and a miss goes to camera orbit, pinch zoom and
 * pan. Update starts the touch or mouse coroutine, which sets shared flags (released, hitCollider,
 * isMultiTouchActive, pinchWasDetected); the rest of Update reads them to call HandleContact,
 * ProcessInput or HandleRelease, and releaseLocked makes the release reset run once. Pivot, pan
 * and zoom lock flags follow the game and showcase modes and gate the orbit, pan and zoom
 * requests. The component also steps a tutorial from live weapon state each frame, places guide
 * models for it, and plays sounds round-robin over the weapon's audio sources, which GenerateAudio
 * must cache first.
 */
using UnityEngine;
using System.Collections;
using Array = UnityScript.Lang.Array;

[System.Serializable]
public class SimManager : MonoBehaviour {
    #region Class Variables
    /// <summary>
    /// Static, so one setting applies to every instance; Update reads it each frame to choose
    /// HandleMouse over HandleTouch.
    /// </summary>
    public static bool USEMOUSECONTROLS = false;
    private MenuInterface menuInterface;
    /// <summary>
    /// Held true while TapZoom runs and briefly inside EnableSimTriggers; while set, Update skips
    /// HandleContact and HandleRelease waits before the weapon release.
    /// </summary>
    private bool inputLocked = false;
    /// <summary>
    /// Set by LockInputUntilRelease and cleared only in HandleRelease, so it blocks contact
    /// handling and the lobby-to-photo switch for the rest of the current press.
    /// </summary>
    private bool inputLockedUntilRelease = false;
    private bool weaponInteractionLocked = false;
    /// <summary>
    /// Set by CastRay when a press lands on one of the four interactive tags and cleared in
    /// HandleWeaponRelease; while true, Update calls HandleContact instead of ProcessInput and
    /// touch drags do not orbit.
    /// </summary>
    private bool hitCollider = false;
    /// <summary>
    /// Lets the first contact frame of a press capture triggerHit and inputToHandle; later frames
    /// of the same press only compare against them.
    /// </summary>
    private bool hitColliderCached = false;
    private GameObject triggerHit;
    private Vector3 triggerHitPoint;
    /// <summary>
    /// Start point of a drag, compared with triggerHitPoint by the swipe tests; it is recaptured
    /// after a mismatch or a release clears initialHitPointCached.
    /// </summary>
    private Vector3 initialHitPoint;
    /// <summary>
    /// Records that a pinch was seen during the current two-finger press; cleared on release.
    /// </summary>
    private bool pinchWasDetected = false;
    public bool didZoom = false;
    /// <summary>
    /// True while no finger or mouse button is down; every frame it stays true, Update runs the
    /// release branch.
    /// </summary>
    private bool released = false;
    private Vector2 touchPosition;
    /// <summary>
    /// Last tap count from a finished single touch, or 1 while Q is held in mouse mode; exposed
    /// through GetTapCount.
    /// </summary>
    private int singleFingerTaps = 0;
    private bool initialHitPointCached = false;
    /// <summary>
    /// Ensures the body of HandleRelease runs once per release, even though Update starts that
    /// coroutine on every released frame.
    /// </summary>
    private bool releaseLocked = false;
    public bool menuInputOnly = false;
    private bool trackTime = false;
    private BoxCollider[] triggerColliders;
    /// <summary>
    /// Time of the last release or of SetTimeTracker(true); TrackTime measures idle time from it.
    /// </summary>
    private float lastTouchTime = 0;
    private bool isMultiTouchActive = false;
    private bool isBusy = false;
    /// <summary>
    /// Pixel distance between two fingers beyond which panning is refused; replaced in Awake with a
    /// value derived from the screen width.
    /// </summary>
    private float maxPanDistance = 125;

    //Reference distance to maximum pan delta such that 100 is the screen width and 200 is 2* the screen width;

    private SimGUIFunctions controller_gui; //Reference to the GUI manager;
    private SimWeaponManager controller_simWeaponManager; //Reference to the weapon manager;
    private SimCameraControls controllerCameraControls; //Reference to the camera manager;
    private ShowcaseHandler controllerShowcase; //Reference to the showcase manager;
    public static Camera simCamera; //A shortcut to the main camera object;

    //View locks;
    private bool pivotLocked = false;
    private bool zoomLocked = false;
    private bool panLocked = false;

    /// <summary>
    /// This class only ever clears it, on a mismatch and on release.
    /// </summary>
    public static bool OFFSETDONE = false; //Calculated positions should not be offset after the first touch of a new interaction (must release fully and or use another finger first);

    //Tutorial controls;
    private bool isTutorialActive = false;

    //Audio;
    private AudioSource[] audioSources;
    /// <summary>
    /// Advanced before use in GetAudioSource, so with several sources the first sound plays on
    /// index 1.
    /// </summary>
    private int audioCurrentSource = 0;

    //Startup test controls
    private int timeToTriggerShowcase = 10; //How long after touch stops until showcase is activated;

    //Managers and controllers;
    private UIManager uiManager;

    //Refactor
    private bool simTriggersTriggered = false;

    //Reworking input
    private InputAction activeInputAction = InputAction.Released;
    private InputAction inputActionPerformed;
    private TouchHit inputToHandle;

    /// <summary>
    /// Extra delay AnimationWait adds after an animation finishes.
    /// </summary>
    private float animationWaitTime = 0.2f;
    private Transform slidePosA;
    private Transform slidePosB;
    private Transform tapPos;
    private GameObject slideObj;
    private GameObject tapObj;
    private UpgradeModeManager upgradeModeHandler;
    private bool modModeActive = false;
    /// <summary>
    /// Multiplies the pitch while Time.timeScale is below 1, e.g. a reset pitch of 1 becomes 0.7.
    /// </summary>
    private float slowMotionModifier = 0.7f;
    #endregion
    public virtual void Awake () {
        // Screen.width / 7 is integer division, so it truncates first: a 1080-pixel screen gives
        // 154 * 2.5 = 385 pixels.
        maxPanDistance = Screen.width / 7 * 2.5f;
        uiManager = (UIManager) GameObject.Find("UIManager").GetComponent(typeof(UIManager));

        // Looks up the child named Triggers by path under this object; ToBuiltin then turns the
        // UnityScript Array into a typed BoxCollider array.
        GameObject triggerObject = GameObject.Find(gameObject.name + "/Triggers");
        Array tempArray = triggerObject.GetComponentsInChildren(typeof(BoxCollider));
        triggerColliders = (BoxCollider[]) tempArray.ToBuiltin(typeof(BoxCollider));
     }
    public virtual void Start () {
        simCamera = Camera.main;
        controller_gui = (SimGUIFunctions) gameObject.GetComponent(typeof(SimGUIFunctions));
        controller_simWeaponManager = (SimWeaponManager) gameObject.GetComponent(typeof(SimWeaponManager));
        // The showcase handler is found by its clone name and given a back-reference to this
        // manager so it can call in.
        controllerShowcase = (ShowcaseHandler) GameObject.Find("SimulatorHandler(Clone)").GetComponent(typeof(ShowcaseHandler));
        controllerShowcase.LinkSimHandler(this);
        controllerCameraControls = (SimCameraControls) gameObject.GetComponent(typeof(SimCameraControls));
        this.menuInterface = (MenuInterface)GameObject.Find("UI-Master").GetComponent(typeof(MenuInterface));

        //Refactor
        if (!simTriggersTriggered) {
            if (GlobalControl.CURRENTGAMEMODE == GameMode.Menu) {
                simTriggersTriggered = true;
                EnableSimTriggers(false);
            }
        }
    }
    #region CAMERA CONTROL PASSTHROUGHS
    /// <summary>
    /// Frees orbiting only; pan and zoom are left locked.
    /// </summary>
    public virtual void UnlockCamera () {
        pivotLocked = false;
        panLocked = true;
        zoomLocked = true;
    }
    public virtual void LockCameraForMapView () {
        pivotLocked = true;
        panLocked = true;
        zoomLocked = true;
    }
    /// <summary>
    /// Upgrades mode locks everything; otherwise Lobby allows orbit and zoom, Simulator and Photo
    /// allow all three, Animated allows none, and any other showcase mode keeps the current locks.
    /// </summary>
    public virtual void SetCameraLocks () {
        if (GlobalControl.CURRENTGAMEMODE == GameMode.Upgrades) {
                pivotLocked = true;
                panLocked = true;
                zoomLocked = true;

        } else {
            switch (GlobalControl.SHOWCASEMODE) {
                case ShowcaseMode.Lobby:
                    pivotLocked = false;
                    panLocked = true;
                    zoomLocked = false;
                    break;
                case ShowcaseMode.Simulator:
                case ShowcaseMode.Photo:
                    pivotLocked = false;
                    panLocked = false;
                    zoomLocked = false;
                    break;
                case ShowcaseMode.Animated:
                    pivotLocked = true;
                    panLocked = true;
                    zoomLocked = true;
                    break;
            }
        }
    }
    /// <summary>
    /// Pan and zoom locks follow the collider state while the pivot lock is untouched; because both
    /// LockInput calls run in this one call, inputLocked always ends false.
    /// </summary>
    public virtual void EnableSimTriggers (bool enableColldiers) {
        LockInput(true);
        foreach (BoxCollider item in triggerColliders) item.enabled = enableColldiers;
        panLocked = !enableColldiers;
        zoomLocked = !enableColldiers;

        LockInput(false);
    }
    #endregion
    #region AUDIO MANAGEMENT    
    /// <summary>
    /// Caches every AudioSource on the current weapon; GetAudioSource indexes this array, so it
    /// must run before any sound plays.
    /// </summary>
    public virtual void GenerateAudio () {
        Array tempArray = SimWeaponManager.WEAPON.GetComponents(typeof(AudioSource));
        
        audioSources = (AudioSource[]) tempArray.ToBuiltin(typeof(AudioSource));
    }
    #endregion
    #region INPUT MANAGEMENT
    //Input handlers
    public virtual void Update () {
        // A new coroutine starts every frame; it runs synchronously up to its first yield, so the
        // flags it sets are already visible to the checks below in the same frame.
        if (USEMOUSECONTROLS) StartCoroutine(HandleMouse());
        else StartCoroutine(HandleTouch());

        //On release
        if (released) {
            // Started on each released frame, but releaseLocked lets only the first one do the
            // reset work.
            StartCoroutine(HandleRelease());

            //Test code;
            controllerCameraControls.RotatePivot();
            // Each released frame also lets the pivot keep rotating and slow down, with no lock
            // check here.
            controllerCameraControls.SlowPivotRotation();

            // The idle timer runs only in menu mode with no store open and after
            // SetTimeTracker(true).
            if (GlobalControl.CURRENTGAMEMODE == GameMode.Menu && GlobalControl.STOREMODE == StoreMode.NoStore && trackTime)
                TrackTime();
        } else {
            if (!isBusy) {
                // While a press sits on an interactive collider, contact is handled every frame
                // unless input is locked.
                if (hitCollider) {
                    if (!inputLockedUntilRelease && !inputLocked) {
                        HandleContact();
                    }
                } else {
                    ProcessInput();
                    

                }
            }
        }

        // Runs every frame regardless of input state.
        controllerCameraControls.CameraCollision();
    }

    //Input processor
    public virtual void ProcessInput () {
        ShowcaseMode currentShowcaseMode = GlobalControl.SHOWCASEMODE;
        // Computed up front but used only by the lobby case, to allow a pinch to open photo mode.
        bool activatePhotoMode = controllerCameraControls.CheckIfZoomedOut();
            
        // Two fingers down stop any leftover camera drift before orbit and zoom are handled.
        if (isMultiTouchActive) controllerCameraControls.KillInertia();

        //Do not allow camera control while taking screenshots;
        if (!controllerShowcase.isTakingScreenShot) {
            switch (currentShowcaseMode) {
                case ShowcaseMode.Photo:
                    if (!pivotLocked) controllerCameraControls.RotatePivot(); //Perform a camera orbit
                    break;

                case ShowcaseMode.Animated:
                    //Return to lobby view
                    if (!uiManager.DidAnyPointerHitUI() && controllerShowcase.IsShowcaseTrackingTime()) {
                        LockInputUntilRelease();
                        controllerShowcase.ReturnToPreviousMode();
                    }
                    break;

                case ShowcaseMode.Lobby:
                    if (GlobalControl.STOREMODE == StoreMode.NoStore) {
                        // Lobby switches to photo mode only after a pinch during the current
                        // two-finger press, when the camera reports it is zoomed out and input is
                        // free.
                        if (!inputLocked && !inputLockedUntilRelease && isMultiTouchActive && pinchWasDetected) {
                            if (activatePhotoMode) controllerShowcase.ChangeShowcaseMode(ShowcaseMode.Photo);
                        }
                    }
                    if (!pivotLocked) controllerCameraControls.RotatePivot(); //Perform a camera orbit
                    break;

                case ShowcaseMode.Simulator:
                    if (!pivotLocked) controllerCameraControls.RotatePivot(); //Perform a camera orbit
                    break;
            }
        }
    }

    /// <summary>
    /// Turning tracking on also restarts the idle clock, so the showcase cannot fire at once from
    /// an old timestamp.
    /// </summary>
    public virtual void SetTimeTracker (bool trackSimTime) {
        trackTime = trackSimTime;
        if (trackSimTime) lastTouchTime = Time.time;
    }

    /// <summary>
    /// With lastTouchTime 100 and timeToTriggerShowcase 10, the animated showcase is requested once
    /// Time.time passes 110.
    /// </summary>
    public virtual void TrackTime () {
        //Switch the mode if too much time has passed;
        if (Time.time > lastTouchTime + timeToTriggerShowcase) {
            controllerShowcase.ChangeShowcaseMode(ShowcaseMode.Animated);
        }
    }

    //Touch input handler
    public virtual IEnumerator HandleTouch () {
        //Check for touches
        int touchCount = Input.touchCount;

        //On release
        if (touchCount == 0) {
            // No touches counts as a release; the release branch of Update handles the reset.
            isMultiTouchActive = false;
            released = true;
        } else {
            
            // One finger: its phase decides between hit testing, stopping drift, orbiting and
            // double-tap handling.
            if (touchCount == 1) {
                isMultiTouchActive = false;
                Touch touch1 = Input.GetTouch(0);

                switch (touch1.phase) {
                    //When the first finger touches the screen;
                    case TouchPhase.Began:
                        released = false;
                        releaseLocked = false;
                        // Cleared before the ray cast so a press that misses every interactive tag
                        // leaves it false.
                        hitCollider = false;

                        CastRay(touch1.position);
                        break;
                    //If the finger hasn't moved yet
                    case TouchPhase.Stationary:
                        // A finger held still off the UI and off any collider stops camera drift.
                        if (!uiManager.DidAnyPointerHitUI() && !hitCollider) controllerCameraControls.KillInertia(); //Cease motion              
                        break;

                    //If dragging, then we inititate a pan sequence test if it has been detected;
                    case TouchPhase.Moved:
                        // Dragging off the UI and off colliders orbits by the finger's pixel
                        // delta, unless orbiting is locked.
                        if (!uiManager.DidAnyPointerHitUI() && !hitCollider && !pivotLocked) controllerCameraControls.OrbitView(touch1.deltaPosition); //3d style camera orbit
                        break;
                    //if the finger lifts from the screen
                    case TouchPhase.Ended:
                    case TouchPhase.Canceled:
                        // A double tap off the UI and off colliders, outside upgrades, with no
                        // store and tutorial progress past TUTPROGRESS_SIM, opens photo mode from
                        // the lobby and then waits for the tap zoom to finish.
                        if (GlobalControl.CURRENTGAMEMODE != GameMode.Upgrades) {
                            if (GlobalControl.STOREMODE == StoreMode.NoStore) {
                                //If the tutorial is past the drag intro;
                                if (menuInterface.GetTutorialHandler().tutorialEventIndex >= GlobalControl.TUTPROGRESS_SIM) {
                                    if (!uiManager.DidAnyPointerHitUI()) {
                                        singleFingerTaps = touch1.tapCount;

                                        //Zoom into Photo Mode
                                        if ((!hitCollider) && singleFingerTaps == 2) {
                                            //Trigger Photo Mode
                                            if (GlobalControl.SHOWCASEMODE == ShowcaseMode.Lobby) {
                                                controllerShowcase.ChangeShowcaseMode(ShowcaseMode.Photo);
                                            }
                                            //Trigger Zoom
                                            yield return StartCoroutine(TriggerTapZoom());
                                        }
                                    }
                                }
                                
                            }
                        }
                        break;
                }
            } else {
                // Two or more fingers: release flags are cleared so the release branch does not
                // run during the gesture.
                releaseLocked = false;
                released = false;
            
                controllerCameraControls.KillInertia();

                //Tutorial drag stepper;
                if (menuInterface.GetTutorialHandler().tutorialEventIndex >= GlobalControl.TUTPROGRESS_SIM && !menuInputOnly) {
                    // Multi-touch camera control needs tutorial progress and must not be limited
                    // to menu input; otherwise isMultiTouchActive keeps its previous value.
                    isMultiTouchActive = true;
                    HandleMultiTouch();
                }
                
                
            }
            
            
        }
    }

    public virtual IEnumerator HandleMouse () {

        // Stored so CastRay and HandleContact see the same screen point this frame.
        touchPosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

        if (Input.GetMouseButtonDown(0)) {
            releaseLocked = false;
            released = false;
            hitCollider = false;

            CastRay(touchPosition);
        }

        if (Input.GetMouseButtonUp(0)) {
            released = true;
        }

        //An attempt to isolate why zoom fire works intermittantly for testing whether or mouse controls are relevant; Confirmed relevancy
        if (!uiManager.DidAnyPointerHitUI()) {
            if (Input.GetMouseButtonDown(1) && GlobalControl.CURRENTGAMEMODE != GameMode.Upgrades) {
                //If the tutorial is past the drag intro;
                if (menuInterface.GetTutorialHandler().tutorialEventIndex >= GlobalControl.TUTPROGRESS_SIM) {
                    //Trigger Photo Mode
                    if (GlobalControl.SHOWCASEMODE == ShowcaseMode.Lobby) {
                        controllerShowcase.ChangeShowcaseMode (ShowcaseMode.Photo);
                    }
                    //Trigger Zoom
                    yield return StartCoroutine(TriggerTapZoom());
                }

            }
            

            //On Test for slow motion
            if (Input.GetKeyDown("q")) {
                singleFingerTaps = 1;
            }
            if (Input.GetKeyUp("q")) {
                singleFingerTaps = 0;
            }

            // Mouse axis values are small per-frame amounts, so they are scaled by 12 to resemble
            // touch pixel deltas for OrbitView.
            if (Input.GetMouseButton(0) && !hitCollider && !pivotLocked) {
                Vector2 deltaPos = new Vector2(Input.GetAxis("Mouse X") * 12, Input.GetAxis("Mouse Y") * 12);
                controllerCameraControls.OrbitView(deltaPos);
            }
        }
    }

    /// <summary>
    /// Casts up to 200 units from the camera; only the four tags below set hitCollider, and the
    /// caller is responsible for clearing it before the cast.
    /// </summary>
    public virtual void CastRay (Vector2 touchPos) {
        RaycastHit hit = new RaycastHit();

        if (Physics.Raycast(simCamera.ScreenPointToRay(touchPos), out hit, 200)) {
            GameObject itemHit = hit.collider.gameObject;
            switch (itemHit.tag) {
                case "WeaponCollider":
                case "AttachmentCollider":
                case "UpgradePoint":
                case "PRail":
                    hitCollider = true;
                    break;
            }
        } 
    }

    /// <summary>
    /// Runs every frame of a press that began on an interactive collider, re-casting the ray to
    /// follow the finger or mouse.
    /// </summary>
    public virtual void HandleContact () {
        string currentTag = "";

        releaseLocked = false;

        if (USEMOUSECONTROLS) touchPosition = (Vector2) Input.mousePosition;
        else touchPosition = Input.GetTouch(0).position;

        //Cast a ray and store the information in a RaycastHit object on some kind of GUI element or weapon element
        RaycastHit hit = new RaycastHit();

        if (Physics.Raycast(simCamera.ScreenPointToRay(touchPosition), out hit, 200)) {
            // The hit point is stored with x and z swapped and y kept, so a hit at (1, 2, 3) is
            // stored as (3, 2, 1); the getters and swipe tests read this swapped form.
            triggerHitPoint = new Vector3(hit.point.z, hit.point.y, hit.point.x);

            //Test the flag for recaching the hit point
            if (!initialHitPointCached) {
                initialHitPointCached = true;
                initialHitPoint = triggerHitPoint;
                controllerCameraControls.KillInertia();
            }
            
            // The touched object and its category are fixed once per press, so sliding onto
            // another tagged object does not change the action.
            if (!hitColliderCached) {
                hitColliderCached = true;
                triggerHit = hit.collider.gameObject;
                currentTag = triggerHit.tag;

                //Handle any collider types distinctly
                if (currentTag == "WeaponCollider" || currentTag == "AttachmentCollider") { 
                    inputToHandle = TouchHit.Weapon;
                }
                else if (currentTag == "UpgradePoint" || currentTag == "PRail") {
                    inputToHandle = TouchHit.GUI;
                }
            }

            // Names are compared, so leaving the captured object only resets the drag start for
            // recapture on the next matching frame; nothing is triggered.
            if (triggerHit.name != hit.collider.gameObject.name) {
                HandleMismatch();
            } else {
                switch (inputToHandle) {
                    case TouchHit.Weapon :
                        // Weapon down handling repeats each frame of the press while menu-only
                        // mode, input and weapon locks are all off.
                        if (!menuInputOnly && !inputLocked && !weaponInteractionLocked) {
                            controller_simWeaponManager.HandleDown(); //Trigger weapon behaviours only on items tagged 'AttachmentCollider'
                        }

                        break;
                    case TouchHit.GUI :
                        //Also on attachments, an upgrade slot, etc.
                        if (!inputLocked) {
                            // Locking until release makes GUI contact fire once per press even
                            // though HandleContact runs every frame.
                            LockInputUntilRelease();
                            HandleGUIContact(); //Trigger GUI behaviours only on items tagged 'PRail' and 'UpgradePoint'
                        }

                        break;
                }
            }
        } else {
            HandleMismatch();
        }
    }

    /// <summary>
    /// Maps the touched rail or upgrade point to a category name and passes it to the handler given
    /// through RegisterModModeHandler; connection types not listed leave the name null.
    /// </summary>
    public virtual void HandleGUIContact () {
        string selectedPartType = null;

        if (GlobalControl.STOREMODE == StoreMode.NoStore && !uiManager.DidAnyPointerHitUI()) {
            GameObject GUIObjectHit = GetTriggerObjectHit();

            //Handle customization points (RIS Rails);
            switch (GUIObjectHit.tag) {

                case "PRail":
                    controller_gui.SetAttachmentIndex(GUIObjectHit);

                    AttachmentConnectionType activeConnectionType = controller_gui.GetActiveConnectionType();

                    // Picatinny rails split by side: an upward rail means scopes, any other
                    // direction means accessories.
                    if (activeConnectionType == AttachmentConnectionType.Barrel) selectedPartType = "Barrel";
                    else if (activeConnectionType == AttachmentConnectionType.Stock) selectedPartType = "Stocks";
                    else if (activeConnectionType == AttachmentConnectionType.Magazine) selectedPartType = "Magazines";
                    else if (activeConnectionType == AttachmentConnectionType.Picatinny) {
                        if (controller_gui.GetActiveRailDirection() == Direction.Up) selectedPartType = "Scopes";
                        else selectedPartType = "Accessories";
                    }
                    
                    break;
                //Handle mod points
                case "UpgradePoint":
                    controller_gui.SetUpgradeAttachmentIndex(GUIObjectHit);

                    //Slot by category
                    if (GUIObjectHit.name.Contains("Warsaw")) selectedPartType = "Warsaw";
                    else selectedPartType = "Modpoint";
                    
                    break;
            }

            upgradeModeHandler.TouchCategorySelected(selectedPartType);
        }
    }

    /// <summary>
    /// Resets the drag start so the next frame that hits the captured object records a fresh start
    /// point.
    /// </summary>
    public virtual void HandleMismatch () {
        
        OFFSETDONE = false;
        initialHitPointCached = false;
    }
    
    /// <summary>
    /// Per-release reset; the first call after a release clears gesture state, and later calls in
    /// the same release do nothing until a new press clears releaseLocked.
    /// </summary>
    public virtual IEnumerator HandleRelease () {
        if (!releaseLocked) {
            releaseLocked = true;

            OFFSETDONE = false;
            pinchWasDetected = false;
            isMultiTouchActive = false;
            inputLockedUntilRelease = false;
            // Refreshes the idle clock so TrackTime counts from the moment the finger lifted.
            lastTouchTime = Time.time;

            // Waits out any input lock, such as a running tap zoom, before finishing the weapon
            // release.
            if (hitCollider) {
                while (inputLocked) yield return null;
                //Triggers the functions that check for an action to be performed for any input
                HandleWeaponRelease(); //Only interacts with "AttachmentCollider" tagged items
            }
            
            // A zoom during the press is completed once on release and the flag cleared for the
            // next press.
            if (didZoom) {
                didZoom = false;
                StartCoroutine(controllerCameraControls.OnZoomComplete());
            }
        }
    }

    /// <summary>
    /// Clears all per-press hit state so the next press re-casts, re-caches and re-classifies.
    /// </summary>
    public virtual void HandleWeaponRelease () {
        initialHitPointCached = false;
        hitCollider = false;
        hitColliderCached = false;

        controller_simWeaponManager.HandleRelease(); //Triggers the functions that check for an action to be performed for any raycast hit
    }
    #endregion
    #region ACCESSORS
    public virtual void LockWeaponInteraction (bool lockInteraction) {
        weaponInteractionLocked = lockInteraction;
    }

    /// <summary>
    /// Returns an empty name before any object has been hit.
    /// </summary>
    public virtual string GetTriggerHit () {
        if (triggerHit != null) return triggerHit.name;
        return string.Empty;
    }

    public virtual GameObject GetTriggerObjectHit () {
        if (triggerHit != null) return triggerHit;
        return null;
    }

    #region Trigger Hit Points
    /// <summary>
    /// The stored Vector3 converts to Vector2 by dropping z, so x here is the hit's world z and y
    /// is world y.
    /// </summary>
    public virtual Vector2 GetTriggerHitPoint () {
        return triggerHitPoint;
    }

    /// <summary>
    /// The swapped point is converted into this object's local space, then z is dropped on return.
    /// </summary>
    public virtual Vector2 GetTriggerHitLocalPoint () {
        return transform.InverseTransformPoint(triggerHitPoint);
    }

    /// <summary>
    /// Because of the swap, this is the hit's world x.
    /// </summary>
    public virtual float GetTriggerHitPointZ () {
        return triggerHitPoint.z;
    }
    #endregion
    
    public virtual void LockInput (bool @lock) {
        inputLocked = @lock;
    }

    public virtual void LockInputUntilRelease () {
        inputLockedUntilRelease = true;
    }
    #endregion
    #region ANIMATION FUNCTIONS (OBSOLETE)
    /// <summary>
    /// Waits while a legacy animation plays on the object, if it has one, then a further
    /// animationWaitTime seconds.
    /// </summary>
    public virtual IEnumerator AnimationWait (GameObject animatedObject) {
        
        if (animatedObject.animation) {
            while (animatedObject.animation.isPlaying) {
                yield return null;
            }
        }
        yield return new WaitForSeconds(animationWaitTime);
    }
    #endregion
    public virtual Direction GetActiveViewSide () {
        return controllerCameraControls.GetActiveSide();
    }

    #region INPUT & ZOOM FUNCTIONS
    /// <summary>
    /// Holds the tap count of the last finished single touch, so it stays until the next touch ends
    /// or Q changes it.
    /// </summary>
    public virtual int GetTapCount () {
        return singleFingerTaps;
    }

    //Tap triggered zoom
    public virtual IEnumerator TriggerTapZoom () { //While loops in iTween callbacks were causing unity to freeze
        // Input is locked for the whole zoom, which also makes HandleRelease wait; didZoom makes
        // the next release call OnZoomComplete.
        if (!zoomLocked) {
            LockInput(true);
            yield return StartCoroutine(controllerCameraControls.TapZoom());
            if (!didZoom) didZoom = true;
            LockInput(false);
        } 
    }
    #endregion 

    public virtual Vector3 GetInitialHitPoint() { return initialHitPoint; }
    public virtual void RecacheInitialHitPoint() { initialHitPointCached = false; }
    /// <summary>
    /// Any time scale other than 1 returns to 1; exactly 1 drops to 0.33.
    /// </summary>
    public virtual void ToggleSlowMo () {
        if (Time.timeScale != 1) Time.timeScale = 1;
        else Time.timeScale = 0.33f;
    }

    #region CAMERA MODIFICATION
    #region Multitouch
    /// <summary>
    /// Uses only the first two touches, and only on frames where both are moving.
    /// </summary>
    public virtual void HandleMultiTouch () {
        Touch touch1 = Input.GetTouch(0);
        Touch touch2 = Input.GetTouch(1);

        //Is either touch moving (this is an alternative to a "started" track which might be better fo rboth checks than the started for a weapon interaction)
        bool isTouchMoving = false;
        if (touch1.phase == TouchPhase.Moved && touch2.phase == TouchPhase.Moved) isTouchMoving = true;

        if (isTouchMoving) {
            //Calc delta;
            float touchDelta = GetTouchDelta(touch1, touch2);

            //Handle Zoom
            bool triggerZoom = controllerCameraControls.CheckForPinch(touchDelta); //Just gestured a pinch zoom
            // A pinch zooms only in photo and simulator modes, but is still recorded in the lobby,
            // where ProcessInput uses it to open photo mode.
            if (triggerZoom) {
                //Store that zoom has been detected since release
                pinchWasDetected = true;

                //Trigger the pinch zoom
                switch (GlobalControl.SHOWCASEMODE) {
                    case ShowcaseMode.Photo:
                    case ShowcaseMode.Simulator:
                        if (!zoomLocked) {
                            didZoom = true;
                            controllerCameraControls.PinchZoom(touchDelta);
                        }
                        break;
                }
            }

            //Handle Pan
            if (!triggerZoom && !panLocked) {
                // Panning needs a non-pinch gesture with fingers closer than maxPanDistance; it
                // pans around the midpoint using the first finger's delta.
                if (Vector2.Distance(touch1.position, touch2.position) < maxPanDistance) {
                    controllerCameraControls.HandleCameraPan(Vector2.Lerp(touch1.position, touch2.position, 0.5f), touch1.deltaPosition);
                }
            }

        }
    }

    /// <summary>
    /// Change in finger spread since last frame: fingers now 300 pixels apart that were 280 apart
    /// give +20 (spreading); a negative value means pinching together.
    /// </summary>
    public virtual float GetTouchDelta (Touch touch1, Touch touch2) {
        //CALCULATE PINCH DISTANCE DELTA
        //Find the position of both touches in the previous frame
        Vector2 touchPos1 = touch1.position;
        Vector2 touchPos2 = touch2.position;

        Vector2 prevTouchPos1 = touch1.position - touch1.deltaPosition;
        Vector2 prevTouchPos2 = touch2.position - touch2.deltaPosition;

        //Find the magnitude of the vector (distance) between the touches in each frame;
        float touchDelta = (touchPos1 - touchPos2).magnitude;
        float prevTouchDelta = (prevTouchPos1 - prevTouchPos2).magnitude;

        //Return the delta between the two distances;
        return (touchDelta - prevTouchDelta);
    }
    #endregion

    #region Passthrough
    /// <summary>
    /// Each lock is flipped on its own, so if only one was set they swap; drift stops whenever
    /// orbiting becomes locked.
    /// </summary>
    public virtual void ToggleCameraInput () {
        zoomLocked = !zoomLocked;
        pivotLocked = !pivotLocked;
        if (pivotLocked) controllerCameraControls.KillInertia();
    }
    #endregion
    #endregion 
    #region TOUCH GESTURE TESTING
    /// <summary>
    /// Compares the current swapped hit point with the drag start: with resistance 0.5 and start y
    /// 1.0, Up needs y above 1.5 and Down needs y below 0.5; Left and Right use x, which holds the
    /// world z, with Left meaning larger.
    /// </summary>
    public virtual bool TestForSwipe (float swipeResistance, Direction directionToTest) {
        float deltaToTest = 0;
        bool didSwipe = false;
        float valueToTestAgainst = 0;

        switch (directionToTest) {
            case Direction.Up:
            case Direction.Down:
                if (GlobalControl.debugDisplay) Debug.Log("Direction " + directionToTest + " shows a TriggerHitPoint of " + GetTriggerHitPoint().y + " and initialHit is " + initialHitPoint.y);
                deltaToTest = GetTriggerHitPoint().y;
                valueToTestAgainst = initialHitPoint.y;
                break;
            case Direction.Left:
            case Direction.Right:
                deltaToTest = GetTriggerHitPoint().x;
                valueToTestAgainst = initialHitPoint.x;
                break;
        }
        switch (directionToTest) {
            case Direction.Up:
            case Direction.Left:
                if (deltaToTest > valueToTestAgainst + swipeResistance) didSwipe = true;
                break;
            case Direction.Down:
            case Direction.Right:
                if (deltaToTest < valueToTestAgainst - swipeResistance) didSwipe = true;
                break;
        }

        return didSwipe;
    }

    /// <summary>
    /// Same test on the stored z, which holds the world x; Left means larger, Right means smaller,
    /// and Up or Down compare zero with zero plus or minus resistance.
    /// </summary>
    public virtual bool TestForSwipeZ (float swipeResistance, Direction directionToTest) {
        float deltaToTest = 0;
        bool didSwipe = false;
        float valueToTestAgainst = 0;

        switch (directionToTest) {
            case Direction.Left:
            case Direction.Right:
                deltaToTest = GetTriggerHitPointZ();
                valueToTestAgainst = initialHitPoint.z;
                break;
        }
        switch (directionToTest) {
            case Direction.Left:
                if (deltaToTest > valueToTestAgainst + swipeResistance) didSwipe = true;
                break;
            case Direction.Right:
                if (deltaToTest < valueToTestAgainst - swipeResistance) didSwipe = true;
                break;
        }
        if (didSwipe) Debug.Log("Swipe " + directionToTest + " detected along Z");

        return didSwipe;
    }
    #endregion

    #region TUTORIAL FUNCTIONS

    #region Tutorial Internal Controls  
    /// <summary>
    /// Starts the endless tutorial when turning on and tears it down when turning off.
    /// </summary>
    public virtual void ToggleTutorial () {
        isTutorialActive = !isTutorialActive;
        
        if (isTutorialActive) RunEndlessTutorial();
        else EndTutorial();
    }

    /// <summary>
    /// Returns the first step at or after minStep whose criteria pass, or -1 when none pass or
    /// minStep is past the last step.
    /// </summary>
    public virtual int GetTutorialStep (int minStep) {
        int activeTutorialStep = -1;

        for (int i = minStep; i < controller_simWeaponManager.tutorialSteps.Length; i++) {
            if (CheckTutorialCriteria(i)) {
                activeTutorialStep = i;
                break;
            }
        }
        return activeTutorialStep;
    }

    /// <summary>
    /// Requirements are checked in order and the first unmet one rejects the step; a step with no
    /// requirements always passes.
    /// </summary>
    public virtual bool CheckTutorialCriteria (int step) {
        int validTest;

        if (controller_simWeaponManager.tutorialSteps[step].requiresAmmo && controller_simWeaponManager.GetAmmo() <= 0) validTest = 0;
        else if (controller_simWeaponManager.tutorialSteps[step].requiresAntiAmmo && controller_simWeaponManager.GetAmmo() > 0) validTest = 0;
        else if (controller_simWeaponManager.tutorialSteps[step].requireNotFireTap && controller_simWeaponManager.isFiring) validTest = 0;
        else if (controller_simWeaponManager.tutorialSteps[step].requireRelease && !controller_simWeaponManager.slideClass.releaseEngaged) validTest = 0;
        else if (controller_simWeaponManager.tutorialSteps[step].requireAntiRelease && controller_simWeaponManager.slideClass.releaseEngaged) validTest = 0;
        
        else if (controller_simWeaponManager.tutorialSteps[step].requiresChamberState && !CompareTutorialChamber(step)) validTest = 0;
        else if (controller_simWeaponManager.tutorialSteps[step].requiresSlideState && !CompareTutorialSlide(step)) validTest = 0;
        else if (controller_simWeaponManager.tutorialSteps[step].requiresHammerState && !CompareTutorialHammer(step)) validTest = 0;

        else validTest = 1;

        return (validTest == 1);
    }

    /// <summary>
    /// Passes when the chamber state equals any listed state; an empty list never passes.
    /// </summary>
    public virtual bool CompareTutorialChamber (int step) {
        for (int i = 0; i < controller_simWeaponManager.tutorialSteps[step].requiredChamberStates.Length; i++) if (controller_simWeaponManager.receiverProperties.chamberState == controller_simWeaponManager.tutorialSteps[step].requiredChamberStates[i]) return true;

        return false;
    }

    public virtual bool CompareTutorialSlide (int step) {
        for (int i = 0; i < controller_simWeaponManager.tutorialSteps[step].requiredSlideStates.Length; i++) if (controller_simWeaponManager.slideClass.position == controller_simWeaponManager.tutorialSteps[step].requiredSlideStates[i]) return true;
        return false;
    }

    public virtual bool CompareTutorialHammer (int step) {
        for (int i = 0; i < controller_simWeaponManager.tutorialSteps[step].requiredHammerStates.Length; i++) if (controller_simWeaponManager.hammerClass.hammerState == controller_simWeaponManager.tutorialSteps[step].requiredHammerStates[i]) return true;
        return false;
    }

    /// <summary>
    /// Any exception, such as a step index out of range, shows fallback text instead.
    /// </summary>
    public virtual void UpdateTutorialText (int step) {
        try {
            controller_gui.SetTutorialText(controller_simWeaponManager.tutorialSteps[step].stepText);
        } catch (System.Exception) {
            controller_gui.SetTutorialText("Tutorial Error");
        }
    }
    #endregion
    #region Tutorial Execution 
    /// <summary>
    /// Runs the tutorial so that reload or slide-release steps stop it from going back to earlier
    /// steps.
    /// </summary>
    public virtual void RunTutorial () {
        isTutorialActive = true;
        controller_gui.ShowTutorialText(true);
        StartCoroutine(RunTutorial (false));
    }

    /// <summary>
    /// Runs the tutorial so it keeps re-checking from step 0 every frame.
    /// </summary>
    public virtual void RunEndlessTutorial () {
        isTutorialActive = true;
        controller_gui.ShowTutorialText(true);
        StartCoroutine(RunTutorial (true));
    }

    /// <summary>
    /// One loop pass per frame: show the current step's text and guide model, then pick the next
    /// step from the weapon's new state.
    /// </summary>
    public virtual IEnumerator RunTutorial (bool isEndless) {
        int step = GetTutorialStep(0);
        // With no matching step the tutorial ends at once: the flag is cleared and the text hidden.
        if (step < 0) { EndTutorial(); yield break; }
        // While true, each frame rescans from step 0 so the tutorial can fall back to earlier
        // steps; a reload or slide-release step in non-endless mode clears it, after which
        // scanning starts at the current step.
        bool isReversable = true;

        while (step >= 0) {
            UpdateTutorialText(step);

            //Show top priority - if safety is engaged, disable SimTUt
            if (controller_simWeaponManager.safetyProperties.safetyEngaged) {
                // Safety on overrides every step and removes the guide model.
                controller_gui.SetTutorialText("Turn safety off.");
                SetTutorialModel(SimTutModel.None);
            } else {
                switch (controller_simWeaponManager.tutorialSteps[step].stepType) {
                    case TutorialStepType.Fire:
                        // The tap marker is created once and then moved to the trigger marker each
                        // frame.
                        if (!tapObj) SetTutorialModel(SimTutModel.Tap);

                        //Bring the trigger pos into play;
                        if (!tapPos) tapPos = GameObject.Find("TTriggerPos").transform;

                        if (tapObj && tapPos) tapObj.transform.position = tapPos.position;
                        
                        break;
                    
                    case TutorialStepType.Slide:
                    case TutorialStepType.SlideBack:
                    case TutorialStepType.SlideForward:
                        if (!slideObj) SetTutorialModel(SimTutModel.Arrow);

                        if (!slidePosA) slidePosA = GameObject.Find("TSlidePosA").transform;
                        if (!slidePosB) slidePosB = GameObject.Find("TSlidePosB").transform;

                        if (slidePosA && slidePosB && slideObj) {
                            // Phase repeats every two seconds of real time, so slow motion does
                            // not change it; at phase 0.5, lt is 0.5 and the arrow sits at 1 -
                            // 0.125 - 0.002 = 0.873 of the way from A to B, easing out toward B.
                            float lt = 1 - Time.realtimeSinceStartup * 0.5f % 1;

                            slideObj.transform.position = Vector3.Lerp(slidePosA.position, slidePosB.position, 1 - lt * lt * lt - 0.002f);
                            slideObj.transform.LookAt(slidePosB);
                        }
                        break;
                    case TutorialStepType.HandleUp:
                        SetTutorialModel(SimTutModel.None);
                        break;
                    case TutorialStepType.HandleDown:
                        SetTutorialModel(SimTutModel.None);
                        break;
                    case TutorialStepType.Reload:
                        // Reaching a reload step in non-endless mode stops scans from restarting
                        // at step 0.
                        if (isReversable && !isEndless) isReversable = false;
                        
                        // Called every frame of this step, so the arrow is rebuilt and the reload
                        // markers are looked up again each frame.
                        SetTutorialModel(SimTutModel.Arrow);

                        if (!slideObj) SetTutorialModel(SimTutModel.Arrow);

                        if (!slidePosA) slidePosA = GameObject.Find("TReloadPosA").transform;
                        if (!slidePosB) slidePosB = GameObject.Find("TReloadPosB").transform;

                        if (slidePosA && slidePosB && slideObj) {
                            float rlt = 1 - Time.realtimeSinceStartup * 0.5f % 1;

                            slideObj.transform.position = Vector3.Lerp(slidePosA.position, slidePosB.position, 1 - rlt * rlt * rlt - 0.002f);
                            slideObj.transform.LookAt(slidePosB);
                        }
                        break;
                    case TutorialStepType.SlideRelease:
                        // Reaching slide release in non-endless mode also stops scans from
                        // restarting at step 0.
                        if (isReversable && !isEndless) isReversable = false;
                        
                        if (!tapObj) SetTutorialModel(SimTutModel.Tap);
                        if (!tapPos) tapPos = GameObject.Find("TReleasePos").transform;

                        if (tapObj && tapPos) tapObj.transform.position = tapPos.position;
                        break;
                }
            }

            // Waits one frame so the weapon state can change before the next step is chosen.
            yield return null;

            if (isReversable) {
                step = GetTutorialStep(0);
            } else {
                step = GetTutorialStep(step);
            }

            // Stopping via ToggleTutorial or EndTutorial ends the loop on its next frame.
            if (!isTutorialActive) {
                break;
            }
        }
        
        // If the loop ended because no step matched, the tutorial is switched off through
        // ToggleTutorial, which clears the model and text.
        if (isTutorialActive) ToggleTutorial();
        controller_gui.ShowTutorialText(false);
    }

    /// <summary>
    /// Keeps at most one guide model: both existing models are destroyed and their cached marker
    /// positions cleared, then only the requested one is loaded; None leaves nothing.
    /// </summary>
    public virtual void SetTutorialModel (SimTutModel newModel) {
        //DELETE THE OLD
        if (slideObj) {
            Object.Destroy(slideObj);
            slidePosA = null;
            slidePosB = null;
        }
        if (tapObj)  {
            Object.Destroy(tapObj);
            tapPos = null;
        }

        //GENERATE THE NEW
        switch (newModel) {
            case SimTutModel.Arrow :
                slideObj = (GameObject) Object.Instantiate(Resources.Load ("Tutorial/Prefabs/TutorialArrow"));
                break;
            case SimTutModel.Tap :
                tapObj = (GameObject) Object.Instantiate(Resources.Load ("Particles/PS_Tutorial_Tap"));
                break;
        }
    }

    /// <summary>
    /// Clears the active flag, removes any guide model and hides the text.
    /// </summary>
    public virtual void EndTutorial () {
        isTutorialActive = false;
        SetTutorialModel(SimTutModel.None);
        controller_gui.ShowTutorialText(false);
    }

    public virtual bool GetTutorialActive () {
        return isTutorialActive;
    }
    #endregion
    #endregion 

    #region MODMODE CONTROLS OBSOLETE
    /// <summary>
    /// Mod mode hides the sim triggers, shows indicators and locks input behind the ribbon; turning
    /// it off reverses all three.
    /// </summary>
    public virtual void ToggleModMode () {
        modModeActive = !modModeActive;
        
        controller_gui.ToggleSimTriggers(!modModeActive);
        controller_gui.SetIndicatorDisplay(modModeActive);
        menuInterface.LockInputBehindRibbon(modModeActive);
    }
    /// <summary>
    /// Supplies the handler HandleGUIContact reports selected categories to.
    /// </summary>
    public virtual void RegisterModModeHandler (UpgradeModeManager newHandler) {
        upgradeModeHandler = newHandler;
    }
    #endregion 

    #region AUDIO FUNCTIONS
    /// <summary>
    /// Pitch is reset to 1 by GetAudioSource and slowed to 0.7 in slow motion; a null clip still
    /// advances the source index but plays nothing.
    /// </summary>
    public virtual void PlaySound (AudioClip clipToPlay) {
        if (GlobalControl.AUDIO_DISABLE_SFX) return;
        AudioSource audioToUse = GetAudioSource();

        if (Time.timeScale < 1) audioToUse.pitch *= slowMotionModifier;

        if (clipToPlay != null) {
            audioToUse.clip = clipToPlay;
            audioToUse.Play(); 
        }
    }

    /// <summary>
    /// With deviation 0.1 the pitch is random in 0.9 to 1.1, and in slow motion 0.63 to 0.77.
    /// </summary>
    public virtual void PlaySoundWithPitchShift (AudioClip clipToPlay, float pitchDeviation) {
        if (GlobalControl.AUDIO_DISABLE_SFX) return;
        AudioSource audioToUse = GetAudioSource();

        //parameterize pitch shift here
        audioToUse.pitch = Random.Range(1 - pitchDeviation, 1 + pitchDeviation);

        if (Time.timeScale < 1) audioToUse.pitch *= slowMotionModifier;

        audioToUse.clip = clipToPlay;
        audioToUse.Play();
    }

    /// <summary>
    /// Round-robin over the cached sources: with three sources the index goes 0, 1, 2, 0, and a
    /// single source always reuses index 0; the pitch is reset so earlier shifts do not carry over.
    /// </summary>
    public virtual AudioSource GetAudioSource () {
        if (audioCurrentSource + 1 >= audioSources.Length)
            audioCurrentSource = 0;
        else
            audioCurrentSource = audioCurrentSource + 1;

        //reset pitch
        audioSources[audioCurrentSource].pitch = 1;

        return audioSources[audioCurrentSource];
    }
    
    #endregion
}
