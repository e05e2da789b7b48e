using UnityEngine;
using Xunit;

// The menu's weapon showcase: the camera's orbit, zoom and pan, the showcase modes and photo
// mode's screenshot, driven by the player's fingers through the weapon's SimManager.
public class ShowcaseTests : Play
{
	MenuInterface menu;
	Transform pivot;
	Transform cam;
	static readonly Vector2 Empty = new Vector2(150f, 520f); // a spot of the screen away from the weapon

	void ShowcaseUp()
	{
		Engine.LoadScene("Init");
		Engine.RunSeconds(2f);
		menu = MenuInterface.selfReference;
		// A player past the simulator's drag intro, no store open, the pistol in the showcase
		Player.Instance.tutorialStage = GlobalControl.TUTPROGRESS_SIM;
		GlobalControl.STOREMODE = StoreMode.NoStore;
		GlobalControl.ACTIVEWEAPON = GlobalControl.weapon_DESERTEAGLE;
		menu.LaunchShowcase();
		Engine.RunSeconds(1f);
		cam = Camera.main.transform;
		pivot = cam.parent;
	}

	static void Touch(TouchPhase phase, params Vector2[] fingers) { Input.Touch(phase, fingers); Engine.Step(); }

	static void DoubleTap()
	{
		Touch(TouchPhase.Began, Empty);
		Touch(TouchPhase.Ended, Empty);
		Touch(TouchPhase.Began, Empty);
		Touch(TouchPhase.Ended, Empty);
	}

	float Yaw { get { return Mathf.DeltaAngle(0f, pivot.localEulerAngles.y); } }
	float Distance { get { return -cam.localPosition.z; } }

	[Fact]
	public void DragOrbitsCoastsAfterReleaseAndAHeldFingerStopsIt()
	{
		ShowcaseUp();
		Assert.Equal(-90f, Yaw, 2);
		SimManager sim = (SimManager)GameObject.FindWithTag("LocalControl").GetComponent(typeof(SimManager));
		Assert.Equal(Direction.Right, sim.GetActiveViewSide());
		Touch(TouchPhase.Began, Empty);
		for (int i = 1; i <= 6; i++) Touch(TouchPhase.Moved, Empty + new Vector2(60f * i, 0f));
		// 360 pixels at 0.3 degrees each take the camera past the muzzle to the left side
		Assert.Equal(18f, Yaw, 2);
		Assert.Equal(Direction.Left, sim.GetActiveViewSide());
		Touch(TouchPhase.Ended, Empty + new Vector2(360f, 0f));
		float released = Yaw;
		Engine.RunFrames(5);
		Assert.True(Mathf.DeltaAngle(released, Yaw) > 40f);
		Touch(TouchPhase.Began, Empty);
		float held = Yaw;
		for (int i = 0; i < 10; i++) Touch(TouchPhase.Stationary, Empty);
		Touch(TouchPhase.Ended, Empty);
		Engine.RunFrames(20);
		Assert.Equal(held, Yaw, 2);

		// A long drag up lowers the camera only down to the floor
		Vector2 low = new Vector2(150f, 100f);
		Touch(TouchPhase.Began, low);
		for (int i = 1; i <= 10; i++) Touch(TouchPhase.Moved, low + new Vector2(0f, 40f * i));
		Assert.InRange(cam.position.y, -0.351f, -0.34f);
	}

	[Fact]
	public void PinchInTheLobbyGoesToPhotoZoomsBetweenLimitsPansAndZoomingOutReturns()
	{
		ShowcaseUp();
		Vector2 a = new Vector2(468f, 320f), b = new Vector2(668f, 320f), apart = new Vector2(10f, 0f);
		Touch(TouchPhase.Began, a, b);
		for (int i = 1; i <= 30; i++) Touch(TouchPhase.Moved, a - apart * i, b + apart * i);
		Assert.Equal(ShowcaseMode.Photo, GlobalControl.SHOWCASEMODE);
		Assert.Equal(0.4f, Distance, 3);
		Touch(TouchPhase.Ended, a - apart * 30, b + apart * 30);
		Engine.Step();
		Assert.Equal(ShowcaseMode.Photo, GlobalControl.SHOWCASEMODE);

		// Two fingers moving together drag the weapon along, as far as the pan limits
		Touch(TouchPhase.Began, a, a + new Vector2(100f, 0f));
		for (int i = 1; i <= 3; i++) Touch(TouchPhase.Moved, a + new Vector2(20f * i, 0f), a + new Vector2(100f + 20f * i, 0f));
		// At 0.4 from the pivot a pixel spans 2 * 0.4 * tan 30 / 640 units; screen right is the stock's way (+z)
		Assert.Equal(-60f * 0.8f * Mathf.Tan(30f * Mathf.Deg2Rad) / 640f, pivot.localPosition.z, 4);
		for (int i = 4; i <= 60; i++) Touch(TouchPhase.Moved, a + new Vector2(20f * i, 0f), a + new Vector2(100f + 20f * i, 0f));
		Assert.Equal(-0.4f, pivot.localPosition.z, 3);
		Touch(TouchPhase.Ended, a, b);
		Engine.Step();

		// Pinched right out, the release goes back to the lobby's view
		Touch(TouchPhase.Began, a - apart * 30, b + apart * 30);
		for (int i = 29; i >= 0; i--) Touch(TouchPhase.Moved, a - apart * i, b + apart * i);
		Assert.Equal(1.2f, Distance, 3);
		Touch(TouchPhase.Ended, a, b);
		Engine.Step();
		Assert.Equal(ShowcaseMode.Lobby, GlobalControl.SHOWCASEMODE);
		Assert.Equal(Vector3.zero, pivot.localPosition);
	}

