using UnityEngine;
using System.Collections;

/// <summary>
/// The menu's weapon showcase (the "SimulatorHandler" prefab): its modes, the idle switch to the
/// animated view, the simulator background, and screenshots.
/// </summary>
[System.Serializable]
public class ShowcaseHandler : MonoBehaviour {
	public bool isTakingScreenShot;
	public float animatedOrbitSpeed = 12f; // Degrees a second the idle view turns round the weapon

	private SimManager simHandler;
	private ShowcaseMode previousMode = ShowcaseMode.Lobby;
	private bool trackingTime;
	private GameObject showcaseScene;
	private GameObject simBackground;
	private Transform cameraPivot;
	private Transform simCamera;
	// The prefab's lobby view
	private Vector3 lobbyPivotPosition;
	private Quaternion lobbyPivotRotation;
	private Vector3 lobbyCameraPosition;
	private Texture2D screenshot;
	private Coroutine capture;

	public virtual void Awake () {
		showcaseScene = transform.Find("ShowcaseScene").gameObject;
		simBackground = transform.Find("SimBackground").gameObject;
		cameraPivot = transform.Find("CameraPivot");
		simCamera = cameraPivot.Find("SimCamera");
		lobbyPivotPosition = cameraPivot.localPosition;
		lobbyPivotRotation = cameraPivot.localRotation;
		lobbyCameraPosition = simCamera.localPosition;
	}

	public virtual void Update () {
		// The idle view turns slowly round the weapon
		if (GlobalControl.SHOWCASEMODE == ShowcaseMode.Animated) cameraPivot.Rotate(0f, animatedOrbitSpeed * Time.deltaTime, 0f, Space.World);
	}

	// Called by the SimManager of each weapon loaded into the showcase
	public virtual void LinkSimHandler (SimManager simHandler) {
		this.simHandler = simHandler;
		// The idle clock runs from the weapon's arrival in the lobby
		trackingTime = GlobalControl.SHOWCASEMODE == ShowcaseMode.Lobby;
		simHandler.SetTimeTracker(trackingTime);
	}

	public virtual void ChangeShowcaseMode (ShowcaseMode newMode) {
		// The mode left is kept for ReturnToPreviousMode; the idle switch to Animated repeats
		// every time the idle clock runs out, which changes nothing
		if (newMode != GlobalControl.SHOWCASEMODE) previousMode = GlobalControl.SHOWCASEMODE;
		GlobalControl.SHOWCASEMODE = newMode;

		// The lobby shows the prefab's view: the right side, centred, zoomed out
		if (newMode == ShowcaseMode.Lobby) {
			cameraPivot.localPosition = lobbyPivotPosition;
			cameraPivot.localRotation = lobbyPivotRotation;
			simCamera.localPosition = lobbyCameraPosition;
		}
		simHandler.SetCameraLocks();

		// The idle clock runs in the lobby, and on in the animated view, which a touch leaves
		trackingTime = newMode == ShowcaseMode.Lobby || newMode == ShowcaseMode.Animated;
		simHandler.SetTimeTracker(trackingTime);
	}

	public virtual void ReturnToPreviousMode () {
		ChangeShowcaseMode(previousMode);
	}

	public virtual bool IsShowcaseTrackingTime () {
		return trackingTime;
	}

	public virtual void SetShowcaseSceneActive (bool active) {
		// The showcase's scene, or the simulator's plain background in its place
		showcaseScene.SetActive(active);
		simBackground.SetActive(!active);
		// Back in the showcase, the weapon is shown in the current mode's view
		if (active) ChangeShowcaseMode(GlobalControl.SHOWCASEMODE);
	}

	public virtual void TurnOnSimBackground () {
		SetShowcaseSceneActive(false);
	}

	// Photo mode's picture: the screen as drawn at the end of this frame
	public virtual void CaptureScreen () {
		// The camera holds still from the capture until the screenshot popup has closed
		isTakingScreenShot = true;
		capture = StartCoroutine(ReadScreen());
	}

	// The screen can be read only once the frame is drawn
	private IEnumerator ReadScreen () {
		yield return new WaitForEndOfFrame();
		screenshot = new Texture2D(Screen.width, Screen.height);
		screenshot.ReadPixels(new Rect(0f, 0f, Screen.width, Screen.height), 0, 0);
		screenshot.Apply();
	}

	// The camera's flash after the capture, then the screenshot popup with the picture
	public virtual IEnumerator TriggerScreenshotPopUp () {
		MenuInterface menu = MenuInterface.selfReference;
		yield return capture;
		// The flash ends by bringing up the processing popup, which the screenshot popup replaces
		yield return StartCoroutine(new MenuInterface.PrepareRangeTutorialGenerator(menu).GetEnumerator());
		menu.screenshotPreview.mainTexture = screenshot;
		menu.ToggleProcessing(false);
		menu.HandlePopUp(PanelType.Screenshot, true);
	}

	public virtual void DestroyShowcaseHandler () {
		// The showcase goes, with its camera and weapon, when the menu leaves for a range, the map
		// or the dealer
		GlobalControl.SHOWCASEMODE = ShowcaseMode.NoShowcase;
		// The weapon left keeps its statistics
		if (simHandler)
			((SimWeaponManager)simHandler.GetComponent(typeof(SimWeaponManager))).UpdateWeaponStats();
		Destroy(gameObject);
	}
}