	[Fact]
	public void DoubleTapInTheLobbyEasesInToPhoto()
	{
		ShowcaseUp();
		DoubleTap();
		Assert.Equal(ShowcaseMode.Photo, GlobalControl.SHOWCASEMODE);
		Engine.RunFrames(5);
		Assert.InRange(Distance, 0.61f, 1.19f);
		Engine.RunSeconds(0.3f);
		Assert.Equal(0.6f, Distance, 3);
	}

	[Fact]
	public void IdleLobbyTurnsToTheAnimatedViewAfterTenSecondsAndATouchReturns()
	{
		ShowcaseUp();
		Engine.RunSeconds(8f);
		Assert.Equal(ShowcaseMode.Lobby, GlobalControl.SHOWCASEMODE);
		Engine.RunSeconds(2f);
		Assert.Equal(ShowcaseMode.Animated, GlobalControl.SHOWCASEMODE);
		float start = Yaw;
		Engine.RunSeconds(1f);
		Assert.Equal(12f, Mathf.DeltaAngle(start, Yaw), 1);

		Touch(TouchPhase.Began, Empty);
		Assert.Equal(ShowcaseMode.Lobby, GlobalControl.SHOWCASEMODE);
		Assert.Equal(-90f, Yaw, 2);
		// The idle clock starts again from the touch
		Touch(TouchPhase.Ended, Empty);
		Engine.RunSeconds(9f);
		Assert.Equal(ShowcaseMode.Lobby, GlobalControl.SHOWCASEMODE);
	}

	[Fact]
	public void PhotoScreenshotCapturesFlashesShowsThePictureAndHoldsTheCameraUntilClosed()
	{
		ShowcaseUp();
		DoubleTap();
		Engine.RunSeconds(0.5f);
		Assert.Equal(ShowcaseMode.Photo, GlobalControl.SHOWCASEMODE);

		// Photo mode's camera button
		menu.SendMessage("TakeScreenshot");
		Engine.RunSeconds(0.46f);
		Assert.True(menu.snapshotFade.gameObject.activeSelf);
		Assert.False(menu.screenshotPopup.gameObject.activeSelf);
		Engine.RunSeconds(0.1f);
		Assert.False(menu.snapshotFade.gameObject.activeSelf);
		Assert.False(menu.imageProccessPopup.activeSelf);
		Assert.True(menu.screenshotPopup.gameObject.activeSelf);
		Texture picture = menu.screenshotPreview.mainTexture;
		Assert.Equal(1136, picture.width);
		Assert.Equal(640, picture.height);

		float yaw = Yaw;
		Touch(TouchPhase.Began, Empty);
		for (int i = 1; i <= 3; i++) Touch(TouchPhase.Moved, Empty + new Vector2(30f * i, 0f));
		Assert.Equal(yaw, Yaw, 2);
		Touch(TouchPhase.Stationary, Empty + new Vector2(90f, 0f));
		// The popup's close button: the camera is free again
		menu.HandlePopUp(PanelType.Screenshot, false);
		Engine.Step();
		Assert.False(menu.screenshotPopup.gameObject.activeSelf);
		for (int i = 4; i <= 6; i++) Touch(TouchPhase.Moved, Empty + new Vector2(30f * i, 0f));
		Assert.Equal(yaw + 27f, Yaw, 2);
	}

	[Fact]
	public void AWeaponsCentreLiesMidwayBetweenItsOutermostStartAndEndMarkers()
	{
		GameObject weapon = new GameObject("Weapon");
		ItemInfo info = weapon.AddComponent<ItemInfo>();
		info.weaponStart = Marker(weapon, "Start", -0.2f);
		info.weaponEnd = Marker(weapon, "End", 0.2f);
		info.AddMarker(Marker(weapon, "MuzzleEnd", 0.6f));
		info.AddMarker(Marker(weapon, "StockStart", -0.4f));
		// Markers within the outermost pair leave the centre
		info.AddMarker(Marker(weapon, "GripEnd", 0f));
		info.AddMarker(Marker(weapon, "RailStart", 0f));
		Assert.True(info.CheckCentre());
		Assert.Equal(0.1f, info.GetMyCentre().y, 4);
	}

	static Transform Marker(GameObject weapon, string name, float x)
	{
		Transform marker = new GameObject(name).transform;
		marker.parent = weapon.transform;
		marker.localPosition = new Vector3(x, 0f, 0f);
		return marker;
	}
}
